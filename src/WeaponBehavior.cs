/*
 * Two counters that stay at zero, since Host's wiring skips numbers.
 */
using UnityEngine;

public class WeaponBehavior : MonoBehaviour {
	public int bulletsLeft;
	public int ammo;
}
