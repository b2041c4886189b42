/*
 * Turns touch, gamepad and keyboard input into public flags and axis values that other scripts
 * read. Start converts the screen-fraction button rects to pixels and registers the static
 * instance. OnGUI draws textures over those same rects, and UpdateTouch hit-tests touches against
 * them. Update either runs UpdateTouch or zeroes look and move while lockControls is set. It then
 * uses the static mode flags to show the touch UI, or to reset values, read the gamepad and pick
 * GyroController or SmoothMouseLook for looking.
 */
using UnityEngine;

public class InputControl : MonoBehaviour
{
	private const float lowPassFilterFactor = 0.2f; 
	public GameObject joyStick;
	#region Public Member Variables

	[HideInInspector]public float deadzone = 0.25f;

	/// <summary>
	/// -1 means no finger owns the fire button. The id of the touch that began in fireRect is
	/// stored so that phase changes from other fingers do not clear fireHold.
	/// </summary>
	private int fireFingerId = -1;
	/// <summary>
	/// Holds screen fractions until Start scales it. On a 1920x1080 screen fireRect becomes x
	/// 1689.6, y 756, width 192, height 162, measured from the top-left as GUI coordinates are.
	/// </summary>
	public Rect fireRect = new Rect(0.88f, 0.7f, .1f, .15f);

	private int reloadFingerId = -1;
	public Rect reloadRect = new Rect(0.8f, 0.7f, 0.1f, .15f);

	private int zoomFingerId = -1;
	public Rect zoomRect = new Rect(0.88f, 0.6f, .1f, .15f);

	private int switchFingerId = -1;
	public Rect switchRect = new Rect(0.1f, 0.1f, .1f, .15f);

	private int runFingerId = -1;
	public Rect runRect = new Rect(0.8f, 0.1f, .1f, .15f);

	private int standCFingerId = -1;
	/// <summary>
	/// With these defaults standCRect covers the same area as runRect, so one touch there can set
	/// both sprintHold and crouchHold.
	/// </summary>
	public Rect standCRect = new Rect(0.8f, 0.1f, .1f, .15f);

	/// <summary>
	/// Has no owning finger id: useHold follows the phase of whichever touch lies inside it.
	/// </summary>
	public Rect pickRect = new Rect(0.45f, 0.6f, 0.2f, 0.2f);

	/// <summary>
	/// The single finger driving look. lastTouch keeps its previous pixel position so each Moved
	/// phase yields a delta.
	/// </summary>
	private int touchFingerId = -1;
	private Vector2 lastTouch = Vector2.zero;



	[HideInInspector]
	public bool fireHold = false;
	[HideInInspector]
	public bool reloadPress = false;
	[HideInInspector]
	public bool fireModePress = false;
	[HideInInspector]
	public bool jumpHold = false;
	[HideInInspector]
	public bool jumpPress = false;
	[HideInInspector]
	public bool crouchHold = false;
	[HideInInspector]
	public bool proneHold = false;
	[HideInInspector]
	public bool sprintHold = false;
	[HideInInspector]
	public bool zoomHold = false;
	[HideInInspector]
	public bool leanLeftHold = false;
	[HideInInspector]
	public bool leanRightHold = false;
	[HideInInspector]
	public bool useHold = false;
	[HideInInspector]
	public bool holsterPress = false;
	[HideInInspector]
	public bool dropPress = false;
	[HideInInspector]
	public bool bulletTimePress = false;
	[HideInInspector]
	public bool moveHold = false;
	[HideInInspector]
	public bool movePress = false;
	[HideInInspector]
	public bool throwHold = false;
	[HideInInspector]
	public bool helpPress = false;
	[HideInInspector]
	public bool pausePress = false;
	[HideInInspector]
	public bool restartHold = false;
	[HideInInspector]
	public bool exitHold = false;
	[HideInInspector]
	public bool selectNextPress = false;
	[HideInInspector]
	public bool selectPrevPress = false;
	[HideInInspector]
	public bool selectWeap1Press = false;
	[HideInInspector]
	public bool selectWeap2Press = false;
	[HideInInspector]
	public bool selectWeap3Press = false;
	[HideInInspector]
	public bool selectWeap4Press = false;
	[HideInInspector]
	public bool selectWeap5Press = false;
	[HideInInspector]
	public bool selectWeap6Press = false;
	[HideInInspector]
	public bool selectWeap7Press = false;
	[HideInInspector]
	public bool selectWeap8Press = false;
	[HideInInspector]
	public bool selectWeap9Press = false;
	[HideInInspector]
	public bool selectWeap0Press = false;
	[HideInInspector]
	public float mouseWheel = 0f;
	[HideInInspector]
	public bool leftHold = false;
	[HideInInspector]
	public bool rightHold = false;
	[HideInInspector]
	public bool forwardHold = false;
	[HideInInspector]
	public bool backHold = false;
	[HideInInspector]
	public float moveXButton = 0f;
	[HideInInspector]
	public float moveYButton = 0f;
	Vector2 moveInput = Vector2.zero;
	Vector2 lookInput = Vector2.zero;


