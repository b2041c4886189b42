using UnityEngine;

public class velocityMinimizer : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// velocity returns a copy, so the normalized velocity is assigned back.
		GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized;
	}
	
	/// <summary>
	/// Freezes physics for 0.3 s and then on() restores it; a second call within that window queues
	/// another on().
	/// </summary>
	void off()
	{
		GetComponent<Rigidbody>().isKinematic = true;
		Invoke("on",0.3f);
	}
	
	void on()
	{
		GetComponent<Rigidbody>().isKinematic = false;
	}
}
