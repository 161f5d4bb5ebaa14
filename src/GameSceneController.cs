/*
 * Sets up a race scene from GameController's selection. Awake maps the selected level to lap and
 * opponent counts in Const and shows the chosen vehicle. Start copies the lap count into TotalLap,
 * applies the season's skybox and light colour, and starts in-game music. Later, EnableAllPlayers
 * turns on the camera and the opponents' controllers, and LapStatus counts player laps and
 * refreshes the lap UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneController : MonoBehaviour {
	
	public GameObject[] TotalCarRacerList;
	public int TotalLap;
	public int currLapCompleted;
	private UIManager uiManager;
	private List<Transform> totalWayPointList;
	public Material[] skyboxList;
	public Light directionalLight;
	public Color32[] lightList;
	public GameObject[] PlayerVehicleList;
	public GameObject mainCam; 
	List<int> usedValues = new List<int>();
	private int val;
	
	
	
	void Awake ()
	{
		// Running this in Awake sets Const.NoOfLaps before Start copies it into TotalLap.
		InitializeGame();
		CheckWhichVehicleSelect();
	}
	
	void  CheckWhichVehicleSelect (){
		for(int i=0; i <PlayerVehicleList.Length;i++ ){
			PlayerVehicleList[i].SetActive(false);
		}
		
		int k = Singleton<GameController>.Instance.SelectedVehicle;
		
		// Vehicle k is shown only when the stored VehicleBuy_k value is 0, which is also what
		// GetInt returns when the key is unset; otherwise every player vehicle stays hidden.
		if(PlayerPrefs.GetInt("VehicleBuy_"+k)==0)
		{
			PlayerVehicleList[k].SetActive(true);
			print("selecedIndex if== "+k);
		}
	}
	
	/// <summary>
	/// Levels outside 1 to 4 leave Const unchanged, so its earlier values (defaults: 3 laps, 3
	/// opponents) apply. For example, level 3 gives 3 laps and 2 opponents.
	/// </summary>
	void InitializeGame (){
		if (Singleton<GameController>.Instance.SelectedLevel == 1) {
			Const.NoOfLaps=1;
			Const.NoOfOpponents=1;
		} else if (Singleton<GameController>.Instance.SelectedLevel == 2) {
			Const.NoOfLaps=2;
			Const.NoOfOpponents=2;
		}else if (Singleton<GameController>.Instance.SelectedLevel == 3) {
			Const.NoOfLaps=3;
			Const.NoOfOpponents=2;
		}else if (Singleton<GameController>.Instance.SelectedLevel == 4) {
			Const.NoOfLaps=4;
			Const.NoOfOpponents=3;
		}
	}
	
	void Start (){
		uiManager = FindObjectOfType<UIManager>();
		totalWayPointList = FindObjectOfType<RCCAIWaypointsContainer> ().waypoints;
        Initialize();
		if(Singleton<GameController>.Instance.soundController != null)
		{
			Singleton<GameController>.Instance.soundController.PlayIngameMusic ();
		}
	}
	
	void Initialize(){
		// total Lap for car to complete for race
		TotalLap = Const.NoOfLaps;
		SetEnvironment ();
	}
	
	private void SetEnvironment(){
		// Seasons are 1-based: season 1 uses skyboxList[0] and lightList[0].
		RenderSettings.skybox = skyboxList [Singleton<GameController>.Instance.SelectedSeason-1];
		directionalLight.color = lightList[Singleton<GameController>.Instance.SelectedSeason-1];
	}
	
	private Transform GetRandomTransform(){
		val = Random.Range (2, totalWayPointList.Count);
		if (usedValues [val] != 0) {
			return GetRandomTransform ();
		}
		usedValues [val] = 1;
		return totalWayPointList [val];
	}
	
	public void EnableAllPlayers(){
		for (int i = 0; i < TotalCarRacerList.Length; i++) {
		// Index 0 counts as the player's slot, so it only enables the main camera's VehicleCamera,
		// not a car controller.
		if (i == 0)
		{
		mainCam.GetComponent<VehicleCamera>().enabled=true;
		}
		else
		{
		TotalCarRacerList[i].GetComponent<RCCCarControllerV2>().enabled=true;
		}

	}
}
	
	public void LapStatus(){
		currLapCompleted++;
		// Both branches refresh the lap UI; reaching TotalLap also restores normal time scale.
		if (TotalLap == currLapCompleted) {
			Time.timeScale = 1f;
			uiManager.UILapStatus (); 
			
		} else {
			uiManager.UILapStatus ();
		}
	}
}
