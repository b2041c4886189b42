using UnityEngine;

/// <summary>
/// Hooks only; no behaviour yet.
/// </summary>
public class gui : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
	}
}