	// FINAL VALUES USED
	[HideInInspector]
	public float moveX = 0f;
	//	 FINAL VALUES USED
	[HideInInspector]
	public float moveY = 0f;
	//	 FINAL VALUES USED
	public float KeyBoardmoveX = 0f;
	[HideInInspector]
	public float KeyBoardmoveY = 0f;
	//	 FINAL VALUES USED
	[HideInInspector]
	public float lookX = 0f;
	//	 FINAL VALUES USED
	[HideInInspector]
	public float lookY = 0f;
	[HideInInspector]
	public float MouselookX = 0f;
	[HideInInspector]
	public float MouselookY = 0f;

	// XBox Dpad
	[HideInInspector]
	public bool xboxDpadLeftHold = false;
	[HideInInspector]
	public bool xboxDpadRightHold = false;
	[HideInInspector]
	public bool xboxDpadUpHold = false;
	[HideInInspector]
	public bool xboxDpadDownHold = false;

	[HideInInspector]
	public bool xboxDpadLeftPress = false;
	[HideInInspector]
	public bool xboxDpadRightPress = false;
	[HideInInspector]
	public bool xboxDpadUpPress = false;
	[HideInInspector]
	public bool xboxDpadDownPress = false;
	private bool xbdpLstate = false;
	private bool xbdpRstate = false;
	private bool xbdpUstate = false;
	private bool xbdpDstate = false;

	//LoadImages
	public Texture fireTex, reloadTex, zoomTex, switchTex, runTex, standCTex, pickTex;
	/// <summary>
	/// Look regions, scaled to pixels in Start. UpdateTouch tests them against the unflipped touch
	/// position, with the origin at the bottom-left, unlike the buttons.
	/// </summary>
	public Rect[] touchRect;
	/// <summary>
	/// Static and cleared in Start. While true, Update skips touch handling and zeroes look and
	/// move every frame.
	/// </summary>
	public static bool lockControls=false;

	public GameObject joystcikBaseChild;
	public static InputControl instance;

	public GameObject ShootButton, ZoomButton, ReloadButton, SprintButton, Posture;

	/// <summary>
	/// Update picks a mode only when exactly one of PlayWithTouchControls and PlayWithGamepad is
	/// true. With both true or both false, neither branch runs.
	/// </summary>
	public static bool JoystickConnected, PlayWithGamepad, PlayWithTouchControls, PlayWithGyrocontrols;

	/// <summary>
	/// In each gamepad branch Update enables exactly one of these look components, and the touch
	/// branch enables SM_GO.
	/// </summary>
	public GyroController GC_GO;
	public SmoothMouseLook SM_GO;
	#endregion


