/*
 * Once FPSInputController.firstFire is set, this activates decreaser after timer seconds and
 * destroys this object 2 seconds later.
 */
using UnityEngine;

public class startDecreasingHealth : MonoBehaviour 
{
	public GameObject decreaser;
	public float timer = 2;
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(FPSInputController.firstFire )
		{
			Invoke ("StartDec",timer);
		}
	}
	
	void StartDec()
	{
		decreaser.SetActive(true);
		Destroy(gameObject,2);
	}
}
