/*
 * Three navigation modes: Third, Cockpit and None, in that order.
 */
using UnityEngine;

public enum NavMode
{
	Third,
	Cockpit,
	None
}
