using UnityEngine;

public class hfhhf : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves forward 10 units per second in local space.
		transform.Translate (Vector3.forward *Time.deltaTime * 10);
	}
}
