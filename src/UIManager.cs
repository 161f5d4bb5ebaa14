/*
 * Keeps the race timer, the lap label and the pause state. Update adds scaled frame time until
 * RaceComplete, so nothing is added while paused at time scale 0. PausePressed freezes time, turns
 * the vehicles off through calculatePosition and shows the pause panel. UILapStatus needs Start to
 * have run first. IsGamePause is static and shared.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
	public static bool IsGamePause;
	public float timerCounter;
	public Text lapLabel;
	public GameObject pauseUI;
	private bool raceComplete;
	private GameSceneController gameSceneController;

	void Start () {
		gameSceneController = FindObjectOfType<GameSceneController> ();
	}

	// Race seconds, counted until RaceComplete.
	void Update () {
		if (!raceComplete) {
			timerCounter += Time.deltaTime;
		}
	}

	public void UILapStatus () {
		lapLabel.text = gameSceneController.currLapCompleted + "/" + gameSceneController.TotalLap;
	}

	public void RaceComplete () {
		raceComplete = true;
	}

	public void ActiveVehicle (bool val) {
		FindObjectOfType<calculatePosition> ().ActiveVehicles (val);
	}

	//This Method Called on "Pause" Button Clicked; PauseUI.Resume undoes it.
	public void PausePressed () {
		Time.timeScale = 0f;
		ActiveVehicle (false);
		IsGamePause = true;
		pauseUI.SetActive (true);
	}
}
