/*
 * Logs a pause-screen event on start. Resume restores time scale, hides the panel, reactivates
 * vehicles and clears UIManager.IsGamePause.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : BaseUI {
	void Start(){
		if (IntegrationManager.Instance != null) {
			IntegrationManager.Instance.LogEvent ("PauseScreen ", "Click", "True");
		}
	
	}

	//This Method Called on "Resume" Button Clicked...
	public void Resume(){
		Time.timeScale = 1f;
		gameObject.SetActive (false);

		FindObjectOfType<UIManager>().ActiveVehicle(true);
		UIManager.IsGamePause = false;
	
	}
}