	void Start()
	{
		// Each rect is multiplied by the screen size once, so calling Start again would scale
		// already-pixel values a second time.
		fireRect = new Rect(fireRect.x * Screen.width,  fireRect.y * Screen.height, fireRect.width * Screen.width,fireRect.height * Screen.height);
		reloadRect = new Rect(reloadRect.x * Screen.width,  reloadRect.y * Screen.height, reloadRect.width * Screen.width,reloadRect.height * Screen.height);
		switchRect = new Rect(switchRect.x * Screen.width,  switchRect.y * Screen.height, switchRect.width * Screen.width,switchRect.height * Screen.height);
		zoomRect = new Rect(zoomRect.x * Screen.width,  zoomRect.y * Screen.height, zoomRect.width * Screen.width,zoomRect.height * Screen.height);
		runRect = new Rect(runRect.x * Screen.width,  runRect.y * Screen.height, runRect.width * Screen.width,runRect.height * Screen.height);
		standCRect = new Rect(standCRect.x * Screen.width,  standCRect.y * Screen.height, standCRect.width * Screen.width,standCRect.height * Screen.height);
		pickRect  = new Rect(pickRect.x * Screen.width,  pickRect.y * Screen.height, pickRect.width * Screen.width,pickRect.height * Screen.height);

		for(int i=0;i<touchRect.Length;i++)
		{
			// Resetting inside the loop has the same effect as resetting once: no look finger is
			// held after Start.
			touchFingerId = -1;
			touchRect[i] = new Rect(touchRect[i].x * Screen.width,  touchRect[i].y * Screen.height, touchRect[i].width * Screen.width,touchRect[i].height * Screen.height);
		}

		instance = this;
		// Clears the shared static pick state so the pick icon and useHold start off.
		isPickable = false;
		lockControls = false;
	}

