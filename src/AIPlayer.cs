/*
 * Counts an AI racer's laps each time it leaves the finish trigger. When the count matches the lap
 * total read from GameSceneController in Start, it disables the car and AI controllers so the car
 * stops.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AIPlayer : MonoBehaviour {
	public int totalLapCompleted;
	public int AI_TargetLapToComplete;
	private GameSceneController gameSceneController;

	void Start () {
		gameSceneController = GameObject.FindObjectOfType<GameSceneController> ();
		AI_TargetLapToComplete = gameSceneController.TotalLap;
	}

	public void CheckIfTotalLapCompleted()
	{
		// Exact equality: with TotalLap 3, the third exit stops the car.
		if(AI_TargetLapToComplete == totalLapCompleted)
		{
			gameObject.GetComponent<RCCCarControllerV2>().enabled=false;
			gameObject.GetComponent<RCCAICarController>().enabled=false;

		}
	}

	/// <summary>
	/// Only leaving a trigger named exactly "EndingPoint" counts a lap and runs the check.
	/// </summary>
	void OnTriggerExit(Collider coll) {
		if(coll.gameObject.name == "EndingPoint") {
			totalLapCompleted++;
			CheckIfTotalLapCompleted();
		}	
	}
}
