/*
 * Checks the branches that the game's features rest on, one rule to a test. The theories run the
 * same steps over several scenes or values, and each row names its expected outcome. Like the
 * feature tests, each case starts from a reset engine and statics, with time counted at 60 frames
 * a second.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the game's features rest on.
public class RuleTests : Play
{
	/// <summary>
	/// Pause is refused after death, after clearing, and while any of the named blocking objects is
	/// active, in both the level scenes and the mission scenes. In every case time keeps running.
	/// </summary>
	[Theory]
	[InlineData("Level1_TLC", "dead")]
	[InlineData("Level1_TLC", "cleared")]
	[InlineData("Level1_TLC", "PauseSensitivitySettingGO")]
	[InlineData("Level5_TLC", "level5MC_GO")]
	[InlineData("Level_TLC_5", "level5MC_GO")]
	[InlineData("Level_TLC_1", "dead")]
	public void PauseIsRefusedAfterDeathClearingOrOverItsBlockers (string scene, string state) {
		Scene(scene);
		if (state == "dead") Damage(1000);
		else if (state == "cleared") GameController_TLC2.isMCleared = true;
		else Obj(state).SetActive(true);
		Key(KeyCode.Escape);
		Assert.False(On("pausedPanel"));
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// The 999 damage leaves both health-ended flags false, and a single further point sets both,
	/// so the end comes exactly at zero.
	/// </summary>
	[Fact]
	public void HealthEndsAtZeroAndNotBefore () {
		Scene("Level_TLC_1");
		Damage(999);
		Assert.False(MissionManager.isPlayerHealthEnded || GameController_TLC2.isPlayerHealthEnded);
		Damage(1);
		Assert.True(MissionManager.isPlayerHealthEnded && GameController_TLC2.isPlayerHealthEnded);
	}

	/// <summary>
	/// At 594 frames nothing has gone off, and by 606 the bombs and the player's mine are on. The
	/// colour-changing object's red channel is 0, and the failed panel follows within 366 frames.
	/// </summary>
	[Fact]
	public void Level3TimeOutAwayFromTheGoalBlowsUpAndEndsHealth () {
		Scene("Level3_TLC");
		Seconds(9.9f);
		Assert.False(On("bombs0") || GameController_TLC2.isPlayerHealthEnded);
		Seconds(0.2f);
		Assert.True(On("bombs0") && On("bombs3") && On("PlayerChildMine") && !On("mission3CompleterGO"));
		Assert.Equal(0, Obj("colorChangingGOs2").GetComponent<Renderer>().material.color.r);
		Assert.True(GameController_TLC2.isPlayerHealthEnded);
		Seconds(6.1f);
		Assert.True(On("missionFailedPanel"));
	}

	/// <summary>
	/// Only the row with 199 hit points and a video ready offers the video and freezes time. The
	/// rows with 250 or 1 hit points, or with no video ready, do not.
	/// </summary>
	[Theory]
	[InlineData(100, false, false)]
	[InlineData(250, true, false)]
	[InlineData(1, true, false)]
	[InlineData(199, true, true)]
	public void RewardedVideoOffersOnlyAtLowHealthWithAVideoReady (float hitPoints, bool ready, bool offered) {
		Scene("Level1_TLC");
		Get<FPSPlayer>().hitPoints = hitPoints;
		PrioritizedRewardedVideo_DailyReward.willYouWatchAD = ready;
		Frames(1);
		Assert.Equal(offered, On("RewardedVideoDialogueGO"));
		Assert.Equal(offered ? 0 : 1, Time.timeScale);
	}

	/// <summary>
	/// With FirstTimeInstall already saved as False, the help object stays off after 126 frames in
	/// both kinds of scene.
	/// </summary>
	[Theory]
	[InlineData("Level2_TLC")]
	[InlineData("Level_TLC_1")]
	public void HelpIsShownOnlyOnAFirstStart (string scene) {
		PlayerPrefs.SetString("FirstTimeInstall", "False");
		Scene(scene);
		Seconds(2.1f);
		Assert.False(On("helpGameObject"));
	}

	/// <summary>
	/// The hint needs only the refugees freed. Clearing also needs the prisoner near: z 100 clears,
	/// z 120 does not.
	/// </summary>
	[Theory]
	[InlineData(false, 100, false, false)]
	[InlineData(true, 120, true, false)]
	[InlineData(true, 100, true, true)]
	public void Level1NeedsTheRefugeesFreeAndThePrisonerNear (bool refugeesFree, float prisonerZ, bool hint, bool cleared) {
		Scene("Level1_TLC");
		OpenPrisonerDoor.RefugeesFree = refugeesFree;
		Obj("prisoner").transform.position = new Vector3(0, 0, prisonerZ);
		Obj("Player").transform.position = new Vector3(0, 0, 96);
		Frames(1);
		Assert.Equal(hint, On("HintForPlayerMissionCompletion"));
		Seconds(2.1f);
		Assert.Equal(cleared, On("missionClearPanel"));
	}

	/// <summary>
	/// After death, the level 4 goal neither hides the destination marker nor clears the level.
	/// </summary>
	[Fact]
	public void Level4GoalIsRefusedAfterDeath () {
		Scene("Level4_TLC");
		Damage(1000);
		Obj("Player").transform.position = new Vector3(0, 0, 99);
		Seconds(1.1f);
		Assert.True(On("finalDestination") && !On("missionClearPanel"));
	}

	/// <summary>
	/// Slot 8 in a level and slot 1 in a mission both leave the ammo text empty.
	/// </summary>
	[Theory]
	[InlineData("Level1_TLC", 8)]
	[InlineData("Level_TLC_1", 1)]
	public void AmmoTextIsEmptyForSlotsOneAndEight (string scene, int slot) {
		Scene(scene);
		Get<PlayerWeapons>().currentWeapon = slot;
		Frames(1);
		Assert.Equal("", Text("txt_ammo"));
	}

	/// <summary>
	/// Next from mission 2 or 5 loads no scene and shows no loading rotator.
	/// </summary>
	[Fact]
	public void MissionNextLoadsNothingFromLevels2And5 () {
		foreach (var scene in new[] { "Level_TLC_2", "Level_TLC_5" }) {
			Scene(scene);
			Get<MissionManager>().NextClicked();
			Frames(1);
			Assert.Equal(scene, Application.loadedLevelName);
			Assert.False(On("loadingRotator"));
		}
	}

	/// <summary>
	/// Saved settings are read at start-up: music off hides the music object, and ads-free hides
	/// the banner and skips the interstitial. A second start does not show the loading texture.
	/// </summary>
	[Fact]
	public void MenuFollowsTheSavedSettings () {
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.SetString("AdsFree", "True");
		Scene("MainMenu 1");
		Assert.False(On("BGMusicGO"));
		Assert.False(Ads.banner);
		Get<menu>().PlayClicked();
		Assert.Equal(0, Ads.interstitials);
		Scene("MainMenu 1");
		Assert.True(On("NormalCanvas") && !On("loadingTex"));
	}

	/// <summary>
	/// Off Android no banner shows. After the store button, Escape does not open the exit dialogue.
	/// </summary>
	[Fact]
	public void MenuShowsNoBannerOffAndroidAndNoExitDialogueAfterStore () {
		Application.platform = RuntimePlatform.WindowsEditor;
		Scene("MainMenu 1");
		Assert.False(Ads.banner);
		Get<menu>().StoreBtnClicked();
		Key(KeyCode.Escape);
		Assert.False(On("exitDialogueCanvas"));
	}

	/// <summary>
	/// The fire button answers at y 170 and not at y 550. A held button is released when the finger
	/// that pressed it ends, even when that finger lifts far from the button.
	/// </summary>
	[Fact]
	public void TouchButtonsFlipYAndReleaseWhereTheirFingerLifts () {
		Scene("Level1_TLC");
		var ic = Get<InputControl>();
		Touch(1150, 550);
		Assert.False(ic.fireHold);
		Touch(1150, 170);
		Touch(700, 300, TouchPhase.Began, 1);
		Assert.True(ic.fireHold);
		Touch(700, 300, TouchPhase.Ended, 0);
		Assert.False(ic.fireHold);
		Touch(1050, 620, TouchPhase.Began, 2);
		Touch(700, 300, TouchPhase.Ended, 2);
		Assert.False(ic.sprintHold);
	}

	/// <summary>
	/// Only the first finger in the look area looks. Once finger 0 ends, finger 1's later move from
	/// 700 to 704 gives lookX 4.
	/// </summary>
	[Fact]
	public void OnlyTheFirstFingerInTheLookAreaLooks () {
		Scene("Level1_TLC");
		var ic = Get<InputControl>();
		Touch(900, 300, TouchPhase.Began, 0);
		Touch(700, 300, TouchPhase.Began, 1);
		Touch(750, 320, TouchPhase.Moved, 1);
		Assert.Equal(0, ic.lookX);
		Touch(900, 300, TouchPhase.Ended, 0);
		Touch(700, 300, TouchPhase.Began, 1);
		Touch(704, 300, TouchPhase.Moved, 1);
		Assert.Equal(4, ic.lookX);
	}

	/// <summary>
	/// Gamepad holds last only as long as the button is down. Clearing the buttons drops zoomHold
	/// on the next frame.
	/// </summary>
	[Fact]
	public void GamepadPressesLastOnlyWhileHeld () {
		Scene("Level1_TLC");
		var ic = Get<InputControl>();
		InputControl.PlayWithGamepad = true;
		Engine.buttons.Add("joystick button 6");
		Frames(1);
		Assert.True(ic.zoomHold);
		Engine.buttons.Clear();
		Frames(1);
		Assert.False(ic.zoomHold);
	}

	/// <summary>
	/// While the game is paused, the help draws none of its hand or button textures.
	/// </summary>
	[Fact]
	public void TutorialDrawsNoHandsWhileTheGameIsPaused () {
		Scene("Level1_TLC");
		Host.Spawn("Help", typeof(GamePlayHelp));
		Seconds(2.1f);
		Key(KeyCode.Escape);
		Assert.True(On("pausedPanel"));
		Assert.False(Drawn("fireBtnTexture") || Drawn("helpHandLeftRight") || Drawn("helpHandLeftLeft"));
	}

	/// <summary>
	/// A touch outside the current step's area neither moves the help on nor lets a later step's
	/// touch end it, so time stays frozen and no FirstTimeInstall value is saved.
	/// </summary>
	[Fact]
	public void TutorialStepsWaitForTheirOwnArea () {
		Scene("Level1_TLC");
		Host.Spawn("Help", typeof(GamePlayHelp));
		Seconds(2.1f);
		Touch(10, 300);
		Touch(1100, 100);
		Assert.Equal(0, Time.timeScale);
		Assert.False(PlayerPrefs.HasKey("FirstTimeInstall"));
	}
}
