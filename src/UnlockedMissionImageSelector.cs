/*
 * On load, swaps the locked image for the unlocked one for each of levels 1 to 4 whose saved
 * levelNClear string is exactly the lowercase true. Level N uses index N-1 in both arrays, so each
 * array needs four entries.
 */
using UnityEngine;

public class UnlockedMissionImageSelector : MonoBehaviour {
	public GameObject[] lockedImageGO;
	public GameObject[] unlockedImageGO;
	// Use this for initialization
	void Awake () {
		if(PlayerPrefs.GetString ("level1Clear")=="true")
		{
			lockedImageGO[0].SetActive(false);
			unlockedImageGO[0].SetActive(true);
		}
		if(PlayerPrefs.GetString ("level2Clear")=="true")
		{
			lockedImageGO[1].SetActive(false);
			unlockedImageGO[1].SetActive(true);
		}
		if(PlayerPrefs.GetString ("level3Clear")=="true")
		{
			lockedImageGO[2].SetActive(false);
			unlockedImageGO[2].SetActive(true);
		}
		if(PlayerPrefs.GetString ("level4Clear")=="true")
		{
			lockedImageGO[3].SetActive(false);
			unlockedImageGO[3].SetActive(true);
		}
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
