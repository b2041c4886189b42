/*
 * Moves this object toward a left, right or centre target at 0.5 units per second while the
 * matching flag is set. OnGUI sets the left and right flags from editor buttons, or on devices
 * from touches inside two fixed screen rects. Update does the moving, switches the
 * PlayerMovementSound source, and clears a flag on arrival.
 */
using UnityEngine;

public class movment : MonoBehaviour {
	bool moveRight,moveLeft,moveToCenter;
	public GameObject Ltarget,Rtarget,Ctarget;
	Rect rightRect,leftRect;
	
	public Texture rightTex,leftTex;
	public GUISkin mySkin;
	public GameObject leftGlow,RightGlow;
	public GameObject leftArrow,RightArrow;
	// Use this for initialization
	void Start () {
		moveRight = false;
		moveLeft = false;
		// The rects are sized once, from the screen size at Start. On 1920x1080 the right one sits
		// at x 1766.4, y 453.6 and measures 124.8 by 134.4 pixels, with y counted from the bottom
		// as touch positions are.
		rightRect = new Rect(Screen.width*0.92f,Screen.height*0.42f,Screen.width*0.065f,Screen.width*0.07f);
		leftRect=new Rect(Screen.width*0.085f,Screen.height*0.42f,Screen.width*0.065f,Screen.width*0.07f);
	}
	
	// Update is called once per frame
	void Update () {
		if(moveLeft )
		{
			// MoveTowards never overshoots, so the last step lands exactly on the target and the
			// zero-distance checks below can fire.
			transform.position = Vector3.MoveTowards(transform.position,Ltarget.transform.position,0.5f*Time.deltaTime);
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{
				GameObject.Find("PlayerMovementSound").GetComponent<AudioSource>().enabled = true;
			}
		}
		if(moveRight )
		{
			
			transform.position = Vector3.MoveTowards(transform.position,Rtarget.transform.position,0.5f*Time.deltaTime);
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{
				GameObject.Find("PlayerMovementSound").GetComponent<AudioSource>().enabled = true;
			}
		}
		if(moveToCenter)
		{
			transform.position = Vector3.MoveTowards(transform.position,Ctarget.transform.position,0.5f*Time.deltaTime);
			if(PlayerPrefs.GetString("SoundOn") == "True")
			{
				GameObject.Find("PlayerMovementSound").GetComponent<AudioSource>().enabled = true;
			}
		}
		if(!moveLeft && !moveRight)
		{
			GameObject.Find("PlayerMovementSound").GetComponent<AudioSource>().enabled = false;
		}
		// A squared distance of zero means exact arrival; only then are the flag and the
		// right-side indicators cleared.
		if((transform.position -Rtarget.transform.position).sqrMagnitude <= 0f)
		{
			moveRight = false;
			RightArrow.SetActive(false);
			RightGlow.SetActive(false);
		}
		if((transform.position -Ltarget.transform.position).sqrMagnitude <= 0f)
		{
			moveLeft = false;
			leftArrow.SetActive(false);
			leftGlow.SetActive(false);
		}
		
		if((transform.position -Ctarget.transform.position).sqrMagnitude <= 0f)
		{
			moveToCenter = false;
		}
	}
	
	void OnGUI()
	{
		
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			// GUI.Button returns true only in the OnGUI pass that handles the click, so every
			// other pass reaches the else and clears both flags.
			if(GUI.Button(new Rect(Screen.width*0.1f,Screen.height*0.2f,Screen.width*0.065f,Screen.width*0.07f),"Left"))
			{
				// The Left button shows the right arrow and glow, and the Right button shows the
				// left ones.
				RightArrow.SetActive(true);
				RightGlow.SetActive(true);
				
				print ("distance from left: "+(transform.position -Ltarget.transform.position).sqrMagnitude);
				if(((int)(transform.position -Ltarget.transform.position).sqrMagnitude) >= 0)
				{
					
					moveRight = false;
					moveLeft = true;
				}
			}
			
			else if(GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.3f,Screen.width*0.065f,Screen.width*0.07f),"Right"))
			{
				leftArrow.SetActive(true);
				leftGlow.SetActive(true);
				print ("distance from right: "+(transform.position -Rtarget.transform.position).sqrMagnitude);
				if( ((int)(transform.position -Rtarget.transform.position).sqrMagnitude) >= 0)
				{
					
					moveRight = true;
					moveLeft = false;
				}
			}
			else
			{
				moveRight = false;
				moveLeft = false;
			}
		}
		else
		{
			// While the gun is zoomed, the flags keep their last values.
			if(!Gun.gunIsZoomed)
			{
				// The flags are cleared on each pass and set again only for touches inside a rect,
				// so movement lasts only as long as the touch.
				moveRight = false;
				moveLeft = false;
				for(int i = 0; i < Input.touchCount; i ++)
				{
					if(rightRect.Contains(Input.GetTouch(i).position) && Input.touchCount >0)
					{
						
						
						if( ((int)(transform.position -Rtarget.transform.position).sqrMagnitude) >= 0)
						{
							moveRight = true;
							moveLeft = false;
							RightArrow.SetActive(true);
							RightGlow.SetActive(true);
							leftArrow.SetActive(true);
							leftGlow.SetActive(true);
						}
					}
					
					
				}
				// The left loop runs second, so when both rects are touched the left move wins.
				for(int i = 0; i < Input.touchCount; i ++)
				{
					if(leftRect.Contains(Input.GetTouch(i).position) && Input.touchCount >0)
					{
						
						if( ((int)(transform.position -Ltarget.transform.position).sqrMagnitude) >= 0)
						{
							moveRight = false;
							moveLeft = true;
							leftArrow.SetActive(true);
							leftGlow.SetActive(true);
							RightArrow.SetActive(true);
							RightGlow.SetActive(true);
						}
					}
					
					
				}
				
				
			}
		}
		
	}
}