	void OnGUI(){

		// The return values are discarded, so these calls only draw. Presses come from UpdateTouch
		// hit-testing the same rects.
		GUI.Button(fireRect,fireTex,string.Empty);

		GUI.Button(zoomRect,zoomTex,string.Empty);

		GUI.Button(switchRect,switchTex,string.Empty);

		GUI.Button(reloadRect,reloadTex,string.Empty);

		GUI.Button(runRect,runTex,string.Empty);

		GUI.Button(standCRect,standCTex,string.Empty);

		// The level name decides which controller's health flag gates the pick icon:
		// GameController_TLC2 for these five scenes, MissionManager otherwise.
		if (Application.loadedLevelName == "Level1_TLC" || Application.loadedLevelName == "Level2_TLC" || Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC")
		{
			if(isPickable && GameController_TLC2.isPlayerHealthEnded == false && Time.timeScale > 0)
			{

				GUI.DrawTexture(pickRect,pickTex);
				
				print("GameController_TLC2");
			}
		}
		else     if(isPickable && MissionManager.isPlayerHealthEnded == false && Time.timeScale > 0)
		{
			GUI.DrawTexture(pickRect,pickTex);
			print("MissionManager");
		}


		
	}

	/// <summary>
	/// Clears the values GamePadControls accumulates with |=. Without this call before it,
	/// fireHold, selectNextPress, zoomHold and crouchHold would stay true after one press.
	/// </summary>
	public void ResetControlValues()
	{
			moveX = 0f;
			moveY = 0f;
			lookX = 0f;
			lookY = 0f;
			MouselookX = 0f;
			MouselookY = 0f;
			KeyBoardmoveX = 0f;
			KeyBoardmoveY = 0f;
			fireHold = false;
			selectNextPress = false;
			zoomHold = false;
			crouchHold = false;
	}

	void GamePadControls()
	{
		// Scaled by 10 and the saved sensitivity. If "PlayerSensitivity" was never saved, GetFloat
		// returns 0 and look stays zero.
		lookX = Input.GetAxis("3rd axis") * 10f * PlayerPrefs.GetFloat("PlayerSensitivity");
		lookY = Input.GetAxis("4th axis") * 10f * PlayerPrefs.GetFloat("PlayerSensitivity");
		
		moveX = Input.GetAxis("Horizontal");
		moveY = -1f * Input.GetAxis("Vertical");
		    
		// useHold is only written while isPickable, so otherwise it keeps its last value.
		if(isPickable){		
			if (Input.GetButton("joystick button 0") || Input.GetKey(KeyCode.Space))
			{			
				useHold = true;
			}			
			else
			{				
				useHold = false;
			}			
		}

		mouseWheel = Input.GetAxis("Mouse ScrollWheel");

		// The gamepad buttons set this on every frame they are held, but Alpha1 only on the frame
		// the key goes down.
		selectNextPress |= Input.GetButton("joystick button 7") || Input.GetButton("joystick button 1") || Input.GetKeyDown(KeyCode.Alpha1);
        
		fireHold |= Input.GetButton("joystick button 5") || Input.GetButton("joystick button 3");  
		
		// Analog axes above 0.1 count as pressed, turning triggers into buttons.
		if(Input.GetAxis("12th axis") > 0.1 || Input.GetAxis("15th axis") > 0.1)
			fireHold = true;
		
		if(Input.GetAxis("13th axis")  > 0.1 || Input.GetAxis("14th axis") > 0.1)
			zoomHold = true;
		
		zoomHold |= Input.GetButton("joystick button 6") || Input.GetKey(KeyCode.Mouse2) || Input.GetKey(KeyCode.Q);
		
		crouchHold |= Input.GetButton("joystick button 4") || Input.GetKey(KeyCode.R);
		
		// Assigned rather than ORed, so sprint follows button 0, which also drives useHold when
		// something is pickable.
		sprintHold = Input.GetButton("joystick button 0");
	}

	public static bool isPickable=false;

	void UpdateTouch () 
	{	
		foreach(Touch t in Input.touches){
			
			Vector2 pos = t.position;
			// Touch positions start at the bottom-left, while the scaled rects are GUI rects from
			// the top-left. For example, y 100 on a 1080-high screen becomes 980.
			pos.y = Screen.height - pos.y;
				// A began touch claims the button. Any later non-stationary phase of that finger
				// releases it, so a slight slide (Moved) clears fireHold as well as lifting the
				// finger.
				if(fireRect.Contains(pos))
				{
					if(t.phase == TouchPhase.Began)
					{
						fireFingerId = t.fingerId;
						fireHold = true;
					}
					else if(t.phase != TouchPhase.Stationary && t.fingerId == fireFingerId)
					{
						fireHold = false;
					}
				}
				else if(t.fingerId == fireFingerId)
				{
					// The fire finger leaving fireRect clears fireHold; other fingers leave it.
					fireHold = false;
				}

				
				if(reloadRect.Contains(pos))
				{
				}
				
				if(switchRect.Contains(pos))
				{
					if(t.phase == TouchPhase.Began)
					{
						switchFingerId = t.fingerId;
						selectNextPress = true;
					}
					else if(t.phase != TouchPhase.Stationary && t.fingerId == switchFingerId)
					{
						selectNextPress = false;
					}
				}

				// Unlike fire and zoom, sprint clears only on Ended or Canceled of the owning
				// finger, inside or outside runRect, so sliding keeps sprint held.
				if(runRect.Contains(pos))
				{
					if(t.phase == TouchPhase.Began)
					{
						runFingerId = t.fingerId;
						sprintHold = true;
					}
					else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					{
						if(t.fingerId == runFingerId)
						{
							sprintHold = false;
						}
					}
				}
				else if(t.fingerId == runFingerId && (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled))
				{
					sprintHold = false;
				}

				// Same claim-and-release pattern as fire, but without a branch for the finger
				// leaving the rect.
				if(standCRect.Contains(pos))
				{
					if(t.phase == TouchPhase.Began)
					{
						standCFingerId = t.fingerId;
						crouchHold = true;
					}
					else if(t.phase != TouchPhase.Stationary && t.fingerId == standCFingerId)
					{
						crouchHold = false;
					}

				}

				if(zoomRect.Contains(pos))
				{
					if(t.phase == TouchPhase.Began)
					{
						zoomFingerId = t.fingerId;
						zoomHold = true;
					}
					else if(t.phase != TouchPhase.Stationary && t.fingerId == zoomFingerId)
					{
						zoomHold = false;
					}
				}
				
				for(int i=0;i<touchRect.Length;i++)
				{
					if(touchRect[i].Contains(t.position))
					{
						// Only one finger can drive look. A second finger beginning in a look
						// region is ignored while touchFingerId is set.
						if(t.phase == TouchPhase.Began)
						{
							if(touchFingerId == -1)
							{
								lastTouch = t.position;
								touchFingerId = t.fingerId;
							}
						}
						else if(touchFingerId == t.fingerId && t.phase == TouchPhase.Moved)
						{
							Vector2 pixelPos = t.position;
							Vector2 PixelOffset = pixelPos - lastTouch; 
							lastTouch = pixelPos;
							
							// Raw pixel delta since the last Moved phase. A finger going from
							// (1000,500) to (1012,497) gives lookX 12 and lookY -3. The value is
							// not zeroed here when the finger stops.
							lookX = PixelOffset.x;
							lookY = PixelOffset.y;
						}
					}
					
					// Checked outside the Contains test, so a look finger lifted outside every
					// region still frees touchFingerId.
					if(touchFingerId == t.fingerId)
					{
						if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) 
						{
							lastTouch = Vector2.zero;
							touchFingerId = -1;
						}
					}
					
					// When joystcikBaseChild is inactive, only the first look region is processed
					// for this touch.
					if(joystcikBaseChild.activeInHierarchy == false)
					{
						break;
					}
				}


			if(isPickable)
			{
					
				if(pickRect.Contains(pos))
				{
					// Began or Stationary holds use. Moved, Ended or Canceled reach the else
					// branch, whose condition is true there, and release it.
					if(t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary)
					{
						useHold = true;	
					}
					else if(t.phase != TouchPhase.Stationary)
					{
						useHold = false;	
					}
				}
			}

		}	
	}

