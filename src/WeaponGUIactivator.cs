/*
 * Each time this object is enabled, it hides the other weapon objects, shows its own, and passes
 * its attack distance to the AutoFireController on the FPS camera.
 */
using UnityEngine;

public class WeaponGUIactivator : MonoBehaviour {
	public GameObject turnThisOn;
	public GameObject[] turnTheseOff;
	public GameObject FPSCameraGO;
	public float myAttackDist;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		for(int i=0;i<turnTheseOff.Length;i++)
		{
			turnTheseOff[i].SetActive(false);
		}
		print (gameObject.name);
		turnThisOn.SetActive(true);
		FPSCameraGO.GetComponent<AutoFireController>().weaponAttackDist = myAttackDist;
	}
}
