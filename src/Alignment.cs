/*
 * Serializable enum of None plus six corner and middle anchor positions.
 */
using UnityEngine;

[System.Serializable]
public enum Alignment
{
	None,
	LeftTop,
	RightTop,
	LeftBot,
	RightBot,
	MiddleTop,
	MiddleBot
}
