using UnityEngine;

public class WithoutFireGameOver : MonoBehaviour {
	public GameObject mover;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Ends the game once the mover comes within 3 units of this object.
		if(Vector3.Distance (mover.transform.position,transform.position) < 3)
		{
			GameController.isGameOver = true;
		}
	}
}
