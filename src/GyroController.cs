/*
 * An empty component: it adds nothing to MonoBehaviour.
 */
using UnityEngine;

public class GyroController : MonoBehaviour {
}
