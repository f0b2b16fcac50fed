// Stand-in for the car-controller asset's two scripts that gameplan sets: their fields, and no driving.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool steeringWheelControl;
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
}
