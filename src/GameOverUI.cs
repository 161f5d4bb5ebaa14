/*
 * On start, logs a game-over analytics event whose value is the selected season.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : BaseUI
{
	void Start ()
	{
		IntegrationManager.Instance.LogEventWithValue("GameOver SelectedMission","Click","True",Singleton<GameController>.Instance.SelectedSeason);	
	}

	void Update ()
	{
		
	}
}
