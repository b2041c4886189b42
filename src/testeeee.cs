using UnityEngine;

public class testeeee : MonoBehaviour {

	public float minimum = 10; 
	public float maximum = 20;	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime*5 is a small fraction, so x stays just above minimum: at 60 fps, t≈0.083
		// and x≈10.8 rather than moving toward 20.
		transform.position = new Vector3( Mathf.Lerp(minimum,maximum,Time.deltaTime*5) ,0,0);
		print(""+transform.position.x);
	}
}
