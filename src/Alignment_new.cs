/*
 * Same seven values as Alignment, declared as a separate serializable enum.
 */
using UnityEngine;

[System.Serializable]
public enum Alignment_new
{
	None,
	LeftTop,
	RightTop,
	LeftBot,
	RightBot,
	MiddleTop,
	MiddleBot
}
