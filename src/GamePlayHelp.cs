/*
 * Shows a first-run touch tutorial in four timed steps: swipe left or right, zoom, aim, then fire.
 * Update advances myTimer, and OnGUI runs the step whose window is open (2-4, 6-8, 10-12 or 14-16
 * seconds) and whose earlier steps are done. Each step calls gameStop to freeze time, pause audio
 * and disable the player's FPSInputController, then draws a hand texture and waits for a touch in
 * its Rect. That touch marks the step done, moves myTimer just past the window and calls
 * gameResume. Time.deltaTime is 0 while timeScale is 0, so a window never expires while waiting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlayHelp : MonoBehaviour {
	public Texture helpHandLeftRight,helpHandLeftLeft,helpHandZoom,helpHandAim,helpHandFire,blackBG,arrow;
	float myTimer;
	public GameObject actionCamera;
	bool leftRightDone,zoomDone,aimDone,fireDone,activeActionCameraAtEnd,drawBlackBG;
	/// <summary>
	/// Hand start positions are fixed fractions of the screen size, read when the component is
	/// created.
	/// </summary>
	Vector2 LeftRightHandRight = new Vector2 (Screen.width*0.86f, Screen.height*0.485f);
	Vector2 LeftRightHandLeft = new Vector2 (Screen.width*0.09f, Screen.height*0.485f);
	Vector2 zoomHand = new Vector2(Screen.width*0.015f,Screen.height*0.72f);
	Vector2 aimHand = new Vector2(Screen.width*0.33f,Screen.height*0.4f);
	Vector2 fireHand = new Vector2(Screen.width*0.81f,Screen.height*0.77f);
	float alterTimer;
	bool alterTexture;
	bool goUp=true,goRight=true;
	Rect rightRect,leftRect,zoomRect,fireRect,AimRect;
	public Texture fireBtnTexture;
	public GameObject helpBG;

	GameObject Sniper;
	FPSInputController controlsScript;


	// Use this for initialization
	void Start () {
		if (actionCamera.activeInHierarchy) {
			// Remembers whether the action camera started active: gameStop turns it off, and
			// gameResume turns it back on only in that case.
			activeActionCameraAtEnd = true;
		}
		// Touch targets as screen fractions: small squares near the left and right edges, a thin
		// left strip for zoom, a wide central area for aim and a square at the lower right for
		// fire.
		rightRect=new Rect(Screen.width*0.92f,Screen.height*0.42f,Screen.width*0.065f,Screen.width*0.07f);
		leftRect = new Rect (Screen.width * 0.085f, Screen.height * 0.42f, Screen.width * 0.065f, Screen.width * 0.07f);
		zoomRect=new Rect(Screen.width*0f,Screen.height*0.2f,Screen.width*0.07f,Screen.height*0.6f);
		AimRect = new Rect (Screen.width * 0.15f, 0, Screen.width  / 1.5f, Screen.height );
		fireRect = new Rect(Screen.width * 0.85f ,Screen.height * 0.05f,Screen.width/8,Screen.width/8);
		leftRightDone=false;
		zoomDone=false;
		aimDone=false;
		fireDone=false;
		Sniper=GameObject.Find("Player");
		controlsScript=Sniper.GetComponent<FPSInputController>();

	}


	
	// Update is called once per frame
	void Update () {
		myTimer+=Time.deltaTime;
	}
	void OnGUI()
	{
		if(myTimer>2f && myTimer<4f && !leftRightDone)
		{
			ForLeftRightClicks();
		}
		if(myTimer>6f && myTimer<8f && leftRightDone && !zoomDone)
		{
			ForZoomPointer();
		}
		if(myTimer>10f && myTimer<12f && leftRightDone && zoomDone && !aimDone)
		{
			ForAimPurpose();
		}
		if(myTimer>14f && myTimer<16f && leftRightDone && zoomDone && aimDone  && !fireDone)
		{
			ForFirePointer();
		}
	}
	/// <summary>
	/// Runs on every OnGUI call during a step, so timeScale stays at 0 and the fire button texture
	/// is redrawn unless the game is paused.
	/// </summary>
	void gameStop()
	{
		if (actionCamera.activeInHierarchy) {
			actionCamera.SetActive (false);
			Time.timeScale = 0;
		}else{
			Time.timeScale = 0;
		}
		if (controlsScript) {
			controlsScript.enabled = false;
		}
		if (!GameController.isPause) {
			GUI.DrawTexture (new Rect (Screen.width*0.865f,Screen.height*0.79f,Screen.width*0.1f,Screen.width*0.1f), fireBtnTexture);
		}
	}
	/// <summary>
	/// Undoes gameStop and hides the help background; audio, time and controls come back together.
	/// </summary>
	void gameResume()
	{
		if (activeActionCameraAtEnd) {
			actionCamera.SetActive (true);
		}
		AudioListener.pause=false;
		Time.timeScale = 1;
		if (controlsScript) {
			controlsScript.enabled = true;
		}
		helpBG.SetActive (false);
	}
	void ForLeftRightClicks()
	{
			AudioListener.pause=true;

			gameStop();
		helpBG.SetActive (true);
		if (alterTexture) {
			if (!GameController.isPause) {
				GUI.DrawTexture (new Rect (LeftRightHandRight.x, LeftRightHandRight.y, Screen.width*0.12f*0.85f,Screen.width*0.12f), helpHandLeftRight);
			}
		}else{
			if (!GameController.isPause) {
				GUI.DrawTexture (new Rect (LeftRightHandLeft.x, LeftRightHandLeft.y, Screen.width * 0.12f * 0.85f, Screen.width * 0.12f), helpHandLeftLeft);
			}
		}
		// During even wall-clock seconds, alterTexture flips on every OnGUI call, alternating the
		// right and left hand images.
		if (System.DateTime.Now.Second % 2 == 0) {
			alterTexture = !alterTexture;
		}
		// A touch on either side square completes the step and sets myTimer to 5, one second
		// before the zoom window opens at 6.
		for (int i=0;i<Input.touchCount;i++)
		{
			if((rightRect).Contains(Input.GetTouch(i).position) && Input.touchCount>0)
			{
				leftRightDone=true;
				myTimer=5;
				gameResume();
			}
		}
		for (int i=0;i<Input.touchCount;i++)
		{
			if((leftRect).Contains(Input.GetTouch(i).position) && Input.touchCount>0)
			{
				leftRightDone=true;
				myTimer=5;
				gameResume();
			}
		}

	}
	void ForZoomPointer()
	{
			AudioListener.pause=true;

		gameStop ();
		helpBG.SetActive (true);

		if (!zoomDone && !GameController.isPause) {
			GUI.DrawTexture (new Rect (zoomHand.x, zoomHand.y, Screen.width*0.12f*0.85f,Screen.width*0.12f), helpHandZoom);
		}

		AnimateZoomHand ();
	}
	void ForAimPurpose()
	{
		helpBG.SetActive (true);

		AudioListener.pause=true;

		gameStop ();
		if (!aimDone	 && !GameController.isPause) {
			GUI.DrawTexture (new Rect (aimHand.x, aimHand.y, Screen.width*0.12f*0.85f,Screen.width*0.12f), helpHandAim);
		}

		AnimateAimHand ();
	}
	void ForFirePointer()
	{

			AudioListener.pause=true;

      gameStop();
		if (!fireDone && !GameController.isPause) {
			// The fire hand is drawn only during even wall-clock seconds, so it blinks.
			if (System.DateTime.Now.Second % 2 == 0) {
				GUI.DrawTexture (new Rect (fireHand.x, fireHand.y, Screen.width * 0.135f * 0.85f, Screen.width * 0.135f), helpHandFire);
			}
		}


		for (int i=0;i<Input.touchCount;i++)
		{
			if((fireRect).Contains(Input.GetTouch(i).position) && Input.touchCount>0)
			{
				fireDone = true;
				// Completing the fire step writes "FirstTimeInstall", the key the game controllers
				// check before showing the help.
				PlayerPrefs.SetString("FirstTimeInstall","False");
				gameResume();
			}
		}
	}
	void AnimateLeftToRight()
	{
		LeftRightHandRight.x=LeftRightHandRight.x+Screen.width*0.002f;
		LeftRightHandRight.y=LeftRightHandRight.y-Screen.height*0.002f;

		if(LeftRightHandRight.x>Screen.width*0.87f && LeftRightHandRight.y<Screen.height*0.45f)
		{
			LeftRightHandRight.x=Screen.width*0.85f;
			LeftRightHandRight.y=Screen.height*0.5f;
		}
	}
	/// <summary>
	/// Moves the zoom hand by 1% of screen height per OnGUI call, reversing at 20% and 72%. A touch
	/// in the zoom strip sets myTimer to 9, just before the aim window at 10.
	/// </summary>
	void AnimateZoomHand()
	{
		if(goUp)
		{
			zoomHand.y=zoomHand.y-Screen.height*0.01f;
		}else{
			zoomHand.y=zoomHand.y+Screen.height*0.01f;
		}
		if(zoomHand.y<Screen.height*0.2f)
		{
			goUp=false;
		}
		if(zoomHand.y>Screen.height*0.72f)
		{
			goUp=true;
		}

		for (int i=0;i<Input.touchCount;i++)
		{
			if((zoomRect).Contains(Input.GetTouch(i).position) && Input.touchCount>0)
			{
				zoomDone = true;
				myTimer=9;
				gameResume();
			}
		}
	}

	/// <summary>
	/// Sweeps the aim hand by 2% of screen width per call between 20% and 65%. A touch in the aim
	/// area sets myTimer to 13, one second before the fire window.
	/// </summary>
	void AnimateAimHand()
	{
		if (goRight) {
			aimHand.x = aimHand.x + Screen.width * 0.02f;
		} else {
			aimHand.x = aimHand.x -  Screen.width * 0.02f;
		}
		if (aimHand.x < Screen.width * 0.2f) {
		 goRight=true;
		}
		if (aimHand.x > Screen.width * 0.65f) {
			goRight=false;
		}

		for (int i=0;i<Input.touchCount;i++)
		{
			if((AimRect).Contains(Input.GetTouch(i).position) && Input.touchCount>0)
			{
				aimDone = true;
				myTimer=13;
				gameResume();
			}
		}
	}
}
