/*
 * A component with no behaviour, only a static counter starting at zero.
 */
using UnityEngine;

public class SelectionLevel : MonoBehaviour {
	public static int imageCount;
}
