/*
 * Holds a weapon index and ordered weapon objects; Host fills the array.
 */
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	public int currentWeapon;
	public GameObject[] weaponOrder;
}
