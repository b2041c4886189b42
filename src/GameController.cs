/*
 * A component with no behaviour; its two static flags start false.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static bool isGameOver, isPause;
}
