/*
 * A component with no behaviour, only one static flag shared by all.
 */
using UnityEngine;

public class FPSInputController : MonoBehaviour {
	public static bool firstFire;
}
