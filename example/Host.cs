// Example host: plays Unity's part. It builds the scenes' objects (what Unity loads from the scene
// files), hands them to the engine stand-in and runs frames as commands come in on standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Length of every frame the host runs, in seconds; "wait 1" is ten frames, and each call or
	/// key adds one more.
	/// </summary>
	public const float Step = 0.1f;

	public static void Main ()
	{
		Launch ();
		string line;
		// quit is tested before the next read, so a command that calls Application.Quit ends the
		// loop without waiting for another line; end of input ends it too.
		while (!EngineHost.quit && (line = Console.ReadLine ()) != null) {
			// A missing word (IndexOutOfRangeException) or a number that won't parse
			// (FormatException) is reported and skipped; any other exception leaves Main.
			try {
				Do (line);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine ("bad command " + line);
			}
		}
	}

	public static void Launch ()
	{
		EngineHost.Register ("Menu", Menu);
		EngineHost.Register ("City", City);
		// These are made before any scene and outside a build, so AddComponent wakes them at once.
		// That first wake also snapshots the scripts' statics for EngineHost.Reset, and
		// AdVedioCallBack's Awake keeps its object, so it outlives every LoadScene.
		Add<AdPayCallback> ("AdPayCallback");
		Add<AdVedioCallBack> ("AdVedioCallBack");
		EngineHost.LoadScene ("Menu");
	}

	public static void Do (string line)
	{
		// At most four words: the fourth keeps the rest of the line, spaces included, as one
		// argument, so "call MainMenu OpenLink privacy-page" passes privacy-page.
		var words = line.Split (' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words [0]) {
		case "call":
			Call (words);
			break;
		case "wait":
			// Runs whole frames of Step, so "wait 2" is 20 frames and "wait 0.24" is 2, since the
			// loop stops half a step short of the length.
			EngineHost.Run (float.Parse (words [1]), Step);
			break;
		case "key":
			if (!Enum.TryParse (words [1], out KeyCode key)) {
				Console.WriteLine ("unknown key " + words [1]);
				return;
			}
			// Frame clears the key at its end, so Input.GetKeyUp sees it in this one frame only.
			EngineHost.KeyUp (key);
			EngineHost.Frame (Step);
			break;
		case "kill":
			// Deactivates the first N active objects tagged Flesh (N is 1 by default, fewer if
			// fewer remain) and runs no frame, so the game notices on the next wait. An inactive
			// object no longer matches, so repeated kills reach new ones.
			foreach (var enemy in GameObject.FindGameObjectsWithTag ("Flesh").Take (words.Length > 1 ? int.Parse (words [1]) : 1))
				enemy.SetActive (false);
			break;
		case "hit":
			var player = GameObject.Find ("FPS Player")?.GetComponent<FPSPlayer> ();
			if (!player) {
				Console.WriteLine ("unknown object FPS Player");
				return;
			}
			// Changes health directly and runs no frame; from 100, "hit 90" prints health 10.
			player.hitPoints -= float.Parse (words [1]);
			Console.WriteLine ("health " + player.hitPoints);
			break;
		case "look":
			foreach (var o in EngineHost.Objects)
				Console.WriteLine (o.GetComponent<Text> () ? o.name + " \"" + o.GetComponent<Text> ().text + "\"" : o.name);
			foreach (var pref in EngineHost.Prefs) Console.WriteLine (pref.Key + "=" + pref.Value);
			break;
		default:
			Console.WriteLine ("unknown command " + words [0]);
			break;
		}
	}

	// A button's click or a plugin's message: a public method of a script on the named active object.
	static void Call (string[] words)
	{
		// Needs an object and a method name, or it counts as an unknown object; Find sees only
		// active objects, so a hidden panel's methods can't be called.
		var go = words.Length > 2 ? GameObject.Find (words [1]) : null;
		if (!go) {
			Console.WriteLine ("unknown object " + (words.Length > 1 ? words [1] : ""));
			return;
		}
		var args = words.Skip (3).ToArray<object> ();
		// Takes the first script on the object, in the order added, that has a public method of
		// that name with as many parameters as there are string arguments; "call MainMenu
		// BtnController Play" passes the single string Play.
		var target = go.GetComponents<MonoBehaviour> ()
			.Select (m => (m, method: m.GetType ().GetMethods ().FirstOrDefault (x => x.Name == words [2] && x.GetParameters ().Length == args.Length)))
			.FirstOrDefault (t => t.method != null);
		if (target.method == null) {
			Console.WriteLine ("unknown method " + words [2]);
			return;
		}
		try {
			target.method.Invoke (target.m, args);
		} catch (System.Reflection.TargetInvocationException e) {
			Console.WriteLine (e.InnerException);
		}
		// One frame after each call lets the click take effect: newly active scripts get Start,
		// queued native messages are delivered, and a scene load that the click asks for happens
		// at the frame's end.
		EngineHost.Frame (Step);
	}

	static GameObject Make (string name, bool active = true)
	{
		var go = new GameObject (name);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// The component goes on after SetActive, so a script on an inactive object isn't woken by
	/// AddComponent.
	/// </summary>
	static T Add<T> (string name, bool active = true) where T : Component, new ()
	{
		return Make (name, active).AddComponent<T> ();
	}

	/// <summary>
	/// Runs inside LoadScene while building is set, so no script wakes before every reference below
	/// is filled in; the objects made inactive are screens that the scripts show later.
	/// </summary>
	static void Menu ()
	{
		var menu = Add<MainMenu_Script> ("MainMenu");
		var levels = Add<LevelSelection_Script> ("LevelSelection", false);
		menu.WeaponStore = Make ("WeaponStore", false);
		menu.WeaponStore.AddComponent<PlayerSelection_Script> ().levelSelection = levels.gameObject;
		menu.ExitPanel = Make ("ExitPanel", false);
		menu.BIKESelection = Make ("BIKESelection", false);
		menu.levelloading = Add<Loading> ("levelloading", false).gameObject;
		menu.settingPanel = Make ("settingPanel", false);
		menu.AttachmentSystem = Make ("AttachmentSystem", false);
		menu.gos_Cong = Make ("gos_Cong", false);
		menu.gos_VideoNotAvaiable = Add<AlertDisable> ("gos_VideoNotAvaiable", false).gameObject;
		menu.TotalCoins = Add<Text> ("TotalCoins");
		menu.btnSound = Add<AudioSource> ("menuBtnSound");
		levels.loading = Make ("loading", false);
		levels.menuObj = menu.gameObject;
		levels.levelObj = levels.gameObject;
		levels.dashmanObj = Make ("dashman", false);
		levels.de_scene_level = Enumerable.Range (0, 16).Select (i => Add<Button> ("level" + i)).ToArray ();
		levels.btnSound = Add<AudioSource> ("levelBtnSound");
		levels.typingSound = Add<AudioSource> ("typingSound");
		levels.objectiveText = Add<Text> ("levelObjectiveText");
	}

	static void City ()
	{
		Make ("Main Camera");
		Add<FPSPlayer> ("FPS Player");
		Add<GameController> ("GameController").RewardAddPanel = Make ("RewardAddPanel", false);
		var gui = Add<GuiController> ("GuiController");
		gui.gameObject.AddComponent<AudioSource> ();
		gui.btnSound = Add<AudioSource> ("guiBtnSound");
		gui.typeSound = Add<AudioSource> ("typeSound");
		gui.go_Clip = new AudioClip ();
		gui.loadingPanel = Make ("loadingPanel", false);
		gui.ObjectivePanel = Make ("ObjectivePanel");
		gui.GamePlayPanel = Make ("GamePlayPanel", false);
		gui.PausePanel = Make ("PausePanel", false);
		gui.GameOverPanel = Add<Image> ("GameOverPanel", false).gameObject;
		gui.GameOverPanel.AddComponent<PanelFadeIn> ();
		var complete = Add<MissionComplete> ("MissionCompletePanel", false);
		gui.MissionCompletePanel = complete.gameObject;
		gui.doubleCoins = complete.doubleCoins = Make ("doubleCoins", false);
		gui.objectiveText = Add<Text> ("objectiveText");
		gui.missionBonusText = Add<Text> ("missionBonusText");
		gui.timeBonusText = Add<Text> ("timeBonusText");
		gui.totalScoreText = Add<Text> ("totalScoreText");
		gui.timeText = Add<Text> ("timeText");
		gui.enemiesText = Add<Text> ("enemiesText");
		var spawner = Add<EnemySpawner> ("EnemySpawner");
		spawner.gameObject.AddComponent<AudioSource> ();
		// The prefab isn't in the scene, so only its copies, which take its Flesh tag, are found
		// by tag and by the kill command.
		spawner.enemyPref = EngineHost.Prefab ("Enemy");
		spawner.enemyPref.tag = "Flesh";
		spawner.enemies = Enumerable.Range (0, 12).Select (i => Make ("SpawnPoint" + i)).ToArray ();
		// Spawn points lie along x at 0, 5, …, 55, all at z 30.
		for (int i = 0; i < 12; i++) spawner.enemies [i].transform.position = new Vector3 (i * 5f, 0f, 30f);
		spawner.music = Add<AudioSource> ("Music");
		spawner.go_Clip = new AudioClip ();
		var voices = Add<MissionVoices> ("MissionVoices");
		voices.gameObject.AddComponent<AudioSource> ();
		voices.l1_Audio = new AudioClip ();
		voices.policeLevel01 = Add<Animation> ("policeLevel01").gameObject;
		voices.censor = Add<GraphicIgnoreRaycast> ("censor", false).gameObject;
		voices.fire07 = Make ("fire07");
		voices.fire08 = Make ("fire08");
		Add<Animator> ("Terrorist").gameObject.AddComponent<AnimatorControllers> ();
		var dog = Add<Animation> ("Dog").gameObject.AddComponent<GameOverDogMovemet> ();
		dog.target1 = Make ("DogTarget1").transform;
		dog.target1.position = new Vector3 (10f, 0f, 0f);
		dog.target2 = Make ("DogTarget2").transform;
		dog.target2.position = new Vector3 (-10f, 0f, 0f);
		var follow = Make ("FollowPoint");
		follow.tag = "followPoint";
		follow.transform.parent = dog.transform;
	}
}
