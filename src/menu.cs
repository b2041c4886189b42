/*
 * Runs the main menu. It fills in missing saved preferences, restores the sound and music state,
 * and switches between the main canvas, the info screen, the exit dialog and the settings panel.
 * Escape either toggles the exit dialog through isQuit or leaves the info screen. On Android
 * without the ads-free flag, opening the exit dialog swaps the banner for native ads, and closing
 * it swaps them back. The isInfo, settingAreOn and playclickedYes flags decide what Escape and the
 * store button do.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class menu : MonoBehaviour {

	public GameObject NormalCanvas;
	public GameObject loadingTex;
	public GameObject exitDialogueCanvas;
	public GameObject informationCanvas;
	bool isQuit = false;
	public static bool firstTimeGameStart = true;
	bool SoundOn = false,MusicOn = false;
	public GameObject SoundOnGO,SoundOffGO,MusicOnGO,MusicOffGO;
	public GameObject BGMusicGO;
	bool isInfo ;
	public AudioClip buttonClick;
	bool EscPressAllowed = false;
	bool settingAreOn = false;
	public GameObject swipeGO;
	public Animator fader;
	public GameObject moreAppsGO,shareGO,InfoGO;
	public GameObject titleName;
	public static bool AdIntOnce;
	public GameObject FadeInGO;
	public bool playclickedYes;
	// Use this for initialization
	void Awake()
	{
		AudioListener.pause = false;
		// Only missing keys are written, so values saved earlier survive later launches.
		if(PlayerPrefs.HasKey("AdsFree") == false)
		{
				PlayerPrefs.SetString("AdsFree","False");
		}
		if(PlayerPrefs.HasKey("TotalCash") == false)
		{
			PlayerPrefs.SetInt("TotalCash",0);
		}
		
	}
	void Start () {
		// Invoke delays run on scaled time, so the title and fade timers need a normal time scale.
		Time.timeScale = 1;
		// An empty string means the key was never saved, so both settings default to on.
		if(PlayerPrefs.GetString("SoundOn") == string.Empty)
		{
			PlayerPrefs.SetString("SoundOn","True");
			SoundOn = true;
		}
		if(PlayerPrefs.GetString("MusicOn") == string.Empty)
		{
			PlayerPrefs.SetString("MusicOn","True");
			MusicOn = true;
		}
		// Any stored value other than the exact strings True or False leaves the flag at its
		// initial false.
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			SoundOn = true;
		}
		if(PlayerPrefs.GetString("SoundOn") == "False")
		{
			SoundOn = false;
		}
		if(PlayerPrefs.GetString("MusicOn") == "True")
		{
			MusicOn = true;
		}
		if(PlayerPrefs.GetString("MusicOn") == "False")
		{
			MusicOn = false;
		}
		PlayerPrefs.Save();
		BGMusicGO.SetActive(MusicOn);
		if(!PlayerPrefs.HasKey("AdsFree"))
		{
			PlayerPrefs.SetString("AdsFree","False");
		}
		// firstTimeGameStart is static and stays false across scene reloads. Only the first menu
		// load defers loadingDone through a zero-delay Invoke; later loads run it at once.
		if(firstTimeGameStart)
		{
			firstTimeGameStart = false;
			Invoke ("loadingDone",0);
		}
		else
		{
			loadingDone();
		}
		Invoke ("ShowTitle",2f);
		// Ads run only on Android, and only while AdsFree holds the string False.
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.showBanner();
			AdsManager.Instance.HideSmallNative();
			AdsManager.Instance.HideLargeNative();
		}
		if(!PlayerPrefs.HasKey("PlayerSensitivity"))
		{
			PlayerPrefs.SetFloat("PlayerSensitivity",1);
		}
		
	}
	void ShowTitle()
	{
		titleName.SetActive(true);
	}
	void loadingDone()
	{
		loadingTex.SetActive(false);
		NormalCanvas.SetActive (true);
		EscPressAllowed = true;
	}
	// Update is called once per frame
	void Update () {
		// Escape is ignored until loadingDone sets EscPressAllowed.
		if(Input.GetKeyUp(KeyCode.Escape) && !isInfo && EscPressAllowed)
		{
			isQuit = !isQuit;
			if(isQuit)
			{
				// After the store button has started the scene change, isQuit still flips but no
				// dialog opens.
				if(!playclickedYes)
				{
					NormalCanvas.SetActive(false);
					exitDialogueCanvas.SetActive(true);
					if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
					{
						AdsManager.Instance.hideBanner();
						AdsManager.Instance.ShowSmallNative();
						AdsManager.Instance.ShowLargeNative();
					}
				}
				
			}
			else
			{
				exitDialogueCanvas.SetActive(false);
				NormalCanvas.SetActive(true);
				if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
				{
					AdsManager.Instance.showBanner();
					AdsManager.Instance.HideSmallNative();
					AdsManager.Instance.HideLargeNative();
				}
			}
			
			
		}
		else if(Input.GetKeyUp(KeyCode.Escape) && isInfo && EscPressAllowed)
		{
			InfoBackPressed();
		}
	}
	void OnGUIs()
	{
		GUI.Label(new Rect(Screen.width*0.2f,Screen.height*0.4f,Screen.width*0.2f,Screen.width*0.05f),"AD PREF : "+PlayerPrefs.GetString("AdsFree"));
	}
	public void PlayClicked()
	{
		clickSound();
		SelectionLevel.imageCount = 1;
		// AdIntOnce is static, so only the first Play press of the run makes the ad call, even
		// across menu reloads.
		if(!AdIntOnce)
		{
			AdIntOnce = true;
			if(PlayerPrefs.GetString("AdsFree") == "False")
			{
				AdsManager.Instance.ShowAdmobUnityHeyzap();
			}
		}
		Application.LoadLevel("Level1_TLC");
	}
	public void ToggleMusic()
	{
		clickSound();
		print ("ToggleMusic");
		MusicOn = !MusicOn;
		MusicOffGO.SetActive(!MusicOn);
		MusicOnGO.SetActive(MusicOn);
		BGMusicGO.SetActive(MusicOn);
		// Saving the string keeps Start in step with this choice the next time the menu loads.
		if(!MusicOn)
		{
			
			PlayerPrefs.SetString("MusicOn","False");
			
			
		}else if(MusicOn)
		{
			
			PlayerPrefs.SetString("MusicOn","True");
			
		}
		PlayerPrefs.Save();
	}
	
	public void ToggleSound()
	{
		// The click plays before the flip and reads the saved pref. Turning sound off still
		// clicks, and turning it on stays silent.
		clickSound();
		print ("ToggleSound");
		SoundOn = !SoundOn;
		SoundOnGO.SetActive(SoundOn);
		SoundOffGO.SetActive(!SoundOn);
		if(!SoundOn)
		{
			
			PlayerPrefs.SetString("SoundOn","False");
			
			
		}else if(SoundOn)
		{
			
			PlayerPrefs.SetString("SoundOn","True");
			
		}
		PlayerPrefs.Save();
	}
	public void ShareClicked()
	{
		clickSound();
		SocialNetworks.ShareURL("The Last Commando II","https://play.google.com/store/apps/details?id=com.last.commando.action.two");
	}
	public void MoreAppsClicked()
	{
		clickSound();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=QUATANOR+APPS+PTY+LTD");
	}
	
	public void InfoClicked()
	{
		clickSound();
		// isInfo sends Escape to InfoBackPressed instead of the exit dialog.
		isInfo = true;
		NormalCanvas.SetActive(false);
		informationCanvas.SetActive(true);
	}
	
	public void InfoBackPressed()
	{
		clickSound();
		isInfo = false;
		informationCanvas.SetActive(false);
		NormalCanvas.SetActive(true);
	}
	
	public void StoreBtnClicked()
	{
		
		clickSound();
		// While the settings panel is open, this button only closes it.
		if(!settingAreOn)
		{
			// playclickedYes stops Escape from opening the exit dialog during the 1 second fade
			// before LoadNextLevel.
			playclickedYes = true;
			FadeInGO.SetActive(true);
			Invoke ("LoadNextLevel",1f);
		}
		else
		{
			SettingOff();
		}
	}
	
	void LoadNextLevel()
	{
		Application.LoadLevel("LevelSelectionMapNew");
	}
	
	public void RemoveAdClicked()
	{
		clickSound();
		
		
	}
	
	public void YesQuit()
	{
		clickSound();
		Application.Quit();
	}
	
	public void NoQuit()
	{
		clickSound();
		// Resetting isQuit makes the next Escape open the dialog again rather than close it.
		isQuit = false;
		exitDialogueCanvas.SetActive(false);
		NormalCanvas.SetActive(true);
		if(PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.showBanner();
			AdsManager.Instance.HideSmallNative();
			AdsManager.Instance.HideLargeNative();
		}
	}
	
	public void clickSound()
	{
		// Reads the stored pref, not the SoundOn field; 2 is the volume scale passed to
		// PlayOneShot.
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{			
			GetComponent<AudioSource>().PlayOneShot(buttonClick,2f);
		}
	}
	
	public void settingsClicked()
	{
		settingAreOn = !settingAreOn;
		if(settingAreOn)
		{
			swipeGO.SetActive(true);
			SoundOnGO.SetActive(SoundOn);
			SoundOffGO.SetActive(!SoundOn);
			MusicOffGO.SetActive(!MusicOn);
			MusicOnGO.SetActive(MusicOn);
			moreAppsGO.SetActive(true);
			shareGO.SetActive(true);
			InfoGO.SetActive(true);
		}
		else
		{
			SettingOff();
		}
		clickSound();
	}
	
	/// <summary>
	/// Hides every settings item and clears the flag. StoreBtnClicked and settingsClicked both
	/// close the panel through this method.
	/// </summary>
	public void SettingOff()
	{
		settingAreOn = false;
		moreAppsGO.SetActive(false);
		shareGO.SetActive(false);
		InfoGO.SetActive(false);
		SoundOnGO.SetActive(false);
		SoundOffGO.SetActive(false);
		MusicOffGO.SetActive(false);
		MusicOnGO.SetActive(false);
		swipeGO.SetActive(false);
	}
}
