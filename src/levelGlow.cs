using UnityEngine;
using UnityEngine.UI;

public class levelGlow : MonoBehaviour {
	Image myImage;
	// Use this for initialization
	void Start () {
		myImage = gameObject.GetComponent<Image>();
		Invoke("ToggleOnOff",0.75f);
	}
	/// <summary>
	/// Re-schedules itself, so the image blinks every 0.75 seconds until this object is destroyed
	/// or disabled.
	/// </summary>
	void ToggleOnOff()
	{
		myImage.enabled = !myImage.enabled;
		Invoke("ToggleOnOff",0.75f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
