/*
 * Tracks the player's laps through checkpoint triggers passed in order, and remembers the last
 * reset point entered so RefreshClicked can move the car back there. Leaving CheckPoint_1 to
 * CheckPoint_4 in order advances currCheckPoint. Leaving CheckPoint_4 after CheckPoint_3 counts a
 * lap, ends the race through UIManager once TotalLap is reached, and reports the lap to
 * GameSceneController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {

	int currCheckPoint;
	public int Player_TargetLapToComplete;
	private GameSceneController gameSceneController;
	public RCCAIWaypointsContainer wayPointContainer;
	public GameObject wrongWayImg;
	private int currentWayPoint = 0;
	[HideInInspector]
	public int totalCoinPicked;
	[HideInInspector]
	public int totalRingCrossingPoint;
	[HideInInspector]
	public int RampSlideCounter;
	private UIManager uiManager;
	private float distance;
	private Vector3 direction;

	private float temp;

	public GameObject startingPointPanel;
	public GameObject FinishPointPanel;
	private GameObject resetPosList;

	void Start () {
		// Until a ResetPlayerPos trigger is entered, the reset target is the root object itself,
		// so RefreshClicked leaves the car where it is.
		resetPosList = transform.root.gameObject;
		gameSceneController = GameObject.FindObjectOfType<GameSceneController> ();
		uiManager = GameObject.FindObjectOfType<UIManager> (); 
		SetVehicleControls ();
		Player_TargetLapToComplete = 0;
	}

	bool OncePlay = true;

	public void SetVehicleControls() {
	}

	public void RefreshClicked() {
		transform.root.localPosition = resetPosList.transform.localPosition;
		transform.root.localEulerAngles = resetPosList.transform.localEulerAngles;
	}
	
	void OnTriggerEnter(Collider coll) {
		print("ResetPlayerPos "+coll.gameObject);
		if(coll.gameObject.tag.Equals("ResetPlayerPos")) {
			resetPosList = coll.gameObject;
			print("ResetPlayerPos "+coll.gameObject.transform.localPosition);
		}
	}

	void OnTriggerExit(Collider coll) {
		// Checkpoints skipped or passed out of order match no branch, so a lap counts only after
		// 1, 2, 3 and 4 in sequence.
		if(coll.gameObject.name == "CheckPoint_0" && currCheckPoint==0) {
			currCheckPoint = 0;

			
		} else if(coll.gameObject.name == "CheckPoint_1" && currCheckPoint==0) {
			currCheckPoint = 1;			
			
		}else if( coll.gameObject.name == "CheckPoint_2" && currCheckPoint==1){
			currCheckPoint = 2;
		}else if(coll.gameObject.name == "CheckPoint_3" && currCheckPoint==2) {
			currCheckPoint = 3;		
		}else if(coll.gameObject.name == "CheckPoint_4" && currCheckPoint==3) {
			currCheckPoint = 0;
			Player_TargetLapToComplete++;
			if(gameSceneController.TotalLap <=  Player_TargetLapToComplete){
				uiManager.RaceComplete();
			}
			gameSceneController.LapStatus();
		}

		if(Player_TargetLapToComplete==0){
			startingPointPanel.SetActive(false);
		}
		// With TotalLap 3, the finish panel turns on once Player_TargetLapToComplete reaches 2.
		if(gameSceneController.TotalLap - Player_TargetLapToComplete==1){
			FinishPointPanel.SetActive(true);
		}
	}

}
