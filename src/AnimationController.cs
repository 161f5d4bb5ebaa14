/*
 * Shows the selected vehicle with the follow camera aimed at it, raises the camera to height 30
 * after one second, then lowers it to 4.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	public GameObject[] PlayerVehicleList;
	public GameObject AnimationCam;


	void Start () {
		int vehicleIndex = Singleton<GameController>.Instance.SelectedVehicle;
		PlayerVehicleList[vehicleIndex].SetActive(true);
		AnimationCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().target = PlayerVehicleList[vehicleIndex].transform;
		Invoke("Delay", 1f);
	
	}

	void Delay(){
		AnimationCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height=30f;
		// This makes Delay2 fire 8 seconds after Start.
		Invoke("Delay2", 7f);

	}

	void Delay2(){
		AnimationCam.GetComponent<UnityStandardAssets.Utility.SmoothFollow>().height=4f;
	}

}
