// Stand-ins for the outside car kits the scripts call: the RCC car and AI controllers with their waypoints,
// and VehicleControl with its VehicleCamera. The host (example/) moves the cars; a controller is the switch
// the scripts turn, and a car moves only while its controller is enabled.
using System.Collections.Generic;
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour { }
public class RCCAICarController : MonoBehaviour { }
public class VehicleCamera : MonoBehaviour { }

public class RCCAIWaypointsContainer : MonoBehaviour
{
	public List<Transform> waypoints = new List<Transform> ();
}

public class VehicleControl : MonoBehaviour
{
	public float powerShift;
}
