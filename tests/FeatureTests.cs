/*
 * Drives each game feature end to end through the helpers in Play. Every test loads a scene, then
 * acts on the scripts: it calls their public methods, sets their static flags, moves objects or
 * queues keys and touches. It then advances the engine a counted number of frames and checks which
 * objects are active, the saved preferences, the ad flags, the draws and the log. Time is counted
 * at 60 frames a second, so Seconds(2) runs 120 steps. A check that something has not happened yet
 * sits just before its expected frame. Each test starts from the engine and statics that the Play
 * constructor resets.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each thing the game does, through the host's scenes and the stand-in's frames.
public class FeatureTests : Play
{
	/// <summary>
	/// Running the first frame here means the menu's start-up work is already done when the caller
	/// gets the first menu component found.
	/// </summary>
	static menu Menu () { Scene("MainMenu 1"); return Get<menu>(); }

	// A level as the menu leaves it: ads not removed.
	static void Level (string scene) { PlayerPrefs.SetString("AdsFree", "False"); Scene(scene); }

	/// <summary>
	/// The defaults are written on the very first frame. The title name only turns on after the
	/// following 120 frames.
	/// </summary>
	[Fact]
	public void FirstStartSavesDefaultsAndShowsTheMenu () {
		Menu();
		Assert.Equal("False", Pref("AdsFree"));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("True", Pref("SoundOn"));
		Assert.Equal("True", Pref("MusicOn"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("PlayerSensitivity"));
		// Right after start-up the title is hidden and no loading texture shows.
		Assert.True(On("BGMusicGO") && On("NormalCanvas") && !On("loadingTex") && !On("titleName"));
		// Of the three ad flags, only the banner is up on the menu.
		Assert.True(Ads.banner && !Ads.smallNative && !Ads.largeNative);
		Seconds(2);
		Assert.True(On("titleName"));
	}

	/// <summary>
	/// Each toggle flips its saved string between True and False and swaps which icon object is
	/// active.
	/// </summary>
	[Fact]
	public void ToggleSoundAndMusicSaveAndSwapIcons () {
		var m = Menu();
		var click = Obj("Menu").GetComponent<AudioSource>();
		m.ToggleMusic();
		Assert.Equal("False", Pref("MusicOn"));
		Assert.True(!On("BGMusicGO") && On("MusicOffGO") && !On("MusicOnGO"));
		m.ToggleSound();
		Assert.Equal("False", Pref("SoundOn"));
		Assert.True(On("SoundOffGO") && !On("SoundOnGO"));
		m.ToggleSound();
		Assert.Equal("True", Pref("SoundOn"));
		// Three toggles in all leave the menu's click source with 2 plays.
		Assert.Equal(2, click.played);
	}

	/// <summary>
	/// Three settings clicks give open, closed, open. On the reopen, the icons match the saved
	/// music-off state. With settings open, the store button only closes them: no fade starts, and
	/// the menu scene is still loaded 120 frames later.
	/// </summary>
	[Fact]
	public void SettingsOpenWithMatchingIconsAndStoreOnlyClosesThem () {
		var m = Menu();
		m.ToggleMusic();
		m.settingsClicked();
		m.settingsClicked();
		Assert.False(On("swipeGO") || On("MusicOffGO") || On("moreAppsGO"));
		m.settingsClicked();
		Assert.True(On("swipeGO") && On("MusicOffGO") && !On("MusicOnGO") && On("SoundOnGO") && On("shareGO") && On("InfoGO"));
		m.StoreBtnClicked();
		Seconds(2);
		Assert.False(On("swipeGO") || On("FadeInGO"));
		Assert.Equal("MainMenu 1", Application.loadedLevelName);
	}

	/// <summary>
	/// Escape while the info canvas is open closes it like the back button does, and it does not
	/// also open the exit dialogue.
	/// </summary>
	[Fact]
	public void InfoOpensAndBackOrEscapeClosesIt () {
		var m = Menu();
		m.InfoClicked();
		Assert.True(On("informationCanvas") && !On("NormalCanvas"));
		m.InfoBackPressed();
		Assert.True(!On("informationCanvas") && On("NormalCanvas"));
		m.InfoClicked();
		Key(KeyCode.Escape);
		Assert.True(!On("informationCanvas") && On("NormalCanvas") && !On("exitDialogueCanvas"));
	}

	/// <summary>
	/// On the menu, Escape opens the exit dialogue, hides the banner and shows both native ads. A
	/// second Escape undoes all three.
	/// </summary>
	[Fact]
	public void EscapeOpensAndClosesTheExitDialogue () {
		var m = Menu();
		Key(KeyCode.Escape);
		Assert.True(On("exitDialogueCanvas") && !On("NormalCanvas"));
		Assert.True(!Ads.banner && Ads.smallNative && Ads.largeNative);
		Key(KeyCode.Escape);
		Assert.True(!On("exitDialogueCanvas") && On("NormalCanvas") && Ads.banner);
		Key(KeyCode.Escape);
		// NoQuit closes the dialogue opened by the third Escape, so YesQuit is called with it
		// closed and still sets the quit flag.
		m.NoQuit();
		Assert.True(!On("exitDialogueCanvas") && On("NormalCanvas"));
		m.YesQuit();
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// PlayClicked sets the image count to 1 at once, but the level loads only on the next frame.
	/// </summary>
	[Fact]
	public void PlayShowsOneInterstitialARunAndLoadsLevel1 () {
		Menu().PlayClicked();
		Assert.Equal(1, SelectionLevel.imageCount);
		Frames(1);
		Assert.Equal("Level1_TLC", Application.loadedLevelName);
		// Statics carry over within a test, so a second menu visit and Play click leaves the
		// interstitial count at 1.
		Menu().PlayClicked();
		Assert.Equal(1, Ads.interstitials);
	}

	/// <summary>
	/// The fade shows at once. The map loads on frame 60, exactly one second later, and not on
	/// frame 59.
	/// </summary>
	[Fact]
	public void StoreFadesAndOpensTheMapASecondLater () {
		Menu().StoreBtnClicked();
		Assert.True(On("FadeInGO"));
		Frames(59);
		Assert.Equal("MainMenu 1", Application.loadedLevelName);
		Frames(1);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
	}

	/// <summary>
	/// Both buttons go through the logged URL calls. The check is only on the call names and on
	/// store links being passed.
	/// </summary>
	[Fact]
	public void ShareAndMoreAppsOpenTheStore () {
		var m = Menu();
		m.ShareClicked();
		Assert.Contains("ShareURL ", log.ToString());
		Assert.Contains(" https://play.google.com/store/apps/details?id=", log.ToString());
		m.MoreAppsClicked();
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", log.ToString());
	}

	/// <summary>
	/// Clear flags are numbered from 1 and the image objects from 0: level1Clear turns on
	/// unlockedImageGO0 and level4Clear turns on unlockedImageGO3. Levels without a flag stay
	/// locked.
	/// </summary>
	[Fact]
	public void ClearedLevelsShowTheirUnlockedImages () {
		PlayerPrefs.SetString("level1Clear", "true");
		PlayerPrefs.SetString("level4Clear", "true");
		Host.Load("LevelSelectionMapNew");
		Assert.True(On("unlockedImageGO0") && On("unlockedImageGO3") && !On("lockedImageGO3"));
		Assert.False(On("unlockedImageGO1") || On("unlockedImageGO2"));
	}

	/// <summary>
	/// The glow image stays enabled for 45 frames, switches off on frame 46 and comes back 45
	/// frames later, which is 0.75 s a phase at 60 frames a second.
	/// </summary>
	[Fact]
	public void LevelGlowBlinksEveryThreeQuarterSeconds () {
		Host.Load("LevelSelectionMapNew");
		var image = GameObject.Find("LevelGlow").GetComponent<Image>();
		Frames(45);
		Assert.True(image.enabled);
		Frames(1);
		Assert.False(image.enabled);
		Frames(45);
		Assert.True(image.enabled);
	}

	/// <summary>
	/// With 250 hit points the bar is expected to fill to 0.25. Slot 2's ammo text reads
	/// bulletsLeft/ammo, so 7 and 30 give "7/30".
	/// </summary>
	[Fact]
	public void HudShowsHealthAndAmmo () {
		Scene("Level1_TLC");
		Get<FPSPlayer>().hitPoints = 250;
		var weapons = Get<PlayerWeapons>();
		weapons.currentWeapon = 2;
		var weapon = weapons.weaponOrder[2].GetComponent<WeaponBehavior>();
		weapon.bulletsLeft = 7;
		weapon.ammo = 30;
		Frames(1);
		Assert.Equal(0.25f, Obj("healthBarFG").GetComponent<Image>().fillAmount);
		Assert.Equal("7/30", Text("txt_ammo"));
	}

	/// <summary>
	/// Level() saves AdsFree as False, so pausing shows both native ads. Pausing also freezes time
	/// and hides the play buttons and joystick. PauseToggle undoes every part of it.
	/// </summary>
	[Fact]
	public void EscapePausesAndPauseToggleResumes () {
		Level("Level1_TLC");
		Key(KeyCode.Escape);
		Assert.True(On("pausedPanel") && !On("GamePlayBtnPanel") && !On("joystickGO") && GameController.isPause);
		Assert.True(Time.timeScale == 0 && Ads.smallNative && Ads.largeNative);
		Get<GameController_TLC2>().PauseToggle();
		Assert.True(!On("pausedPanel") && On("GamePlayBtnPanel") && !GameController.isPause && Time.timeScale == 1);
	}

	/// <summary>
	/// Damage(1000) reaches the player through the ApplyDamage message. The controls hide after one
	/// frame. Seconds(5.9f) is 354 frames with no failed panel, and 12 more frames bring it, so the
	/// panel lands close to six seconds.
	/// </summary>
	[Fact]
	public void DeathShowsTheFailedPanelSixSecondsLater () {
		Level("Level1_TLC");
		Damage(1000);
		Frames(1);
		Assert.True(!Get<FPSPlayer>().crosshairEnabled && !On("GamePlayBtnPanel") && !On("joystickGO"));
		Seconds(5.9f);
		Assert.False(On("missionFailedPanel"));
		Seconds(0.2f);
		Assert.True(On("missionFailedPanel"));
		// Dying also saves FirstTimeInstall as False and shows one interstitial.
		Assert.Equal("False", Pref("FirstTimeInstall"));
		Assert.Equal(1, Ads.interstitials);
	}

	/// <summary>
	/// With the refugees freed and the player at z 96, the hint shows on the first frame and the
	/// clear panel within 120 frames.
	/// </summary>
	[Fact]
	public void Level1ClearsWithTheRefugeesAtTheGoal () {
		Level("Level1_TLC");
		OpenPrisonerDoor.RefugeesFree = true;
		Obj("Player").transform.position = new Vector3(0, 0, 96);
		Frames(1);
		Assert.True(On("HintForPlayerMissionCompletion"));
		Seconds(2);
		Assert.True(On("missionClearPanel") && !On("GamePlayBtnPanel"));
		Assert.Equal("true", Pref("level1Clear"));
		// The interstitial comes 60 frames after the clear panel, not with it.
		Frames(60);
		Assert.Equal(1, Ads.interstitials);
	}

	/// <summary>
	/// The key flag alone turns on the after-key objects; indices 0 and 3 are checked. The
	/// briefcase flag plus the goal at z 96 then clear the level within 126 frames.
	/// </summary>
	[Fact]
	public void Level2KeyAndBriefcase () {
		Scene("Level2_TLC");
		GameController_TLC2.isKeyCollectedL2 = true;
		Frames(1);
		Assert.True(On("level2AfterKeyColActivations0") && On("level2AfterKeyColActivations3"));
		GameController_TLC2.isBriefcaseCollectedL2 = true;
		Obj("Player").transform.position = new Vector3(0, 0, 96);
		Seconds(2.1f);
		Assert.True(On("missionClearPanel"));
		Assert.Equal("true", Pref("level2Clear"));
	}

	/// <summary>
	/// The bomb timer starts at 00:10 and drops one second every 60 frames.
	/// </summary>
	[Fact]
	public void Level3BombTimerCountsDownAndTheGoalStopsIt () {
		Scene("Level3_TLC");
		Assert.Equal("00:10", Text("BombTimer"));
		Seconds(1);
		Assert.Equal("00:09", Text("BombTimer"));
		// Reaching z 98 hides the timer and the buttons and shows the completer object. The level
		// only clears once isMCleared is set.
		Obj("Player").transform.position = new Vector3(0, 0, 98);
		Frames(1);
		Assert.True(!On("GamePlayBtnPanel") && !On("BombTimer") && On("mission3CompleterGO"));
		GameController_TLC2.isMCleared = true;
		Frames(1);
		Assert.True(On("missionClearPanel"));
		Assert.Equal("true", Pref("level3Clear"));
	}

	/// <summary>
	/// At z 99 the destination marker hides at once. Level 4 clears within 60 frames. Level 5
	/// instead shows its completer object.
	/// </summary>
	[Fact]
	public void Levels4And5CompleteAtTheGoal () {
		Scene("Level4_TLC");
		Obj("Player").transform.position = new Vector3(0, 0, 99);
		Frames(1);
		Assert.False(On("finalDestination"));
		Seconds(1);
		Assert.True(On("missionClearPanel"));
		Assert.Equal("true", Pref("level4Clear"));
		Scene("Level5_TLC");
		Obj("Player").transform.position = new Vector3(0, 0, 99);
		Frames(1);
		Assert.True(!On("finalDestination") && On("mission5CompleterGO"));
	}

	/// <summary>
	/// Restart from the paused state reloads the same scene with a new controller instance, time
	/// running and pause cleared.
	/// </summary>
	[Fact]
	public void RestartMainMenuAndTheNextLevelChain () {
		Scene("Level2_TLC");
		var first = Get<GameController_TLC2>();
		Key(KeyCode.Escape);
		first.RestartClicked();
		Frames(1);
		Assert.Equal("Level2_TLC", Application.loadedLevelName);
		Assert.NotSame(first, Get<GameController_TLC2>());
		Assert.True(Time.timeScale == 1 && !GameController.isPause);
		Scene("Level1_TLC");
		// NextClicked walks Level1 through Level5 and then goes on to the first mission scene,
		// Level_TLC_1. Each load lands on the next frame.
		foreach (var next in new[] { "Level2_TLC", "Level3_TLC", "Level4_TLC", "Level5_TLC", "Level_TLC_1" }) {
			Get<GameController_TLC2>().NextClicked();
			Frames(1);
			Assert.Equal(next, Application.loadedLevelName);
		}
		// Main menu from a paused level goes to the level map, not the menu scene, and it too
		// resets time and pause.
		Scene("Level3_TLC");
		Key(KeyCode.Escape);
		Get<GameController_TLC2>().MainMenuClicked();
		Frames(1);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Assert.True(Time.timeScale == 1 && !GameController.isPause);
	}

	/// <summary>
	/// Sit and stand swap which of the two buttons shows. The pause sensitivity panel replaces the
	/// paused panel.
	/// </summary>
	[Fact]
	public void SmallButtonsRewardedVideoAndTimedObjects () {
		Scene("Level3_TLC");
		var gc = Get<GameController_TLC2>();
		gc.SitClicked();
		Assert.True(!On("sitBtnGO") && On("standBtnGO"));
		gc.StandClicked();
		Assert.True(On("sitBtnGO") && !On("standBtnGO"));
		gc.SensitivitySetting();
		Assert.True(On("sensitivityGO"));
		gc.PauseSensitivitySetting();
		Assert.True(On("PauseSensitivitySettingGO") && !On("pausedPanel"));
		Seconds(2);
		// After 120 frames the help object and the first timed object are on.
		Assert.True(On("helpGameObject") && On("ActiveAfter2Secs0"));
		// At 100 hit points with a video ready, the offer appears and freezes time.
		// RefillPlayerHealth then sets hit points to 1000.
		Get<FPSPlayer>().hitPoints = 100;
		PrioritizedRewardedVideo_DailyReward.willYouWatchAD = true;
		Frames(1);
		Assert.True(On("RewardedVideoDialogueGO") && Time.timeScale == 0);
		gc.RefillPlayerHealth();
		Assert.Equal(1000, Get<FPSPlayer>().hitPoints);
	}

	/// <summary>
	/// The enemy total is set after the load but before the first frame, so the mission's first
	/// frame already sees it. Scene() would run that frame before the value could be set.
	/// </summary>
	static MissionManager Mission (string scene, int totalEnemies) {
		Host.Load(scene);
		Get<MissionManager>().totalEnemies = totalEnemies;
		Engine.Step();
		return Get<MissionManager>();
	}

	/// <summary>
	/// The area only counts as cleared when the kill counter reaches totalEnemies: 2 of 3 shows
	/// nothing, 3 shows the distance text and arrow. The follow sound starts 60 frames after that.
	/// Standing at z 98 clears the mission within 66 frames.
	/// </summary>
	[Fact]
	public void AreaClearedThenTheExitClearsTheMission () {
		PlayerPrefs.SetString("SoundOn", "True");
		Mission("Level_TLC_2", 3);
		MissionManager.enemyKillCounter = 2;
		Frames(1);
		Assert.False(On("distanceText") || On("ArrowHead"));
		MissionManager.enemyKillCounter = 3;
		Frames(1);
		Assert.True(On("distanceText") && On("ArrowHead") && !On("FollowSoundGO"));
		Seconds(1);
		Assert.True(On("FollowSoundGO"));
		Obj("Player").transform.position = new Vector3(0, 0, 98);
		Seconds(1.1f);
		Assert.True(On("missionClearPanel") && On("StampSoundGO"));
		Assert.Equal("true", Pref("level2Clear"));
	}

	/// <summary>
	/// In missions, Escape both opens and closes the pause. Death shows the failed panel by 366
	/// frames, and restart reloads the same mission.
	/// </summary>
	[Fact]
	public void MissionPauseDeathRestartAndEscapeFromTheClearedPanel () {
		Mission("Level_TLC_1", 1);
		Key(KeyCode.Escape);
		Assert.True(On("pausedPanel") && Time.timeScale == 0 && GameController.isPause);
		Key(KeyCode.Escape);
		Assert.True(!On("pausedPanel") && Time.timeScale == 1);
		Damage(1000);
		Seconds(6.1f);
		Assert.True(On("missionFailedPanel") && !On("GamePlayBtnPanel"));
		Get<MissionManager>().RestartClicked();
		Frames(1);
		Assert.Equal("Level_TLC_1", Application.loadedLevelName);
		// Restart and main menu, each pressed while paused, leave time running and pause cleared.
		Mission("Level_TLC_2", 1);
		Key(KeyCode.Escape);
		Get<MissionManager>().RestartClicked();
		Frames(1);
		Assert.True(Time.timeScale == 1 && !GameController.isPause);
		Key(KeyCode.Escape);
		Get<MissionManager>().MainMenuClicked();
		Frames(1);
		Assert.Equal("LevelSelectionMapNew", Application.loadedLevelName);
		Assert.True(Time.timeScale == 1 && !GameController.isPause);
		// With zero enemies the exit clears the mission as soon as the player reaches z 98. Escape
		// from the clear panel loads the main menu scene.
		Mission("Level_TLC_1", 0);
		Obj("Player").transform.position = new Vector3(0, 0, 98);
		Seconds(1.1f);
		Assert.True(On("missionClearPanel"));
		Key(KeyCode.Escape);
		Frames(1);
		Assert.Equal("MainMenu 1", Application.loadedLevelName);
	}

	/// <summary>
	/// Two NextClicked calls in a row play the click sound once and start one load. In the new
	/// mission the weapons object stays off until about two seconds have passed.
	/// </summary>
	[Fact]
	public void NextLevelLoadsOnceAndLevelButtonsLoadTheirScenes () {
		PlayerPrefs.SetString("SoundOn", "True");
		var mm = Mission("Level_TLC_1", 1);
		mm.NextClicked();
		mm.NextClicked();
		Assert.True(On("loadingRotator"));
		Assert.Equal(1, Obj("MissionManager").GetComponent<AudioSource>().played);
		Frames(1);
		Assert.Equal("Level_TLC_2", Application.loadedLevelName);
		Assert.False(On("PlayerWeapons"));
		Seconds(2.1f);
		Assert.True(On("PlayerWeapons"));
		// From missions 3 and 4, Next loads the following numbered mission.
		foreach (var level in new[] { 3, 4 }) {
			Mission("Level_TLC_" + level, 1).NextClicked();
			Frames(1);
			Assert.Equal("Level_TLC_" + (level + 1), Application.loadedLevelName);
		}
		// Each of the five level buttons loads Level_TLC_n for its own number n, with n going from
		// 1 to 5.
		var loads = new System.Action<MissionManager>[] { m => m.Level1Load(), m => m.Level2Load(), m => m.Level3Load(), m => m.Level4Load(), m => m.Level5Load() };
		for (int i = 0; i < 5; i++) {
			loads[i](Get<MissionManager>());
			Frames(1);
			Assert.Equal("Level_TLC_" + (i + 1), Application.loadedLevelName);
		}
	}

	/// <summary>
	/// Controls are read from the level's InputControl after its first frame.
	/// </summary>
	static InputControl Controls () { Scene("Level1_TLC"); return Get<InputControl>(); }

	/// <summary>
	/// Each Touch is one finger-0 frame at the given pixel position. The pick texture is drawn only
	/// once isPickable is set, and touching it sets useHold.
	/// </summary>
	[Fact]
	public void TouchButtonsSetTheirFlagsAndAreDrawn () {
		var ic = Controls();
		Assert.True(Drawn("fireTex") && Drawn("zoomTex") && Drawn("switchTex") && Drawn("runTex") && Drawn("standCTex") && !Drawn("pickTex"));
		Touch(1150, 170);
		Assert.True(ic.fireHold);
		Touch(150, 620);
		// Moving finger 0 onto the switch button drops the fire hold it had set one frame earlier.
		Assert.True(ic.selectNextPress && !ic.fireHold);
		Touch(1050, 620);
		Assert.True(ic.sprintHold && ic.crouchHold);
		Touch(1150, 270);
		Assert.True(ic.zoomHold);
		InputControl.isPickable = true;
		Touch(600, 220);
		Assert.True(ic.useHold && Drawn("pickTex"));
	}

	/// <summary>
	/// The look values are the finger's move between frames: from (900,300) to (910,295) gives 10
	/// and -5.
	/// </summary>
	[Fact]
	public void AFingerMovingInTheLookAreaLooks () {
		var ic = Controls();
		InputControl.PlayWithTouchControls = true;
		Touch(900, 300, TouchPhase.Began);
		Touch(910, 295, TouchPhase.Moved);
		Assert.Equal(10, ic.lookX);
		Assert.Equal(-5, ic.lookY);
	}

	/// <summary>
	/// With sensitivity 2 and the third axis at 0.5, lookX is expected to be 10. A Vertical axis of
	/// 1 comes out as moveY -1.
	/// </summary>
	[Fact]
	public void GamepadAxesAndButtonsDriveTheControls () {
		var ic = Controls();
		InputControl.PlayWithGamepad = true;
		PlayerPrefs.SetFloat("PlayerSensitivity", 2);
		Engine.axes["3rd axis"] = 0.5f;
		Engine.axes["Horizontal"] = 1;
		Engine.axes["Vertical"] = 1;
		Engine.buttons.Add("joystick button 5");
		Engine.buttons.Add("joystick button 0");
		Engine.held.Add(KeyCode.Q);
		Engine.held.Add(KeyCode.R);
		Engine.down.Add(KeyCode.Alpha1);
		Frames(1);
		Assert.Equal(10, ic.lookX);
		Assert.True(ic.moveX == 1 && ic.moveY == -1);
		Assert.True(ic.fireHold && ic.zoomHold && ic.crouchHold && ic.selectNextPress && ic.sprintHold);
		// The SM_GO component is on and GC_GO is off, until gyro play is turned on, which swaps
		// the two.
		Assert.True(ic.SM_GO.enabled && !ic.GC_GO.enabled);
		InputControl.PlayWithGyrocontrols = true;
		Frames(1);
		Assert.True(!ic.SM_GO.enabled && ic.GC_GO.enabled);
	}

	/// <summary>
	/// With lockControls set, move and look are zero even while the axes are pushed.
	/// </summary>
	[Fact]
	public void LockControlsZeroesMoveAndLook () {
		var ic = Controls();
		InputControl.PlayWithGamepad = true;
		Engine.axes["Horizontal"] = 1;
		Engine.axes["3rd axis"] = 1;
		PlayerPrefs.SetFloat("PlayerSensitivity", 1);
		InputControl.lockControls = true;
		Frames(1);
		Assert.True(ic.moveX == 0 && ic.moveY == 0 && ic.lookX == 0 && ic.lookY == 0);
	}

	/// <summary>
	/// Touch mode shows every on-screen button and the joystick, and turns SM_GO back on after it
	/// was disabled.
	/// </summary>
	[Fact]
	public void TouchModeShowsTheButtonsAndTheJoystick () {
		var ic = Controls();
		ic.SM_GO.enabled = false;
		InputControl.PlayWithTouchControls = true;
		Frames(1);
		Assert.True(On("ShootButton") && On("ZoomButton") && On("ReloadButton") && On("SprintButton") && On("Posture") && On("joyStick"));
		Assert.True(ic.SM_GO.enabled && !ic.GC_GO.enabled);
	}

	/// <summary>
	/// The help steps start after 126 frames. Each one freezes time until its own area is touched,
	/// and the next step appears within 66 frames.
	/// </summary>
	[Fact]
	public void TutorialStepsFreezeTimeUntilTheirAreaIsTouched () {
		Scene("Level1_TLC");
		Host.Spawn("Help", typeof(GamePlayHelp));
		Seconds(2.1f);
		Assert.True(Time.timeScale == 0 && On("helpBG") && Drawn("fireBtnTexture"));
		Assert.True(Drawn("helpHandLeftRight") || Drawn("helpHandLeftLeft"));
		Touch(1200, 330);
		Assert.True(Time.timeScale == 1 && !On("helpBG"));
		Seconds(1.1f);
		Assert.True(Time.timeScale == 0 && Drawn("helpHandZoom"));
		Touch(10, 300);
		Seconds(1.1f);
		Assert.True(Time.timeScale == 0 && Drawn("helpHandAim"));
		Touch(400, 300);
		Seconds(1.1f);
		Assert.True(Time.timeScale == 0);
		// FirstTimeInstall is saved as False only on the last step's touch at (1100,100), which
		// also restarts time.
		Assert.False(PlayerPrefs.HasKey("FirstTimeInstall"));
		Touch(1100, 100);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("False", Pref("FirstTimeInstall"));
	}

	/// <summary>
	/// Holding the right side shows the arrow and glow and moves the mover toward Rtarget at x
	/// 0.02. It ends exactly on the target, then hides the arrow and glow and stops the movement
	/// sound.
	/// </summary>
	[Fact]
	public void HoldingAnArrowSlidesToItsTarget () {
		Scene("Level1_TLC");
		PlayerPrefs.SetString("SoundOn", "True");
		var mover = Host.Spawn("Mover", typeof(movment));
		Obj("Rtarget").transform.position = new Vector3(0.02f, 0, 0);
		Touch(1200, 330, TouchPhase.Stationary);
		Assert.True(On("RightArrow") && On("RightGlow"));
		Touch(1200, 330, TouchPhase.Stationary);
		Assert.True(mover.transform.position.x > 0 && Obj("PlayerMovementSound").GetComponent<AudioSource>().enabled);
		for (int i = 0; i < 3; i++) Touch(1200, 330, TouchPhase.Stationary);
		Frames(2);
		Assert.Equal(0.02f, mover.transform.position.x);
		Assert.False(On("RightArrow") || On("RightGlow"));
		Assert.False(Obj("PlayerMovementSound").GetComponent<AudioSource>().enabled);
	}

	/// <summary>
	/// The car moves 1.5 units in 60 frames. It stops between 2.9 and 3.1 on the way to points at z
	/// 6 and stays there.
	/// </summary>
	[Fact]
	public void VehicleDrivesToAPatrolPointAndStops () {
		var car = Host.Spawn("Car", typeof(VehiclesAi), typeof(NavMeshAgent));
		for (int i = 0; i < 4; i++) Obj("AllDestinations" + i).transform.position = new Vector3(0, 0, 6);
		Seconds(1);
		Assert.Equal(1.5f, car.transform.position.z, 2);
		Seconds(2);
		float stop = car.transform.position.z;
		Assert.InRange(stop, 2.9f, 3.1f);
		Seconds(1);
		Assert.Equal(stop, car.transform.position.z);
		// A car marked as a static enemy logs no Update call.
		Host.Spawn("Guard", typeof(VehiclesAi), typeof(NavMeshAgent)).GetComponent<VehiclesAi>().isStaticEnemy = true;
		Frames(1);
		Assert.DoesNotContain("VehiclesAi.Update", log.ToString());
	}

	/// <summary>
	/// The stored tilt is taken away from later readings: 0.4 minus 0.1 gives 0.3 on x, and -0.5
	/// minus -0.5 gives 0 on y.
	/// </summary>
	[Fact]
	public void CalibrationSubtractsTheStoredTilt () {
		Host.Spawn("Calibrator", typeof(AccelerometerCalibrator));
		Frames(1);
		Engine.acceleration = new Vector3(0.1f, -0.5f, 0);
		AccelerometerCalibrator.Calliberate();
		Engine.acceleration = new Vector3(0.4f, -0.5f, 0);
		Frames(1);
		Assert.Equal(0.3f, AccelerometerCalibrator.CalliberatedInput.x, 4);
		Assert.Equal(0, AccelerometerCalibrator.CalliberatedInput.y);
	}

	/// <summary>
	/// Enabling the weapon object turns off its listed object, turns on its own, and passes its
	/// attack distance of 40 to the auto-fire controller.
	/// </summary>
	[Fact]
	public void WeaponGuiSwapsDisplaysAndSetsTheAttackDistance () {
		Scene("Level1_TLC");
		var weapon = Host.Spawn("Sniper", typeof(WeaponGUIactivator));
		weapon.GetComponent<WeaponGUIactivator>().myAttackDist = 40;
		weapon.SetActive(false);
		Obj("turnTheseOff2").SetActive(true);
		weapon.SetActive(true);
		Assert.True(!On("turnTheseOff2") && On("turnThisOn"));
		Assert.Equal(40, Get<AutoFireController>().weaponAttackDist);
	}

	/// <summary>
	/// The game ends once the mover is within 3: at z 2.9 the game-over flag is set.
	/// </summary>
	[Fact]
	public void TheMoverWithinThreeEndsTheGame () {
		Host.Spawn("Goal", typeof(WithoutFireGameOver));
		Frames(1);
		Assert.False(GameController.isGameOver);
		Obj("mover").transform.position = new Vector3(0, 0, 2.9f);
		Frames(1);
		Assert.True(GameController.isGameOver);
	}

	/// <summary>
	/// After the first fire the decreaser turns on within about two seconds, and the starter object
	/// is gone two seconds after that.
	/// </summary>
	[Fact]
	public void FirstFireStartsTheDecreaserThenRemovesTheStarter () {
		Host.Spawn("Starter", typeof(startDecreasingHealth));
		Frames(1);
		Assert.False(On("decreaser"));
		FPSInputController.firstFire = true;
		Frames(1);
		Seconds(2);
		Assert.True(On("decreaser"));
		Seconds(2);
		Assert.Null(GameObject.Find("Starter"));
	}

	/// <summary>
	/// A velocity of (3,4) has length 5 and is scaled to (0.6,0.8). The off message makes the body
	/// kinematic for less than 18 frames.
	/// </summary>
	[Fact]
	public void VelocityIsKeptNormalizedAndOffFreezesBriefly () {
		var body = Host.Spawn("Body", typeof(Rigidbody), typeof(velocityMinimizer));
		var rigidbody = body.GetComponent<Rigidbody>();
		rigidbody.velocity = new Vector3(3, 4, 0);
		Frames(1);
		Assert.Equal(0.6f, rigidbody.velocity.x, 5);
		Assert.Equal(0.8f, rigidbody.velocity.y, 5);
		body.SendMessage("off", null, SendMessageOptions.RequireReceiver);
		Assert.True(rigidbody.isKinematic);
		Seconds(0.3f);
		Assert.False(rigidbody.isKinematic);
	}

	/// <summary>
	/// These checks run after the first frame. The fake enemy is gone, and the placed object's x of
	/// 10.8333 is also logged. The finder logs the propeller's name under deadBody.
	/// </summary>
	[Fact]
	public void SmallScriptsDestroyCountMoveGrowPlaceAndFind () {
		Host.Spawn("Cleaner", typeof(deleteFakeEnemy));
		var score = Host.Spawn("Score", typeof(deleteme)).GetComponent<deleteme>();
		var forward = Host.Spawn("Forward", typeof(hfhhf));
		var grower = Host.Spawn("Grower", typeof(size));
		grower.transform.localScale = new Vector3(1.95f, 1, 1.5f);
		var placed = Host.Spawn("Placed", typeof(testeeee));
		Host.Spawn("Finder", typeof(testing1));
		new GameObject("commanche_propeller").transform.parent = Obj("deadBody").transform;
		Frames(1);
		Assert.DoesNotContain(Engine.objects, o => o.name == "myFake");
		Assert.Equal(10.8333f, placed.transform.position.x, 3);
		Assert.Contains("10.833", log.ToString());
		Assert.Contains("namecommanche_propeller", log.ToString());
		// After 60 frames the score is 10 and drawn as text, and the forward object reaches z 10.
		Frames(59);
		Assert.Equal(10, score.score);
		Assert.True(Drawn("10"));
		Assert.Equal(10, forward.transform.position.z, 3);
		// The grower reaches at least 2 on x, with y at 0 and z at 1.55 from its start of 1.5, and
		// it grows no further over the next 60 frames.
		Assert.True(grower.transform.localScale.x >= 2 && grower.transform.localScale.y == 0);
		Assert.Equal(1.55f, grower.transform.localScale.z, 2);
		float grown = grower.transform.localScale.x;
		Frames(60);
		Assert.Equal(grown, grower.transform.localScale.x);
	}
}
