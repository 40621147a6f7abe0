// Plays the host's part for the game's scripts, as the Unity player would: builds the scenes, runs
// frames of 0.02 s and turns typed commands into button clicks, key presses and the bus parking.
using System;
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float FrameTime = 0.02f;

	public static void Main() {
		Start();
		// Commands are read until input ends, until a line that trims to quit, or until the game
		// sets PlayerLoop.quit through Application.Quit.
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
	}

	/// <summary>Loads the main menu and shows its first frame, as the player does at launch.</summary>
	public static void Start() {
		// The builder must be set before Load, because Load calls it to create the scene's
		// objects. The frame that follows runs Start on the menu's scripts.
		PlayerLoop.builder = Build;
		PlayerLoop.Load(0);
		PlayerLoop.Frame(FrameTime);
	}

	/// <summary>Carries out one command; one it cannot carry out prints a line saying so.</summary>
	public static void Run(string line) {
		// Dropping empty entries lets extra spaces pass. A blank line splits to no words and is
		// skipped.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Every failure is reported as one line and the loop goes on. This covers a missing word
		// (index out of range), a bad number, an unknown key name or a thrown message.
		try {
			switch (words[0]) {
			case "click":
				// The target is written as Type.Method. The first part is matched against a
				// component's short type name on the active objects, in creation order, and the
				// first match wins.
				string[] target = words[1].Split('.');
				Component script = PlayerLoop.Active.Select(o => o.GetComponent(target[0])).FirstOrDefault(c => c != null)
					?? throw new Exception("no active " + target[0]);
				var method = script.GetType().GetMethod(target[1]) ?? throw new Exception("no public " + words[1]);
				// An optional third word is passed as the single int argument, as in "click
				// MainMenuScript.ModeButtonClicked 2". One frame then runs, so a scene change
				// asked for by the click is loaded.
				method.Invoke(script, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
				PlayerLoop.Frame(FrameTime);
				break;
			case "key":
				// The key is only stored here. Frame turns it into the frame's pressed key and
				// clears it, so it counts only in the next frame a click or wait runs.
				PlayerLoop.pressed = Enum.Parse<KeyCode>(words[1]);
				break;
			case "wait":
				// Seconds are rounded to whole frames: "wait 0.1" runs 5 frames and "wait 60.2"
				// runs 3010. A value below 0.01 s runs none. The invariant culture makes the
				// decimal point a dot.
				for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); frames > 0; frames--) PlayerLoop.Frame(FrameTime);
				break;
			case "park":
				// Parking stands in for physics. The bus is moved onto the first active finish
				// point, and that point receives OnTriggerEnter with the bus's collider. No frame
				// is run.
				GameObject point = PlayerLoop.Active.FirstOrDefault(o => o.GetComponent<FinalPositionScript>() != null)
					?? throw new Exception("no active finish point");
				GameObject bus = GameObject.Find("Busses");
				bus.transform.position = point.transform.position;
				point.SendMessage("OnTriggerEnter", bus.GetComponent<Collider>());
				break;
			case "show":
				// Prints the scene name, then each active object with its position, any label text
				// and whether any image is on.
				Console.WriteLine("scene " + PlayerLoop.scenes[Application.loadedLevel]);
				foreach (GameObject o in PlayerLoop.Active) {
					Text text = o.GetComponent<Text>();
					Image image = o.GetComponent<Image>();
					Console.WriteLine("  " + o.name + " " + o.transform.position + (text != null ? " \"" + text.text + "\"" : "")
						+ (image != null ? (image.enabled ? " image on" : " image off") : ""));
				}
				break;
			default:
				throw new Exception("unknown command");
			}
		} catch (Exception e) {
			// Reflection wraps an exception thrown inside the clicked method, so its inner
			// exception carries the real message.
			Console.WriteLine("cannot " + line + ": " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>Builds a scene's objects as the editor laid them out.</summary>
	static void Build(string scene) {
		// Every scene other than MainMenu gets the level layout below.
		if (scene == "MainMenu") {
			var menu = Add<MainMenuScript>("MainMenu");
			var levels = Add<LevelSelectionScript>("LevelselectionPanel", false);
			// The chained assignments give the menu and level-selection scripts the same panel
			// objects.
			menu.MainMenuPanel = levels.MainMenuPanel = Obj("MainMenuPanel");
			menu.BusselectionPanel = levels.BusselectionPanel = Obj("BusselectionPanel", false);
			menu.LevelselectionPanel = levels.LevelselectionPanel = levels.gameObject;
			// Ten locks, all hidden at first.
			levels.locks = Many("Lock", 10, false);
			Obj("RateUsDialogue");
			Obj("ExitDialogue");
			Add<Image>("Loading").enabled = false;
			// The bus markers come from Many, so BusMarker1 is at (20, 0, 15) and BusMarker6 at
			// (120, 0, 90).
			Transform[] markers = Many("BusMarker", 6, true).Select(o => o.transform).ToArray();
			var move = Add<MoveCamera>("BusCamera");
			move.startMarker = markers[0];
			move.endMarker1 = markers[1];
			move.endMarker2 = markers[2];
			move.endMarker3 = markers[3];
			move.endMarker4 = markers[4];
			move.endMarker5 = markers[5];
			move.speed = 0.1f;
			// The offset of 200 puts the showroom markers at x 220 to 280, apart from the bus
			// markers.
			markers = Many("ShowroomMarker", 4, true, 200).Select(o => o.transform).ToArray();
			var fly = Add<FlyCam>("ShowroomCamera");
			fly.startMarker = markers[0];
			fly.endMarker1 = markers[1];
			fly.endMarker2 = markers[2];
			fly.endMarker3 = markers[3];
			fly.speed = 0.1f;
			fly.changeYvalue1 = 2;
			fly.changeYvalue2 = 3;
		} else {
			var game = Add<GamePlayScript>("GamePlay");
			game.totalTime = 60;
			game.GameCompleteDialog = Add<GameCompleteScript>("GameCompleteDialog").gameObject;
			game.GameFailDialog = Add<GameFailScript>("GameFailDialog").gameObject;
			game.objectiveDialogue = Obj("objectiveDialogue");
			game.pauseDialogue = Add<PauseMenuScript>("pauseDialogue").gameObject;
			game.GameButtons = Many("GameButton", 3, true);
			game.timetext = Add<Text>("timetext");
			game.RewardText = Add<Text>("RewardText");
			game.LevelText = Add<Text>("LevelText");
			game.waitImg = Obj("waitImg", false);
			// The finish points start hidden. Each gets a FinalPositionScript, which is how park
			// finds the active one.
			game.LevelFinishPoints = Many("LevelFinishPoint", 10, false);
			foreach (GameObject point in game.LevelFinishPoints) point.AddComponent<FinalPositionScript>();
			Obj("Headlight");
			Add<AudioSource>("gp");
			Add<AudioSource>("LevelCompleteSound");
			Add<Image>("FailImage").enabled = false;
			Add<Image>("CompleteImage").enabled = false;
			Obj("Directional light");
			// Busses carries a Collider so that park has one to pass to OnTriggerEnter.
			Add<Collider>("Busses");
			// Spawn point i sits at (10i, 0, -10i), turned 30i degrees about y. For example,
			// Level2SpawnPoint is at (20, 0, -20) facing 60 degrees.
			for (int i = 1; i <= 10; i++) {
				Transform spawn = Obj("Level" + i + "SpawnPoint").transform;
				spawn.position = new Vector3(i * 10, 0, -i * 10);
				spawn.rotation = Quaternion.Euler(0, i * 30, 0);
			}
			// Only the ImpossibleLevel1 scene gets the ten level paths.
			if (scene == "ImpossibleLevel1") Add<ImossibleLevelsOn>("ImossibleLevelsOn").LevelPaths = Many("LevelPath", 10, false);
		}
		// Both kinds of scene hold the ads script.
		Add<GoogleMobileAdsDemoScript>("GoogleMobileAds");
	}

	/// <summary>
	/// Build runs inside Load while loading is set. SetActive(false) here therefore only sets the
	/// flag, and Load wakes the active objects afterwards.
	/// </summary>
	static GameObject Obj(string name, bool active = true) {
		var o = new GameObject(name);
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, bool active = true) where T : Component, new() {
		return Obj(name, active).AddComponent<T>();
	}

	/// <summary>Objects named name1 to nameN, at distinct positions.</summary>
	static GameObject[] Many(string name, int count, bool active, float x = 0) {
		// Object i is placed at (x + 20i, 0, 15i), so no two objects of one call share a position.
		return Enumerable.Range(1, count).Select(i => {
			GameObject o = Obj(name + i, active);
			o.transform.position = new Vector3(x + i * 20, 0, i * 15);
			return o;
		}).ToArray();
	}
}
