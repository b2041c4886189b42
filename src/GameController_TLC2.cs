/*
 * Runs the in-level flow for five mission scenes. Each frame, Update copies the player's FPSPlayer
 * hit points and the current weapon's ammo into the HUD. It then checks the win condition for the
 * loaded scene, chosen by scene name. On death or success it schedules ShowMFpanel or
 * ShowMClearedPanel, which swap the play HUD for a result panel. Static flags are shared with
 * other scripts and reset in Start. PauseToggle, RestartClicked, MainMenuClicked and NextClicked
 * are UI handlers that drive Time.timeScale, GameController.isPause and the native ads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameController_TLC2 : MonoBehaviour {

	/// <summary>
	/// Read by Update: while true it hides the HUD and schedules ShowMFpanel. Static fields survive
	/// scene loads, hence the reset in Start.
	/// </summary>
	public static bool isPlayerHealthEnded ;
	public GameObject FPSPlayerGO;
	FPSPlayer FPSPlayer_script;

	public GameObject GamePlayBtnPanel;
	public GameObject pausedPanel,missionFailedPanel,missionClearPanel;
	public GameObject sitBtnGO,standBtnGO,ChangeWeaponBtnGO,healthBarBG,healthBarFG,shieldBarBG,shieldBarFG;
	public GameObject distanceText;
	public GameObject ArrowHead;
	bool isPaused;
	/// <summary>
	/// isMCleared blocks the Escape pause in Update and is set by ShowMClearedPanel or the Level 4
	/// check; isMFailed, set by ShowMFpanel, silences the Level 3 bomb beep.
	/// </summary>
	public static bool isMFailed,isMCleared;
	public GameObject joystickGO;
	public GameObject prisoner, finalDestination;
	public PlayerWeapons playerWeapons;
	WeaponBehavior wb;
	public Text txt_ammo;
	GameObject radarCamera, radarPoint,radarOccluder,radarParent;
	public Vector2 ViewPortXY, ViewPortWH;
	bool isRadarFullScreen;
	public GameObject secondCrossHair;
	public GameObject HintForPlayerMissionCompletion;
	public AudioClip btnClickSound;
	public GameObject missionCompleteMusic,missionCompleteSound,gamePlayMusic;
	public GameObject typingSoundGO;
	/// <summary>
	/// Level 2 progress flags: once the key flag is true, Update enables
	/// level2AfterKeyColActivations each frame, and the briefcase flag arms the goal-distance
	/// check.
	/// </summary>
	public static bool isKeyCollectedL2,isBriefcaseCollectedL2;
	public GameObject[] level2AfterKeyColActivations;
	public GameObject ObjectInstantiator;
	public GameObject helpGameObject;
	public GameObject BombTimer;
	public GameObject[]bombs;
	/// <summary>
	/// Guards so the game-over and mission-complete ads are requested at most once per scene load,
	/// even though the panels can be scheduled many times.
	/// </summary>
	public static bool isGameOverAdsCall;
	public static bool isGameCompleteAdsCall;
	/// <summary>
	/// Level 3 bomb countdown in seconds; Update subtracts Time.deltaTime while BombTimer is active
	/// and detonates once it drops below 1.
	/// </summary>
	public float bomberTimer=11;
	public GameObject PlayerChildMine;
	public GameObject[] colorChangingGOs;
	public GameObject mission3CompleterGO;
	public static bool mission3CompleteBombStart;
	public  GameObject[] ActiveAfter2Secs;
	public GameObject bombBeep;
	GameObject CrossHairClone;
	public GameObject mission5CompleterGO;
	public GameObject level5MC_GO;
	public GameObject RewardedVideoDialogueGO;
	public GameObject sensitivityGO,PauseSensitivitySettingGO;
	/// <summary>
	/// Objects hidden in Start when playing with a gamepad; null entries are skipped.
	/// </summary>
	public GameObject[] OfftheseThings;

	// Use this for initialization
	void Start () {
		// Static flags keep their values across scene loads, so each one is reset here before
		// Update reads it.
		isPlayerHealthEnded = false;
		FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer> ();
		// Radar pieces are looked up by name; the Radar root can be missing, so every later use of
		// radarParent is null-checked.
		radarCamera=GameObject.Find("radar_camera");
		radarPoint=GameObject.Find("radar_point");
		radarOccluder=GameObject.Find("radar_occluder");
		radarParent=GameObject.Find("Radar");
		isMFailed = false;
		if(PlayerPrefs.GetString("MusicOn")=="True")
		{
			gamePlayMusic.SetActive(true);
		}
		isKeyCollectedL2=false;
		isBriefcaseCollectedL2=false;
		if (ObjectInstantiator) {
			ObjectInstantiator.SetActive (true);
		}
		// The help object appears after 2 seconds only until the FirstTimeInstall key exists;
		// ShowMFpanel and GamePlayHelp's fire step write that key.
		if (!PlayerPrefs.HasKey ("FirstTimeInstall")) {
			Invoke("HelpGameObjectOn",2);
		}
		isGameOverAdsCall = false;
		isGameCompleteAdsCall = false;
		mission3CompleteBombStart=false;
		isMCleared = false;
		// Levels 3 to 5 enable the ActiveAfter2Secs objects two seconds after start, through
		// AciveAfter2Secs.
		if (Application.loadedLevelName == "Level3_TLC" || Application.loadedLevelName == "Level4_TLC" || Application.loadedLevelName == "Level5_TLC") {
			Invoke ("AciveAfter2Secs", 2f);
		}
		// On Android without AdsFree, banner and native ads are hidden when play begins.
		if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.hideBanner ();
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();
		}
		CrossHairClone = GameObject.Find ("Crosshair(Clone)");
		if (InputControl.PlayWithGamepad) {
			for (int i = 0; i < OfftheseThings.Length; i++) {
				if (OfftheseThings [i]) {
					OfftheseThings [i].SetActive (false);
				}
			}
		}

	}

	void AciveAfter2Secs()
	{
		for (int i = 0; i < ActiveAfter2Secs.Length; i++) {
			if (ActiveAfter2Secs [i]) {
				ActiveAfter2Secs [i].SetActive (true);
			}
		}
	}

	public void SensitivitySetting()
	{
		sensitivityGO.SetActive (true);
	}

	/// <summary>
	/// While this screen is active, Update ignores Escape, so the pause state cannot flip
	/// underneath it.
	/// </summary>
	public void PauseSensitivitySetting()
	{
		PauseSensitivitySettingGO.SetActive (true);
		pausedPanel.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		// The bar is scaled against 1000 hit points, the value RefillPlayerHealth restores.
		healthBarFG.GetComponent<Image> ().fillAmount = FPSPlayer_script.hitPoints/1000;
		print (FPSPlayer_script.hitPoints);
		// Low but nonzero health (between 1 and 200, both excluded) opens the rewarded-video
		// dialogue and freezes time; RefillPlayerHealth lifts health back to 1000, above this
		// range.
		if (FPSPlayer_script.hitPoints > 1 && FPSPlayer_script.hitPoints < 200 && PrioritizedRewardedVideo_DailyReward.willYouWatchAD) {
			RewardedVideoDialogueGO.SetActive (true);
			Time.timeScale = 0;
		}
		if (isPlayerHealthEnded) {
			print ("came here");
			FPSPlayer_script.crosshairEnabled = false;
			GamePlayBtnPanel.SetActive (false);
			joystickGO.SetActive (false);
			this.ArrowHead.SetActive (false);
			if (radarParent) {
				radarParent.SetActive (false);
			}
			// This runs on every frame while the flag is set, so ShowMFpanel is scheduled
			// repeatedly; its ad guard keeps the ads to one request.
			Invoke ("ShowMFpanel", 6f);
			secondCrossHair.SetActive (false);
		}
		// Escape toggles pause only during live play: not after death, not after clearing, and not
		// while the pause sensitivity screen is open.
		if (Input.GetKeyUp (KeyCode.Escape) && !isPlayerHealthEnded && !isMCleared && !PauseSensitivitySettingGO.activeInHierarchy) {
			clickSound ();
			PauseToggle ();
		}
		if(Application.loadedLevelName=="Level1_TLC")
		{ 
			// Level 1 clears when three things hold: the refugees are freed, the player is within
			// 5 units of the goal, and the prisoner is within 7 units of it. The hint shows while
			// the player is there but the prisoner is not.
			if(Vector3.Distance( FPSPlayerGO.transform.position,finalDestination.transform.position)<5 && OpenPrisonerDoor.RefugeesFree)
			{
				if (HintForPlayerMissionCompletion) {
					HintForPlayerMissionCompletion.SetActive (true);
				}
				if(Vector3.Distance( prisoner.transform.position,finalDestination.transform.position)<7)
					Invoke("ShowMClearedPanel",2f);
			}else if (HintForPlayerMissionCompletion) {
				HintForPlayerMissionCompletion.SetActive (false);
			}
				
		}

		if(Application.loadedLevelName=="Level2_TLC")
		{ 
			if(isKeyCollectedL2)
			{
				for (int i = 0; i < level2AfterKeyColActivations.Length; i++) {
					if (level2AfterKeyColActivations [i]) {
						level2AfterKeyColActivations [i].SetActive (true);
					}
				}
			}
			if(isBriefcaseCollectedL2)
			{ 
				// Level 2 clears when the briefcase is held and the player is within 5 units of
				// the goal.
				if(Vector3.Distance( FPSPlayerGO.transform.position,finalDestination.transform.position)<5 )
				{
					print ("mission completed");
					Invoke("ShowMClearedPanel",2f);
				}

			}

		}
		if(Application.loadedLevelName=="Level3_TLC")
		{ 
			// The countdown runs only while the BombTimer UI is active, so hiding it on reaching
			// the goal also stops the countdown.
			if (BombTimer.activeInHierarchy) {
				bomberTimer -= Time.deltaTime;
				// Below 1 second the bombs go off: every bomb is enabled and its matching
				// colorChangingGOs entry is turned black, so colorChangingGOs must be at least as
				// long as bombs. Within 3 units of the goal the completer object runs; otherwise
				// the player mine is shown and 1000 damage is sent.
				if (bomberTimer < 1) {
					if (bombBeep) {
						bombBeep.SetActive (false); 
					}
					for (int i = 0; i < bombs.Length; i++) {
						if (bombs [i]) {
							bombs [i].SetActive (true);
						}
						if (colorChangingGOs [i]) {
							colorChangingGOs [i].GetComponent<Renderer> ().material.color = new Color (0, 0, 0, 1);
						}
					}
					if (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 3) {
						mission3CompleterGO.SetActive (true);
					} else {
						
						PlayerChildMine.SetActive (true);
						FPSPlayerGO.SendMessage ("ApplyDamage", 1000, SendMessageOptions.DontRequireReceiver); 
					}

				}
				// Label example: from 11 it shows 00:11, at 10.4 it shows 00:10, and at 9.7 the
				// else branch pads it to 00:09. At or below 0 the last text stays.
				if (bomberTimer > 10) {
					if (bomberTimer > 0) {
						BombTimer.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "00:" + (int)bomberTimer;
					}
				} else {
					if (bomberTimer > 0) {
						BombTimer.transform.GetChild (0).gameObject.GetComponent<Text> ().text = "00:0" + (int)bomberTimer;
					}
				}
					// Reaching within 3 units before the countdown ends hands over to
					// mission3CompleterGO and hides the play buttons and the timer.
					if (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 3) {
						GamePlayBtnPanel.SetActive (false);
						mission3CompleterGO.SetActive (true);
						BombTimer.SetActive (false);
					}

			}
			// Once the completer is running and mission3CompleteBombStart is raised, the bombs and
			// colour changes are applied every frame.
			if (mission3CompleterGO.activeInHierarchy && mission3CompleteBombStart) {
				for (int i = 0; i < bombs.Length; i++) {
					if (bombs [i]) {
						bombs [i].SetActive (true);
					}
					if (colorChangingGOs [i]) {
						colorChangingGOs [i].GetComponent<Renderer> ().material.color = new Color (0, 0, 0, 1);
					}
				}
			}
			if (isMCleared) {
				ShowMClearedPanel ();
			}
			if (isMFailed) {
				bombBeep.SetActive (false);
			}

		}
			
		if(Application.loadedLevelName=="Level4_TLC")
		{ 
			// Level 4 clears on reaching within 2 units of the goal while alive. Disabling the
			// goal makes this fire once, and isMCleared blocks pausing during the 1 second before
			// the panel.
			if (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 2 && !isPlayerHealthEnded && finalDestination.gameObject.activeInHierarchy) {
				finalDestination.SetActive (false);
				isMCleared = true;
				Invoke ("ShowMClearedPanel", 1f);
			}
		}
		if(Application.loadedLevelName=="Level5_TLC")
		{ 
			// Level 5 only disables the goal and enables mission5CompleterGO; this check does not
			// show the clear panel itself.
			if (Vector3.Distance (FPSPlayerGO.transform.position, finalDestination.transform.position) < 2 && !isPlayerHealthEnded && finalDestination.gameObject.activeInHierarchy) {
				finalDestination.SetActive (false);
				mission5CompleterGO.SetActive (true);
			}
		}
		// Weapon slots 1 and 8 show no ammo text; every other slot shows bulletsLeft/ammo from its
		// WeaponBehavior, for example 12/60.
		if (playerWeapons.currentWeapon != 1 && playerWeapons.currentWeapon != 8) {
			wb = playerWeapons.weaponOrder [playerWeapons.currentWeapon].GetComponent<WeaponBehavior> ();
			txt_ammo.text = wb.bulletsLeft + "/" + wb.ammo;
		} else {
			txt_ammo.text = string.Empty;
		}
	}
	public void SitClicked()
	{
		sitBtnGO.SetActive (false);
		standBtnGO.SetActive (true);
	}
	public void StandClicked()
	{
		standBtnGO.SetActive (false);
		sitBtnGO.SetActive (true);
	}
	/// <summary>
	/// Both branches flip the same state; Level 5 allows it only while level5MC_GO is inactive.
	/// Pausing hides the play HUD, sets timeScale to 0 and, on Android without AdsFree, shows
	/// native ads and calls ShowUnityAdmob; resuming reverses this. GameController.isPause mirrors
	/// the flag for other scripts such as GamePlayHelp.
	/// </summary>
	public void PauseToggle()
	{
		if (Application.loadedLevelName != "Level5_TLC") {
			isPaused = !isPaused;
			GameController.isPause = isPaused;
			pausedPanel.SetActive (isPaused);
			GamePlayBtnPanel.SetActive (!isPaused);
			joystickGO.SetActive (!isPaused);
			distanceText.SetActive (!isPaused);
			if (radarParent) {
				radarParent.SetActive (!isPaused);
			}
			this.ArrowHead.SetActive (!isPaused);
			if (isPaused) {
				if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
				{
					AdsManager.Instance.ShowSmallNative ();
					AdsManager.Instance.ShowLargeNative ();
					AdsManager.Instance.ShowUnityAdmob ();
				}
				Time.timeScale = 0;

			} else {
				
				Time.timeScale = 1;
				if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
				{
					AdsManager.Instance.HideSmallNative ();
					AdsManager.Instance.HideLargeNative ();
				}
			}

			clickSound ();

		} else {
			if (!level5MC_GO.activeInHierarchy) {
				isPaused = !isPaused;
				GameController.isPause = isPaused;
				pausedPanel.SetActive (isPaused);
				GamePlayBtnPanel.SetActive (!isPaused);
				joystickGO.SetActive (!isPaused);
				distanceText.SetActive (!isPaused);
				if (radarParent) {
					radarParent.SetActive (!isPaused);
				}
				this.ArrowHead.SetActive (!isPaused);
				if (isPaused) {
					if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
					{
						AdsManager.Instance.ShowSmallNative ();
						AdsManager.Instance.ShowLargeNative ();
						AdsManager.Instance.ShowUnityAdmob ();
					}
					Time.timeScale = 0;

				} else {

					Time.timeScale = 1;
					if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
					{
						AdsManager.Instance.HideSmallNative ();
						AdsManager.Instance.HideLargeNative ();
					}
				}

				clickSound ();
				if (isPaused) {
				}
			}
		}
	}
	public void RestartClicked()
	{
		clickSound ();
		// timeScale is a global setting, so it is restored before reloading; otherwise it would
		// stay 0 after a pause.
		Time.timeScale = 1;
		GameController.isPause = false;
		Application.LoadLevel(Application.loadedLevel);
		if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();
		}
	}
	public void MainMenuClicked()
	{
		clickSound ();
		Time.timeScale = 1;
		GameController.isPause = false;
		AdsManager.Instance.HideSmallNative ();
		Application.LoadLevel("LevelSelectionMapNew");
		if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();
		}
	}
	/// <summary>
	/// Advances by scene name: Level1 to Level4 go to the next numbered scene, and Level5 goes to
	/// Level_TLC_1.
	/// </summary>
	public void NextClicked()
	{
		if(Application.loadedLevelName == "Level1_TLC")
		{
			Application.LoadLevel("Level2_TLC");
		}
		if(Application.loadedLevelName == "Level2_TLC")
		{
			Application.LoadLevel("Level3_TLC");
		}
		if(Application.loadedLevelName == "Level3_TLC")
		{
			Application.LoadLevel("Level4_TLC");
		}
		if(Application.loadedLevelName == "Level4_TLC")
		{
			Application.LoadLevel("Level5_TLC");
		}
		if(Application.loadedLevelName == "Level5_TLC")
		{
			Application.LoadLevel("Level_TLC_1");
		}
		if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();
		}
	}
	/// <summary>
	/// Scheduled from Update six seconds after death. It shows the failed panel, turns off the
	/// typing sound and distance text, and enables the player's AudioSource. It writes
	/// FirstTimeInstall so the help is not shown again, and requests ads once, checking AdsFree but
	/// not the platform.
	/// </summary>
	void ShowMFpanel()
	{
		isMFailed = true;
		missionFailedPanel.SetActive(isMFailed);
		missionClearPanel.SetActive (!isMFailed);
		distanceText.SetActive (!isMFailed);
		typingSoundGO.SetActive (!isMFailed);
		FPSPlayerGO.GetComponent<AudioSource> ().enabled = isMFailed;
		if (!PlayerPrefs.HasKey ("FirstTimeInstall")) {
			PlayerPrefs.SetString ("FirstTimeInstall", "False");
		}
		if (!isGameOverAdsCall) {
			isGameOverAdsCall = true;
			if (PlayerPrefs.GetString ("AdsFree") == "False") {
				AdsManager.Instance.ShowSmallNative ();
				AdsManager.Instance.ShowLargeNative ();
				AdsManager.Instance.ShowAdmobUnity ();
			}
		}
	}


	/// <summary>
	/// Records the clear key for the current scene (level1Clear to level5Clear). It then swaps the
	/// HUD for the clear panel and disables the player's InputControl. It can run many times per
	/// clear; the isGameCompleteAdsCall guard keeps the ad request to the first run.
	/// </summary>
	void ShowMClearedPanel()
	{
		if (Application.loadedLevelName == "Level1_TLC") {
			PlayerPrefs.SetString ("level1Clear", "true");
		}
		if (Application.loadedLevelName == "Level2_TLC") {
			PlayerPrefs.SetString ("level2Clear", "true");
		}
		if (Application.loadedLevelName == "Level3_TLC") {
			PlayerPrefs.SetString ("level3Clear", "true");
		}
		if (Application.loadedLevelName == "Level4_TLC") {
			PlayerPrefs.SetString ("level4Clear", "true");
		}
		if (Application.loadedLevelName == "Level5_TLC") {
			PlayerPrefs.SetString ("level5Clear", "true");
		}
		isMCleared = true;
		if (HintForPlayerMissionCompletion) {
			HintForPlayerMissionCompletion.SetActive (false);
		}
		if (PlayerPrefs.GetString ("SoundOn") == "True") {
			// The mission-complete sound is enabled only when SoundOn is True.
			missionCompleteSound.GetComponent<AudioSource> ().enabled = isMCleared;
		}
		joystickGO.SetActive (!isMCleared);
		missionClearPanel.SetActive(isMCleared);
		GamePlayBtnPanel.SetActive (!isMCleared);
		missionFailedPanel.SetActive (!isMCleared);
		distanceText.SetActive (!isMCleared);
		this.ArrowHead.SetActive(!isMCleared);
		FPSPlayerGO.GetComponent<InputControl> ().enabled = false;

		if (radarParent) {
			radarParent.SetActive (!isMCleared);
		}
		secondCrossHair.SetActive (!isMCleared);

		// Game music is lowered to 0.7 rather than stopped.
		gamePlayMusic.GetComponent<AudioSource> ().volume = 0.7f;
		FPSPlayer_script.crosshairEnabled = false;
		if (PlayerPrefs.GetString ("MusicOn") == "True") {
		
		}
		if (!isGameCompleteAdsCall) {
			isGameCompleteAdsCall = true;
			Invoke ("ShowMissionCompleteADs", 0f);
		}

	}
	public void RadarClicked()
	{
		isRadarFullScreen = !isRadarFullScreen;
		if (isRadarFullScreen) {
		}
	}
	/// <summary>
	/// Plays the button sound at volume scale 2 on this object's AudioSource, only when SoundOn is
	/// True.
	/// </summary>
	public void clickSound()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			GetComponent<AudioSource>().PlayOneShot(btnClickSound,2f);
		}
	}
	void HelpGameObjectOn()
	{
		if (helpGameObject) {
			helpGameObject.SetActive (true);
		}
	}
	void ShowMissionCompleteADs()
	{
		if(PlayerPrefs.GetString("AdsFree")=="False" && Application.platform == RuntimePlatform.Android)
		{
			AdsManager.Instance.ShowSmallNative ();
			AdsManager.Instance.ShowLargeNative ();
			AdsManager.Instance.ShowAdmobUnity ();
		}
	}

	/// <summary>
	/// Restores 1000 hit points, the value the health bar treats as full and above the 200 limit of
	/// the rewarded-video prompt.
	/// </summary>
	public void RefillPlayerHealth()
	{
		FPSPlayer_script.hitPoints = 1000;
		print ("RefillPlayerHealth");
	}


}
