/*
 * Destroys the myFake object as soon as this component wakes.
 */
using UnityEngine;

public class deleteFakeEnemy : MonoBehaviour {

	public GameObject myFake;
	// Use this for initialization
	void Awake () {
		Destroy(myFake.gameObject);
	}
	
	void Start () {
	
	}
	void Update () {
	
	}
}
