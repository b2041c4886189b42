/*
 * A component that only carries one public float, starting at zero.
 */
using UnityEngine;

public class AutoFireController : MonoBehaviour {
	public float weaponAttackDist;
}
