using UnityEngine;

public class size : MonoBehaviour 
{
	float xValue,zValue,width;
	// Use this for initialization
	void Start () 
	{
		
		xValue = transform.localScale.x;
		zValue = transform.localScale.z;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
		// Grows x and z by 0.1 per second until either reaches 2; y is forced to 0, flattening the
		// object.
		if(xValue < 2 && zValue < 2)
		{
			xValue += Time.deltaTime /10;
			zValue += Time.deltaTime /10;
			transform.localScale = new Vector3(xValue, 0f,zValue);
		}
		
	}

}
