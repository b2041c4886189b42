using UnityEngine;

public class deleteme : MonoBehaviour {
	int counter;
	int plusThisScore;
	public int score;
	// Use this for initialization
	void Start () {
	
		plusThisScore = 10;
	}
	
	// Update is called once per frame
	void Update () {
		if(counter < plusThisScore)
		{
			score ++;
			counter ++;
		}
	}

	void OnGUI()
	{
		GUI.Label(new Rect(Screen.width*0.45f,Screen.height*0.24f,Screen.width*0.3f,Screen.height*0.3f),""+score);
	}
}
