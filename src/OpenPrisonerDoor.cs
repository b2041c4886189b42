/*
 * A component with no behaviour, only a static flag, false at start.
 */
using UnityEngine;

public class OpenPrisonerDoor : MonoBehaviour {
	public static bool RefugeesFree;
}
