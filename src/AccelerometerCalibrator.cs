/*
 * Reports device acceleration relative to a baseline that Calliberate captures; Update refreshes
 * CalliberatedInput each frame.
 */
using UnityEngine;

public class AccelerometerCalibrator : MonoBehaviour {

	static Vector3 FirstInput;
	public static Vector3 CalliberatedInput;
	
	void Start () {
		FirstInput = Vector3.zero;
	}
	
	void Update () {
		CalliberatedInput = Input.acceleration - FirstInput;
	}

	public static void Calliberate(){
		FirstInput = Input.acceleration;
	}
}