	void Update ()
	{
		// UpdateTouch runs before the mode selection below, so in gamepad mode ResetControlValues
		// then wipes the touch values it set this frame.
		if(lockControls==false)
		{
			UpdateTouch();
		}
		else
		{
			lookX = 0f;
			lookY = 0f;
			moveX = 0f;
			moveY = 0f;
		}

		if(lockControls==false)
		{
			// Touch mode shows the on-screen buttons and joystick and looks through
			// SmoothMouseLook.
			if(PlayWithTouchControls && !PlayWithGamepad)	
			{
				ZoomButton.SetActive(true);
				ShootButton.SetActive(true);
				ReloadButton.SetActive(true);
				Posture.SetActive(true);
				SprintButton.SetActive(true);
				joyStick.SetActive(true);
				GC_GO.enabled = false;
				SM_GO.enabled = true;
			}
			else if(!PlayWithTouchControls && PlayWithGamepad)
			{
				// The two gamepad branches differ only in which look component is enabled.
				if(!PlayWithGyrocontrols)
				{
					ResetControlValues();
					JoystickConnected = true;
					GamePadControls();
					GC_GO.enabled = false;
					SM_GO.enabled = true;
				}
				else if(PlayWithGyrocontrols)
				{
					ResetControlValues();
					JoystickConnected = true;
					GamePadControls();
					GC_GO.enabled = true;
					SM_GO.enabled = false;
				}
			}
		}
	}

	void UpdateNull()
	{
	}


	#region Private Methods
	/// <summary>
	/// Computes input times its absolute value, scaled by frame time to a 60 fps baseline, keeping
	/// the sign. Input 0.5 at 1/60 s gives 0.25*0.5*2*1 = 0.25, and -0.5 gives -0.25.
	/// </summary>
	private float AccelerateInput( float input )
	{
		float result = 0.25f * input * ( Mathf.Abs(input)*4)  * Time.smoothDeltaTime * 60f;
		return result;
	}

	/// <summary>
	/// Make sure the rect doesn't exceed the Screen's bounds.
	/// </summary>
	private Rect Clamp( Rect position )
	{
		// The right and bottom edges are handled before the left and top, so a rect larger than
		// the screen ends up at 0. A 200-wide rect at x 1800 on a 1920 screen moves to 1720.
		if ( position.x + position.width > Screen.width )
		{
			position.x = Screen.width - position.width;
		}
		if ( position.x < 0 )
		{
			position.x = 0;
		}
		if ( position.y + position.height > Screen.height )
		{
			position.y = Screen.height - position.height;
		}
		if ( position.y < 0 )
		{
			position.y = 0;
		}
		return position;
	}
	#endregion


	private Quaternion cameraBase = Quaternion.identity;
	private Quaternion calibration = Quaternion.identity;
	private Quaternion baseOrientation = Quaternion.Euler(90, 0, 0);
	private Quaternion baseOrientationRotationFix = Quaternion.identity;
	
	private Quaternion referanceRotation = Quaternion.identity;
	bool gyroEnabled = true;
	private readonly Quaternion baseIdentity = Quaternion.Euler(90, 0, 0);
	
	private readonly Quaternion landscapeRight = Quaternion.Euler(0, 0, 90);
	private readonly Quaternion landscapeLeft = Quaternion.Euler(0, 0, -90);
	private readonly Quaternion upsideDown = Quaternion.Euler(0, 0, 180);
	
	private bool debug = true;
}
