/*
 * Prints the name of every transform called commanche_propeller under deadBody, deadBody included.
 * Inactive children are skipped.
 */
using UnityEngine;

public class testing1 : MonoBehaviour {


	public Transform deadBody;

	void Start () {

		Transform[] allChildren = deadBody.GetComponentsInChildren<Transform>();
		
		foreach (Transform child in allChildren) {
			if(child.gameObject.name == "commanche_propeller")
			{
				print ("name"+child.gameObject.name);
			}
		}
	
	}

	
	// Update is called once per frame
	void Update () {
		
	}

}
