using UnityEngine;

public class GameController : MonoBehaviour {
	public int SelectedVehicle;
	public int SelectedSeason = 1;
	public int SelectedLevel = 1;
	public int LevelCompleteStatus;
	public SoundController soundController;

	// The menu's choices and the level's result are read in other scenes.
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// Opens the level after SelectedLevel in SelectedSeason, stored under "Level_season_level".
	/// </summary>
	public void CheckToUnlockNextLevel () {
		PlayerPrefs.SetInt ("Level_" + SelectedSeason + "_" + (SelectedLevel + 1), 1);
	}
}
