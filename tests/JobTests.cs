/*
 * Drives the game end to end through Host.Do. Each test starts from a reset engine with the Menu
 * scene loaded, clicks with "call", advances time with "wait" in 0.1-second frames, and checks
 * active objects, Text contents, PlayerPrefs and the scripts' statics. ToPicker, ToLevel and Win
 * chain the usual route from menu to a won level. Because every call adds one frame of its own,
 * waits are chosen to fall just before and just after a scripted delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's jobs, played through the example host's scenes and commands.</summary>
public class JobTests : FreshLaunch
{
	/// <summary>
	/// FreshLaunch's constructor runs first, so each test launches on a reset engine with the Menu
	/// loaded but no frame run yet.
	/// </summary>
	public JobTests () { Host.Launch (); }

	static void Play (params string[] commands) { foreach (var c in commands) Host.Do (c); }

	/// <summary>
	/// Find sees only active objects, so this means shown, not merely existing.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }

	static string Text (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }

	static FPSPlayer Player { get { return GameObject.Find ("FPS Player").GetComponent<FPSPlayer> (); } }

	static int Coins { get { return PlayerPrefs.GetInt ("TotalCoins"); } }

	/// <summary>
	/// Two seconds let the menu splash pass; Play then opens the weapon store, whose button names
	/// City and opens the level picker.
	/// </summary>
	static void ToPicker () { Play ("wait 2", "call MainMenu BtnController Play", "wait 1", "call WeaponStore BtnPlayerSelection City"); }

	static void ToLevel (int level) { ToPicker (); Play ("call LevelSelection BtnLevelController " + level, "wait 2"); }

	/// <summary>
	/// Starts play, deactivates up to twelve enemies (one per spawn point) and waits long enough
	/// for the mission dialog.
	/// </summary>
	static void Win () { Play ("call GuiController BtnController Start", "kill 12", "wait 4"); }

	[Fact]
	public void MenuStartCreditsCoinsOnceAndShowsTheSplash ()
	{
		// A fresh launch shows 1500 coins; the splash is still up after 14 frames (1.4 s) and gone
		// after 16 (1.6 s).
		Play ("wait 0.1");
		Assert.Equal ("1500", Text ("TotalCoins"));
		Assert.True (Shown ("levelloading"));
		Play ("wait 1.3");
		Assert.True (Shown ("levelloading"));
		Play ("wait 0.2");
		Assert.False (Shown ("levelloading"));

		// A balance already saved isn't topped up to 1500 on a later menu load, and the splash
		// stays hidden then.
		PlayerPrefs.SetInt ("TotalCoins", 10);
		EngineHost.LoadScene ("Menu");
		Play ("wait 0.1");
		Assert.Equal (10, Coins);
		Assert.Equal ("10", Text ("TotalCoins"));
		Assert.False (Shown ("levelloading"));
	}

	[Fact]
	public void MenuButtonsOpenTheirScreens ()
	{
		Play ("wait 2", "call MainMenu BtnController Setting");
		Assert.True (Shown ("settingPanel"));
		Play ("call MainMenu BtnController SettingClose", "call MainMenu BtnController Exit");
		Assert.False (Shown ("settingPanel"));
		Assert.True (Shown ("ExitPanel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("FromLevel"));
		Play ("call MainMenu ExitBack", "call MainMenu BtnController Rate", "call MainMenu OpenLink privacy-page");
		Assert.False (Shown ("ExitPanel"));
		Assert.Contains ("Adunion4Unity MoreGame", log.ToString ());
		Assert.Contains ("OpenURL privacy-page", log.ToString ());

		// The click's frame plus 3 more (4 frames) show the loading screen; 7 frames show the
		// weapon store.
		Play ("call MainMenu BtnController Play", "wait 0.3");
		Assert.True (Shown ("levelloading"));
		Play ("wait 0.3");
		Assert.True (Shown ("WeaponStore"));
		Assert.False (Shown ("MainMenu"));
	}

	[Fact]
	public void ExitOkAndEscapeQuit ()
	{
		Play ("call MainMenu ExitOK");
		Assert.True (EngineHost.quit);
		EngineHost.quit = false;
		Play ("key Escape");
		Assert.True (EngineHost.quit);
	}

	[Fact]
	public void AttachmentsShowAfterTheAdWait ()
	{
		// The attachments screen is still hidden 19 frames after the click (its own frame plus 18)
		// and shown after 22.
		Play ("wait 2", "call MainMenu BtnController Attachments", "wait 1.8");
		Assert.False (Shown ("AttachmentSystem"));
		Play ("wait 0.3");
		Assert.True (Shown ("AttachmentSystem"));
		Assert.False (Shown ("MainMenu"));
	}

	[Fact]
	public void VideoCoinsNeedAReadyVideo ()
	{
		// A fresh launch leaves Advertisement uninitialized, so the first request shows the
		// not-available alert and pays nothing. After the trip to the picker, the next request
		// pays its argument: 1500 + 100 = 1600.
		Play ("wait 2", "call MainMenu WatchVideo 100");
		Assert.True (Shown ("gos_VideoNotAvaiable"));
		Assert.Equal (1500, Coins);

		ToPicker ();
		Play ("call LevelSelection btnBack", "call MainMenu WatchVideo 100");
		Assert.Equal (1600, Coins);
		Assert.Equal ("1600", Text ("TotalCoins"));
		Assert.True (Shown ("gos_Cong"));
	}

	[Fact]
	public void PlayerSelectionNamesTheSceneAndOpensThePicker ()
	{
		ToPicker ();
		Assert.Equal ("City", PlayerSelection_Script.loadedLevelName);
		Assert.True (Shown ("LevelSelection"));
		Assert.False (Shown ("WeaponStore"));
	}

	[Fact]
	public void LevelPickerUnlocksFromFlagsAndLoadsThePick ()
	{
		PlayerPrefs.SetInt ("City_level_3", 1);
		ToPicker ();
		var buttons = GameObject.Find ("LevelSelection").GetComponent<LevelSelection_Script> ().de_scene_level;
		// Level 0 is open, and level 3 is open because of the City_level_3 flag set before launch;
		// the rest stay locked.
		Assert.Equal (new [] { true, false, false, true, false }, buttons.Take (5).Select (b => b.interactable));
		Play ("wait 6");
		Assert.Equal ("Find and Kill all terrorist!", Text ("levelObjectiveText"));

		// The pick saves SelectLevel at once; City is not loaded 14 frames after the click but is
		// after 17.
		Play ("call LevelSelection BtnLevelController 3", "wait 1.3");
		Assert.Equal (3, PlayerPrefs.GetInt ("SelectLevel"));
		Assert.False (Shown ("GameController"));
		Play ("wait 0.3");
		Assert.True (Shown ("GameController"));
	}

	[Fact]
	public void LevelBackReloadsTheMenu ()
	{
		ToPicker ();
		Play ("call LevelSelection Back");
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("LevelSelection"));
	}

	[Fact]
	public void LevelSetUpSpawnsAndStartsItsEvents ()
	{
		PlayerPrefs.SetInt ("music", 1);
		ToLevel (0);
		var enemies = GameObject.FindGameObjectsWithTag ("Flesh");
		// Level 0 spawns six enemies, each at its own spawn point.
		Assert.Equal (6, enemies.Length);
		Assert.Equal (6, enemies.Select (e => e.transform.position.x).Distinct ().Count ());
		Assert.True (GameObject.Find ("Music").GetComponent<AudioSource> ().isPlaying);
		Assert.False (Shown ("censor"));
		Play ("wait 1");
		Assert.True (GameObject.Find ("EnemySpawner").GetComponent<AudioSource> ().isPlaying);
		Assert.True (GameObject.Find ("Terrorist").GetComponent<Animator> ().GetBool ("IDleRun"));
		Assert.True (Shown ("censor"));
		Assert.True (GameObject.Find ("policeLevel01").GetComponent<Animation> ().IsPlaying ("Walk with carbine aimed"));
	}

	[Theory]
	[InlineData (6, "fire07")]
	[InlineData (7, "fire08")]
	public void LaterLevelsPutTheirFireOut (int level, string fire)
	{
		ToLevel (level);
		// Level n spawns 6 + n enemies, capped by the twelve spawn points: level 6 gives 12, and
		// level 7 gives 13, cut to 12.
		Assert.Equal (System.Math.Min (6 + level, 12), GameObject.FindGameObjectsWithTag ("Flesh").Length);
		Play ("wait 2.4");
		Assert.True (Shown (fire));
		Play ("wait 0.4");
		Assert.False (Shown (fire));
		Assert.False (Shown ("censor"));
	}

	[Fact]
	public void ClockCountsDownAndTheWinCompletesTheMission ()
	{
		ToLevel (0);
		Play ("wait 10");
		// After about ten seconds of play the clock reads between 469 and 470, shown as 07:49
		// since 469 = 7 × 60 + 49.
		Assert.InRange (GameController.timeCount, 469f, 470f);
		Assert.Equal ("07:49", Text ("timeText"));
		// The Start click's frame runs before the kills; the mission is still incomplete 19 frames
		// after them and complete after 21.
		Play ("call GuiController BtnController Start", "kill 6", "wait 1.9");
		Assert.False (GuiController.missionComplete);
		Play ("wait 0.2");
		Assert.True (GuiController.missionComplete);
	}

	[Fact]
	public void ClockOutSetsHealthNineAndOffersTheRevive ()
	{
		ToLevel (0);
		Play ("wait 481");
		// When the clock runs out, health is set to 9 and the revive panel stops time.
		Assert.Equal (9f, Player.hitPoints);
		Assert.True (Shown ("RewardAddPanel"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void WithoutAVideoLowHealthEndsTheGameTwoSecondsLater ()
	{
		ToLevel (0);
		// With no video ready, no revive panel is offered: at 10 hit points play goes on, and at 4
		// (after "hit 6") the game-over panel is still hidden after 19 frames and shown after 22.
		Advertisement.isInitialized = false;
		Play ("hit 90", "wait 1");
		Assert.False (Shown ("RewardAddPanel"));
		Assert.False (GuiController.gameOver);
		Play ("hit 6", "wait 1.9");
		Assert.False (Shown ("GameOverPanel"));
		Play ("wait 0.3");
		Assert.True (Shown ("GameOverPanel"));
		Assert.False (Shown ("GamePlayPanel"));
	}

	[Fact]
	public void ReviveVideoGivesHealthAndTime ()
	{
		ToLevel (0);
		Play ("hit 90", "wait 0.1");
		Assert.True (Shown ("RewardAddPanel"));
		float clock = GameController.timeCount;
		Play ("call GameController WatchVideoYes");
		Assert.Equal (60f, Player.hitPoints);
		// The revive sets health to 60 and adds 40 s; the call's own frame runs at time scale 1
		// again and may take 0.1 s off, hence the range.
		Assert.InRange (GameController.timeCount, clock + 39.8f, clock + 40f);
		Assert.False (Shown ("RewardAddPanel"));
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ReviveVideoSkippedLeavesThePanelOpen ()
	{
		ToLevel (0);
		// A skipped video pays nothing: health stays at 10 and time stays stopped.
		Advertisement.result = ShowResult.Skipped;
		Play ("hit 90", "wait 0.1", "call GameController WatchVideoYes");
		Assert.Equal (10f, Player.hitPoints);
		Assert.True (Shown ("RewardAddPanel"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void ReviveRefusedEndsTheGame ()
	{
		ToLevel (0);
		Play ("hit 90", "wait 0.1", "call GameController WatchVideoNo");
		Assert.False (Shown ("RewardAddPanel"));
		Assert.True (Shown ("GameOverPanel"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void LevelPanelsFollowTheButtonsAndTheHudCounts ()
	{
		ToLevel (0);
		Assert.True (Shown ("ObjectivePanel"));
		Play ("call GuiController BtnController Start", "kill 2", "wait 0.1");
		Assert.False (Shown ("ObjectivePanel"));
		Assert.True (Shown ("GamePlayPanel"));
		// Six spawned and two killed read as 6/2.
		Assert.Equal ("6/2", Text ("enemiesText"));

		Play ("call GuiController BtnController Pause");
		Assert.True (Shown ("PausePanel"));
		Assert.Equal (0f, Time.timeScale);
		Play ("call GuiController BtnController Resume");
		Assert.False (Shown ("PausePanel"));
		Assert.True (Shown ("GamePlayPanel"));
		Assert.Equal (1f, Time.timeScale);

		// Restart reloads the level, so there are six fresh enemies and the objective panel again.
		Play ("call GuiController BtnController Pause", "call GuiController BtnController Restart", "wait 0.3");
		Assert.Equal (6, GameObject.FindGameObjectsWithTag ("Flesh").Length);
		Assert.True (Shown ("ObjectivePanel"));

		Play ("call GuiController BtnController Pause", "call GuiController BtnController Menu");
		Assert.True (Shown ("MainMenu"));
		Assert.Equal (1, PlayerPrefs.GetInt ("FromLevel"));
	}

	[Fact]
	public void MissionDialogComesOneSecondAfterTheWin ()
	{
		ToLevel (0);
		Play ("call GuiController BtnController Start", "kill 6", "wait 3");
		Assert.True (GuiController.missionComplete);
		Assert.False (Shown ("MissionCompletePanel"));
		Assert.False (Shown ("GamePlayPanel"));
		Play ("wait 0.3");
		Assert.True (Shown ("MissionCompletePanel"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void MissionRewardUnlocksAndNextPlaysTheNextLevel ()
	{
		ToLevel (0);
		Win ();
		// Level 0 pays 20 plus a time bonus of 47: 1500 + 20 + 47 = 1567, and level 1 is unlocked
		// and selected.
		Assert.Equal (47, MissionComplete.timeBonus);
		Assert.Equal (1500 + 20 + 47, Coins);
		Assert.Equal ("1567", Text ("totalScoreText"));
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectLevel"));
		Assert.Equal (1, PlayerPrefs.GetInt ("City_level_1"));

		Play ("call GuiController BtnController Next");
		// Next plays level 1 with 6 + 1 = 7 enemies.
		Assert.Equal (7, GameObject.FindGameObjectsWithTag ("Flesh").Length);
		Assert.True (Shown ("ObjectivePanel"));
	}

	[Theory]
	[InlineData (3, 40, true)]
	[InlineData (9, 100, false)]
	[InlineData (17, 500, false)]
	public void MissionRewardByKindOfLevel (int level, int bonus, bool withTime)
	{
		ToLevel (level);
		Win ();
		// Level 3 pays 40 plus the time bonus; levels 9 and 17 pay 100 and 500 with no time bonus;
		// each win selects the next level.
		Assert.Equal (1500 + bonus + (withTime ? MissionComplete.timeBonus : 0), Coins);
		Assert.Equal (level + 1, PlayerPrefs.GetInt ("SelectLevel"));
	}

	[Fact]
	public void DoubleCoinsDoublesTheBalanceOnce ()
	{
		ToLevel (0);
		Win ();
		// Doubles the balance, 2 × 1567 = 3134, and hides the offer.
		Play ("call GuiController BtnController DoubleCoins");
		Assert.Equal (2 * 1567, Coins);
		Assert.Equal ("3134", Text ("totalScoreText"));
		Assert.False (Shown ("doubleCoins"));
		Assert.Contains ("You Get The Double Reward!!!", log.ToString ());
	}

	[Fact]
	public void VideoResultOtherThanOneLeavesTheCoins ()
	{
		ToLevel (0);
		Win ();
		AdVedioCallBack.Instance.SetCallback (GameObject.Find ("GuiController").GetComponent<GuiController> ().adReward);
		// A first field of 0 pays nothing, and handleResult with no argument matches no method,
		// since it takes one parameter, so the host prints unknown method; only "1,31" pays, 2 ×
		// 1567 = 3134.
		Play ("call AdVedioCallBack handleResult 0,31", "call AdVedioCallBack handleResult");
		Assert.Equal (1567, Coins);
		Assert.True (Shown ("doubleCoins"));
		Play ("call AdVedioCallBack handleResult 1,31");
		Assert.Equal (3134, Coins);
	}

	[Fact]
	public void ReturnToTheMenuShowsAnInterstitialEveryOtherTime ()
	{
		ToLevel (0);
		Play ("call GuiController BtnController Pause");
		log.GetStringBuilder ().Clear ();
		// The first return to the menu shows a Unity Ads interstitial; loading the menu again
		// right after shows none.
		Play ("call GuiController BtnController Menu");
		Assert.Contains ("Advertisement.Show", log.ToString ());
		log.GetStringBuilder ().Clear ();
		EngineHost.LoadScene ("Menu");
		Assert.DoesNotContain ("Advertisement.Show", log.ToString ());
		Assert.True (Shown ("MainMenu"));
	}

	[Fact]
	public void DogWalksBetweenItsTargetsAfterTheWin ()
	{
		ToLevel (0);
		var followPoint = GameObject.FindWithTag ("followPoint");
		Win ();
		Assert.Null (followPoint.transform.parent);
		var dog = GameObject.Find ("Dog").transform;
		// Time stands still behind the mission dialog; the dog walks while it runs.
		Assert.Equal (0f, dog.position.x);
		// Time scale is set back by hand so the dog walks, first towards x 10, then towards x -10.
		Time.timeScale = 1f;
		Play ("wait 5");
		Assert.True (dog.position.x > 8f);
		Assert.True (GameObject.Find ("Dog").GetComponent<Animation> ().IsPlaying ("walk"));
		Play ("wait 9");
		Assert.True (dog.position.x < -8f);
	}

	[Fact]
	public void ObjectiveIsTypedLetterByLetter ()
	{
		ToLevel (0);
		Play ("wait 6");
		Assert.Equal ("Find and Kill all terrorist!", Text ("objectiveText"));
	}

	[Fact]
	public void DogSelectionOnGameOverBringsUpTheMenu ()
	{
		ToLevel (0);
		// DogSelection on the game-over panel sets the static flag and goes back to the menu.
		Play ("hit 90", "wait 0.1", "call GameController WatchVideoNo", "call GuiController BtnController DogSelection");
		Assert.True (SliderController.dogSelection);
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("GameOverPanel"));
	}
}
