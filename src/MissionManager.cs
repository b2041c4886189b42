/*
 * Runs one mission scene. Start resets the static mission flags and looks up scene objects, and
 * Update drives the health bar, the rewarded-health prompt, the death sequence, Escape pausing,
 * the area-cleared check and the ammo text. In each Level_TLC scene, killing totalEnemies enemies
 * reveals the guide to finalDestination, and ShowMClearedPanel follows once the player is within 3
 * units. Setting isPlayerHealthEnded leads to ShowMFpanel after 6 seconds. Button handlers pause,
 * restart, return to the map or load levels, and on Android without AdsFree they show or hide ads
 * through AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionManager : MonoBehaviour {

	/// <summary>
	/// Static, so it outlives scene loads; Start sets it back to false and Update reads it each
	/// frame to run the death sequence.
	/// </summary>
	public static bool isPlayerHealthEnded;
	
	public GameObject FPSPlayerGO;
	FPSPlayer FPSPlayer_script;
	public GameObject GamePlayBtnPanel;
	public GameObject pausedPanel;
	public GameObject missionFailedPanel;
	public GameObject missionClearPanel;
	
	public GameObject sitBtnGO;
	public GameObject standBtnGO;
	public GameObject ChangeWeaponBtnGO;

	public GameObject healthBarBG;
	public GameObject healthBarFG;
	public GameObject shieldBarBG;
	public GameObject shieldBarFG;
	
	bool isPaused;
	public static bool isMFailed;
	public static bool isMCleared;

	public GameObject distanceText;
	public GameObject ArrowHead;
	public GameObject joystickGO;

	//Intro
	public GameObject prisoner;
	public GameObject finalDestination;

	//Weapon Related
	public PlayerWeapons playerWeapons;
	WeaponBehavior wb;
	public Text txt_ammo;

	//Radar
	GameObject radarCamera;
	GameObject radarPoint;
	GameObject radarOccluder;
	public GameObject radarParent;
	public Vector2 ViewPortXY;
	public Vector2 ViewPortWH;
	bool isRadarFullScreen;

	public GameObject secondCrossHair;

	public float bomberTimer = 11f;
	public GameObject HintForPlayerMissionCompletion;	

	public AudioClip btnClickSound;
	public GameObject missionCompleteMusic;
	public GameObject missionCompleteSound;
	public GameObject gamePlayMusic;

	public GameObject typingSoundGO;

	/// <summary>
	/// Level 2 Variables
	/// </summary>
	public static bool isKeyCollectedL2;
	public static bool isBriefcaseCollectedL2;
	public GameObject[] level2AfterKeyColActivations;

	public GameObject ObjectInstantiator;

	public GameObject helpGameObject;

	public static bool isGameOverAdsCall;
	public static bool isGameCompleteAdsCall;

	public GameObject BombTimer;
	public GameObject[] bombs;
	public GameObject PlayerChildMine;


	public GameObject[] colorChangingGOs;


	public GameObject mission3CompleterGO;
	public static bool mission3CompleteBombStart;

	public GameObject[] ActiveAfter2Secs;
	public GameObject bombBeep;


	GameObject CrossHairClone;

	//Level 5
	public GameObject mission5CompleterGO;
	public GameObject level5MC_GO;


//enemy areacleared code
	public static bool areaCleared;
	public int totalEnemies;
	/// <summary>
	/// Compared by exact equality with totalEnemies in Update; Start resets it to zero because
	/// static values carry over between scenes.
	/// </summary>
	public static int enemyKillCounter;


	public GameObject PlayerWeapons;

	public GameObject FollowSoundGO;
	public GameObject StampSoundGO;

	/// <summary>
	/// Becomes non-null once LoadLevel starts an async load; NextClicked and ShowMClearedPanel
	/// check it so a second load is not started.
	/// </summary>
	private AsyncOperation asyncvar;

	public GameObject loadingRotator;

	public GameObject RewardedVideoDialogueGO;


	public GameObject sensitivityGO;
	public GameObject PauseSensitivitySettingGO;

	public GameObject[] OfftheseThings;  //for game pad version
	// Use this for initialization
	void Start () {
		// Weapons appear 2 seconds after scene start in every scene except Level_TLC_1.
		if (Application.loadedLevelName!="Level_TLC_1") {
			Invoke("PlayerWeaponsActivate",2f);
		}

		enemyKillCounter = 0;
		areaCleared = false;
		distanceText.SetActive(false);
		ArrowHead.SetActive(false);

		isPlayerHealthEnded = false;
		FPSPlayer_script = FPSPlayerGO.GetComponent<FPSPlayer>();
		// Looked up by name, so any of these is null when the scene has no object with that name.
		radarCamera = GameObject.Find("radar_camera");
		radarPoint = GameObject.Find("radar_point");
		radarOccluder = GameObject.Find("radar_occluder");

		isMFailed = false;

		if (PlayerPrefs.GetString("MusicOn")=="True") {
			gamePlayMusic.SetActive(true);
		}

		//Level2-Key/Briefcase Collected
		isKeyCollectedL2 = false;
		isBriefcaseCollectedL2 = false;

		if (ObjectInstantiator) {
			ObjectInstantiator.SetActive(true);
		}

		// The help object opens only until the FirstTimeInstall key exists, and ShowMFpanel is
		// what writes that key.
		if (!PlayerPrefs.HasKey("FirstTimeInstall")) {
			Invoke("HelpGameObjectOn", 0f);			
		}

		isGameOverAdsCall = false;
		isGameCompleteAdsCall = false;

		mission3CompleteBombStart = false;

		isMCleared = false;

		if (PlayerPrefs.GetString("AdsFree")=="False" && Application.platform==RuntimePlatform.Android) {
			AdsManager.Instance.HideSmallNative();
			AdsManager.Instance.hideBanner ();
			AdsManager.Instance.HideLargeNative();
		}

		CrossHairClone = GameObject.Find("Crosshair(Clone)");

		// With a gamepad, the on-screen controls listed in OfftheseThings are hidden; null entries
		// are skipped.
		if (InputControl.PlayWithGamepad) {
			for (int i = 0; i < OfftheseThings.Length; i++) {
				if (OfftheseThings[i]) {
					OfftheseThings[i].SetActive(false);
				}
			}
		}
	}

	void PlayerWeaponsActivate()
	{
		PlayerWeapons.SetActive(true);
	}
	/// <summary>
	/// Activates every non-null entry of ActiveAfter2Secs; empty slots in the array are tolerated.
	/// </summary>
	void AciveAfter2Secs() {
		for (int i = 0; i < ActiveAfter2Secs.Length; i++) {
			if (ActiveAfter2Secs[i]) {
				ActiveAfter2Secs[i].SetActive(true);
			}
		}
	}

	public void SensitivitySetting()
	{
		sensitivityGO.SetActive (true);
	}

	/// <summary>
	/// Hides the pause panel while the sensitivity panel is open, and the Escape check in Update
	/// ignores the key until that panel closes.
	/// </summary>
	public void PauseSensitivitySetting()
	{
		PauseSensitivitySettingGO.SetActive(true);
		pausedPanel.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

		// Health fills the bar over a 0 to 1000 range, for example 500 hit points gives a fill of
		// 0.5, which matches the 1000 that RefillPlayerHealth restores.
		healthBarFG.GetComponent<Image>().fillAmount = FPSPlayer_script.hitPoints/1000;

		// Between 1 and 200 hit points, and with willYouWatchAD set, the rewarded-video dialogue
		// opens and time freezes with timeScale 0.
		if (FPSPlayer_script.hitPoints>1f && FPSPlayer_script.hitPoints<200f) {
			if (PrioritizedRewardedVideo_DailyReward.willYouWatchAD) {
				RewardedVideoDialogueGO.SetActive(true);
				Time.timeScale = 0;
			}
		}



		// The flag stays set, so this block and the Invoke below run again every frame; the
		// isGameOverAdsCall guard in ShowMFpanel keeps its ads to one showing.
		if (isPlayerHealthEnded) {
			FPSPlayer_script.crosshairEnabled = false;
			GamePlayBtnPanel.SetActive(false);
			joystickGO.SetActive(false);
			ArrowHead.SetActive(false);
			if (radarParent) {
				radarParent.SetActive(false);
			}

			Invoke("ShowMFpanel", 6f);
			secondCrossHair.SetActive(false);
		}

		// Escape toggles pause only while the player is alive, the mission is not cleared and the
		// sensitivity panel is closed; on Android this key is the back button.
		if ((Input.GetKeyUp(KeyCode.Escape) && !isPlayerHealthEnded) && !isMCleared && !PauseSensitivitySettingGO.activeInHierarchy) {
			clickSound();
			PauseToggle();
		}


		/// for enemy islifeless, if enemy dies then areaClear becomes true
		if (Application.loadedLevelName=="Level_TLC_1") {


			// Once the count equals totalEnemies, areaCleared stays true for the rest of the
			// scene, for example the fifth kill with totalEnemies at 5.
			if (enemyKillCounter==totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive(true);
				ArrowHead.SetActive(true);
				Invoke("TurnOnFollowSound",1f);
				// Within 3 units of finalDestination the cleared panel is invoked after 1 second,
				// and it is scheduled again on each frame the player stays in range.
				if (Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3f) {
						Invoke("ShowMClearedPanel",1f);
				}
			}
			else
			{
				if (HintForPlayerMissionCompletion) {
					HintForPlayerMissionCompletion.SetActive(false);
				}
			}
		}
		if (Application.loadedLevelName=="Level_TLC_2") {


			if (enemyKillCounter==totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive(true);
				ArrowHead.SetActive(true);
				Invoke("TurnOnFollowSound",1f);
				if (Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3f) {
						Invoke("ShowMClearedPanel",1f);
				}
			}
			else
			{
				if (HintForPlayerMissionCompletion) {
					HintForPlayerMissionCompletion.SetActive(false);
				}
			}
		}

		/// for enemy islifeless, if enemy dies then areaClear becomes true
		if (Application.loadedLevelName=="Level_TLC_3") {


			if (enemyKillCounter==totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive(true);
				ArrowHead.SetActive(true);
				Invoke("TurnOnFollowSound",1f);
				if (Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3f) {
						Invoke("ShowMClearedPanel",1f);
				}
			}
			else
			{
				if (HintForPlayerMissionCompletion) {
					HintForPlayerMissionCompletion.SetActive(false);
				}
			}
		}


		if (Application.loadedLevelName=="Level_TLC_4") {


			if (enemyKillCounter==totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive(true);
				ArrowHead.SetActive(true);
				Invoke("TurnOnFollowSound",1f);
				if (Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3f) {
						Invoke("ShowMClearedPanel",1f);
				}
			}
			else
			{
				if (HintForPlayerMissionCompletion) {
					HintForPlayerMissionCompletion.SetActive(false);
				}
			}
		}



		if (Application.loadedLevelName=="Level_TLC_5") {


			if (enemyKillCounter==totalEnemies) {
				areaCleared = true;
			}
			if (areaCleared) {
				distanceText.SetActive(true);
				ArrowHead.SetActive(true);
				Invoke("TurnOnFollowSound",1f);
				if (Vector3.Distance(FPSPlayerGO.transform.position,finalDestination.transform.position)<3f) {
						Invoke("ShowMClearedPanel",1f);
				}
			}
			else
			{
				if (HintForPlayerMissionCompletion) {
					HintForPlayerMissionCompletion.SetActive(false);
				}
			}
		}



		// Weapon indexes 1 and 8 show no ammo text; any other index shows the selected weapon's
		// bulletsLeft over ammo, such as "12/60".
		if (playerWeapons.currentWeapon!=1 && playerWeapons.currentWeapon!=8) {
			wb = playerWeapons.weaponOrder[playerWeapons.currentWeapon].GetComponent<WeaponBehavior>();

			txt_ammo.text = ""+wb.bulletsLeft+"/"+wb.ammo;
		}
		else
		{
			txt_ammo.text = string.Empty;
		}

	}
	
	/// <summary>
	/// Sit and stand swap their buttons, so one of the two is visible at a time.
	/// </summary>
	public void SitClicked() {
		sitBtnGO.SetActive(false);
		standBtnGO.SetActive(true);
	}
	
	public void StandClicked() {
		standBtnGO.SetActive(false);
		sitBtnGO.SetActive(true);
	}
	
	public void PauseToggle() {

		// Level_TLC_5 may only pause while level5MC_GO is inactive; every other scene can always
		// pause.
		if (Application.loadedLevelName != "Level_TLC_5") {

			print ("Here!");

			// The local flag is mirrored into GameController.isPause so other scripts see the same
			// pause state.
			isPaused = !isPaused;
			GameController.isPause = isPaused;
			pausedPanel.SetActive(isPaused);
			GamePlayBtnPanel.SetActive(!isPaused);
			joystickGO.SetActive(!isPaused);
			// The guide text and arrow are only shown once the area is cleared, so they are only
			// toggled then.
			if (areaCleared) {
				distanceText.SetActive(!isPaused);
				ArrowHead.SetActive(!isPaused);
			}

			if (radarParent) {
				radarParent.SetActive(!isPaused);
			}

			if (isPaused) {
				if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {					
					AdsManager.Instance.ShowSmallNative ();
					AdsManager.Instance.ShowLargeNative ();
					AdsManager.Instance.ShowUnityAdmob ();

				}
				// A timeScale of 0 also holds back pending Invoke calls, since Invoke runs on
				// scaled time.
				Time.timeScale = 0;
			} else {
				Time.timeScale = 1;
				if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {					
					AdsManager.Instance.HideSmallNative();
					AdsManager.Instance.HideLargeNative ();
				}
			}
			clickSound();

		} else if(level5MC_GO.activeInHierarchy==false) {

			isPaused = !isPaused;
			GameController.isPause = isPaused;
			pausedPanel.SetActive(isPaused);
			GamePlayBtnPanel.SetActive(!isPaused);
			joystickGO.SetActive(!isPaused);
			if (areaCleared) {
				distanceText.SetActive(!isPaused);
				ArrowHead.SetActive(!isPaused);
			}

			if (radarParent) {
				radarParent.SetActive(!isPaused);
			}

			if (isPaused) {
				if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
					AdsManager.Instance.ShowSmallNative ();
					AdsManager.Instance.ShowLargeNative ();
					AdsManager.Instance.ShowUnityAdmob ();

				}

				Time.timeScale = 0;
			} else {
				Time.timeScale = 1;
				if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
					AdsManager.Instance.HideSmallNative ();
					AdsManager.Instance.HideLargeNative ();
				}
			}
			clickSound();

		}
	}

	public void RestartClicked() {
		clickSound();
		// timeScale and GameController.isPause are global and keep their values across scene
		// loads, so they are reset before leaving a paused scene.
		Time.timeScale = 1;
		GameController.isPause = false;
		Application.LoadLevel(Application.loadedLevel);
		if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();

		}
	}
	
	public void MainMenuClicked() {
		clickSound();
		Time.timeScale = 1;
		GameController.isPause = false;
		Application.LoadLevel("LevelSelectionMapNew");
		if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();
		}
	}
	
	/// <summary>
	/// Level_TLC_1 leads to 2, 3 to 4 and 4 to 5; in Level_TLC_2 and Level_TLC_5 no load starts and
	/// only the ad hiding runs.
	/// </summary>
	public void NextClicked() {
		if (Application.loadedLevelName=="Level_TLC_1") {
			if (asyncvar == null) {
				clickSound();
				loadingRotator.SetActive(true);
				// Only one branch can match, because loadedLevelName keeps the current scene's
				// name while the async load runs.
				LoadLevel("Level_TLC_2");
			}
		}

		if (Application.loadedLevelName=="Level_TLC_3") {
			if (asyncvar == null) {
				clickSound();
				loadingRotator.SetActive(true);
				LoadLevel("Level_TLC_4");
			}
		}
		
		if (Application.loadedLevelName=="Level_TLC_4") {
			if (asyncvar == null) {
				clickSound();
				loadingRotator.SetActive(true);
				LoadLevel("Level_TLC_5");
			}
		}

		if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
			AdsManager.Instance.HideSmallNative ();
			AdsManager.Instance.HideLargeNative ();
		}
	}

	/// <summary>
	/// Shows the failed panel and hides the cleared panel, then enables the player's AudioSource
	/// and turns off typing sounds.
	/// </summary>
	void ShowMFpanel() {
		isMFailed = true;
		missionFailedPanel.SetActive(isMFailed);
		missionClearPanel.SetActive(!isMFailed);
		if (areaCleared) {
			distanceText.SetActive(!isMFailed);
			ArrowHead.SetActive(false);
		}
		typingSoundGO.SetActive(!isMFailed);
		FPSPlayerGO.GetComponent<AudioSource>().enabled = isMFailed;

		// Writing this key stops HelpGameObjectOn from being scheduled in later scenes.
		if (!PlayerPrefs.HasKey("FirstTimeInstall")) {
			PlayerPrefs.SetString("FirstTimeInstall","False");			
		}

		// Update invokes this method repeatedly after death, so the static flag limits the ads to
		// the first call; Start clears the flag in the next scene.
		if (!isGameOverAdsCall) {
			isGameOverAdsCall = true;

			if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
				AdsManager.Instance.ShowSmallNative ();
				AdsManager.Instance.ShowLargeNative ();
				AdsManager.Instance.ShowAdmobUnity ();					
			}
		}
	}
	
	/// <summary>
	/// Shows the mission-cleared panel, hides the play controls, radar and crosshair, disables
	/// InputControl so the player stops responding to input, and lowers the music to 0.7.
	/// </summary>
	void ShowMClearedPanel() {
		isMCleared = true;
		if (HintForPlayerMissionCompletion) {
			HintForPlayerMissionCompletion.SetActive(false);
		}

		if (PlayerPrefs.GetString("SoundOn")=="True") {
			StampSoundGO.SetActive(true);
		}

		joystickGO.SetActive(!isMCleared);
		missionClearPanel.SetActive(isMCleared);
		GamePlayBtnPanel.SetActive(!isMCleared);
		missionFailedPanel.SetActive(!isMCleared);
		if (areaCleared) {
			distanceText.SetActive(!isMCleared);
			ArrowHead.SetActive(!isMCleared);
		}
		FPSPlayerGO.GetComponent<InputControl>().enabled = false;

		if (radarParent) {
			radarParent.SetActive(!isMCleared);
		}

		secondCrossHair.SetActive(!isMCleared);

		gamePlayMusic.GetComponent<AudioSource>().volume = 0.7f;

		FPSPlayer_script.crosshairEnabled = false;

		// GetKeyUp is only true in the frame the key is released, so the main menu loads only if
		// Escape is released in the same frame this invoke fires, and only when no async load is
		// running.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			if (asyncvar == null) {
				Application.LoadLevel("MainMenu 1");
			}
		}

		// Update can invoke this method many times while the player stands at the destination, so
		// the flag keeps the completion ads to the first call.
		if (!isGameCompleteAdsCall) {
			isGameCompleteAdsCall = true;
			Invoke("ShowMissionCompleteADs",0);
		}

		// Records the cleared level as the string "true" under a key numbered after the scene.
		if (Application.loadedLevelName=="Level_TLC_1") {
			PlayerPrefs.SetString("level1Clear","true");
		}
		if (Application.loadedLevelName=="Level_TLC_2") {
			PlayerPrefs.SetString("level2Clear","true");
		}
		if (Application.loadedLevelName=="Level_TLC_3") {
			PlayerPrefs.SetString("level3Clear","true");
		}
		if (Application.loadedLevelName=="Level_TLC_4") {
			PlayerPrefs.SetString("level4Clear","true");
		}

		if (Application.loadedLevelName=="Level_TLC_5") {
			PlayerPrefs.SetString("level5Clear","true");
		}
	}

	public void RadarClicked() {
		isRadarFullScreen = !isRadarFullScreen;
	}

	/// <summary>
	/// Plays only when SoundOn is "True"; the volume scale of 2 doubles the clip's loudness on this
	/// object's AudioSource.
	/// </summary>
	public void clickSound()
	{
		if (PlayerPrefs.GetString("SoundOn")=="True") {
			GetComponent<AudioSource>().PlayOneShot(btnClickSound,2f);
		}
	}

	void HelpGameObjectOn()
	{
		if (helpGameObject) {
			helpGameObject.SetActive(true);
		}
	}

	void ShowMissionCompleteADs()
	{			
		if (PlayerPrefs.GetString("AdsFree") == "False" && Application.platform == RuntimePlatform.Android) {				
			AdsManager.Instance.ShowSmallNative ();
			AdsManager.Instance.ShowLargeNative ();
			AdsManager.Instance.ShowAdmobUnity ();
		}
	}

	public void Level1Load()
	{
		clickSound();
		Application.LoadLevel("Level_TLC_1");
	}
	public void Level2Load()
	{
		clickSound();
		Application.LoadLevel("Level_TLC_2");
	}
	public void Level3Load()
	{
		clickSound();
		Application.LoadLevel("Level_TLC_3");
	}
	public void Level4Load()
	{
		clickSound();
		Application.LoadLevel("Level_TLC_4");
	}

	public void Level5Load()
	{
		clickSound();
		Application.LoadLevel("Level_TLC_5");
	}
	/// <summary>
	/// Update invokes this method every frame once the area is cleared; it only enables
	/// FollowSoundGO, so the repeat calls change nothing after the first.
	/// </summary>
	void TurnOnFollowSound() {
		if (PlayerPrefs.GetString("SoundOn")=="True") {
			FollowSoundGO.SetActive(true);
		}
	}

	/// <summary>
	/// Keeps the AsyncOperation in asyncvar, which is the state NextClicked and ShowMClearedPanel
	/// check before starting another load.
	/// </summary>
	public void LoadLevel(string name) {		
		asyncvar = Application.LoadLevelAsync(name);
		Load ();
	}

	IEnumerator Load(){      
		yield return asyncvar;
	}

	/// <summary>
	/// Restores the 1000 hit points that the health bar treats as full.
	/// </summary>
	public void RefillPlayerHealth()
	{
		FPSPlayer_script.hitPoints = 1000;
		print ("RefillPlayerHealth");
	}
}
