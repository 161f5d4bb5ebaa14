/*
 * Nitro pickup: when an object tagged Player enters while VehicleControl.powerShift is below 100,
 * it plays a sound and adds NitroIncrease, capped at 100. It then hides and disables itself for 20
 * seconds until TimerToEnable restores it.
 */
using UnityEngine;

public class NitroController : MonoBehaviour {

	public int NitroIncrease;
	VehicleControl vehicleControl;
	SoundController soundController;

	// Use this for initialization
	void  Start (){
		vehicleControl = FindObjectOfType<VehicleControl> ();
		soundController = FindObjectOfType<SoundController> ();
	}
	
	void  OnTriggerEnter ( Collider collision  ){
		if (collision.transform.tag.Equals ("Player") && vehicleControl.powerShift < 100){
			if(soundController != null)
			{
				soundController.NitroCollectSound ();
			}
			vehicleControl.powerShift = vehicleControl.powerShift + NitroIncrease;
			// Example: 90 + 25 gives 115, which is clamped to 100.
			if (vehicleControl.powerShift > 100) {
				vehicleControl.powerShift=100;
			}
			GetComponent<MeshRenderer>().enabled = false;
			GetComponent<BoxCollider>().enabled=false;
			Invoke("TimerToEnable",20);
		}
	}
	
	void TimerToEnable(){
		GetComponent<MeshRenderer>().enabled = true;
		GetComponent<BoxCollider>().enabled=true;
	}
}
