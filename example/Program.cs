// Plays the engine's part: builds each scene's objects in code, starts the scripts, runs frames and
// delivers the player's input, printing what the screens show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Creates a named object, which joins the scene and gets a Transform, and adds one T, whose
	/// Awake runs inside AddComponent.
	/// </summary>
	public static T Make<T> (string name) where T : Component, new () {
		return new GameObject (name).AddComponent<T> ();
	}

	// Scene 0: the objects kept across scene loads; the player picks level 1, as the menu would.
	public static void MainMenu () {
		// No frame loop calls Start, so it is sent by hand; on a first run this writes the ten
		// level locks.
		Make<GlobalGameObject> ("GlobalGameObject").gameObject.SendMessage ("Start");
		// Each manager gets an AudioSource, which MusicManager and SoundManager play, and is
		// marked kept so Application.LoadLevel spares it and later scenes find it by name.
		foreach (Component kept in new Component[] { Make<MusicManager> ("MusicManager"), Make<SoundManager> ("SoundManager"),
				Make<AdsInappManager> ("AdsInAppManager"), Make<CrossPromotion> ("CrossPromotion") }) {
			kept.gameObject.AddComponent<AudioSource> ();
			UnityEngine.Object.DontDestroyOnLoad (kept.gameObject);
		}
		// The panels read this: LevelCompleted shows levelSelected + 1, LevelFailed shows
		// levelSelected.
		PlayerPrefs.SetInt ("levelSelected", 1);
	}

	// The level's script manager with its explosion and end panels, all hidden.
	public static GameLogic Level () {
		// The explosion and both panels start hidden; SetActive (true) later shows one and sends
		// it Start.
		GameLogic logic = Make<GameLogic> ("ScriptManager");
		logic.explosion = Hidden (new GameObject ("Explosion"));
		LevelCompleted completed = Make<LevelCompleted> ("LevelCompletedPanel");
		completed.rewardText = completed.gameObject.AddComponent<Text> ();
		completed.levelImage = completed.gameObject.AddComponent<Image> ();
		// Panels index this by level minus one: level 3 uses index 2.
		completed.levelSprites = Sprites ();
		logic.levelCompletedPanel = Hidden (completed.gameObject);
		LevelFailed failed = Make<LevelFailed> ("LevelFailedPanel");
		failed.levelNumber = failed.gameObject.AddComponent<Text> ();
		failed.levelImage = failed.gameObject.AddComponent<Image> ();
		failed.levelSprites = Sprites ();
		logic.levelFailedPanel = Hidden (failed.gameObject);
		return logic;
	}

	public static FlightSystem AirlinerLevel () {
		GameLogic logic = Level ();
		FlightSystem plane = Make<FlightSystem> ("passenger_airliner_a320");
		plane.airplane = logic.airplane = plane.gameObject;
		plane.transform.position = new Vector3 (0f, 200f, 0f);
		plane.gameObject.AddComponent<Rigidbody> ();
		plane.gameObject.AddComponent<Collider> ();
		plane.engineSound = Make<AudioSource> ("EngineSound").gameObject;
		plane.throttle = Make<Slider> ("Throttle");
		plane.airspeedText = Make<Text> ("AirspeedText");
		plane.altitudeText = Make<Text> ("AltitudeText");
		plane.airplaneMaxSpeed = 100f;
		plane.airplaneBrakeForce = 0.5f;
		plane.runwayName = "Runway";
		// Runway and Terrain exist only for GameObject.Find to hand to Touch as what the plane
		// hits or leaves.
		new GameObject ("Runway");
		new GameObject ("Terrain");
		CheckpointManager normal = Make<CheckpointManager> ("Checkpoint");
		normal.isNormalCheckpoint = true;
		CheckpointManager final = Make<CheckpointManager> ("FinalCheckpoint");
		final.isFinalCheckpoint = true;
		// GameObject.Find skips hidden objects, so the final checkpoint can be touched only after
		// passing the normal one has shown it.
		logic.checkpoints = new [] { normal.gameObject, Hidden (final.gameObject) };
		// Sent last, so Start sees every reference set above.
		plane.gameObject.SendMessage ("Start");
		return plane;
	}

	public static GameObject CarLevel () {
		GameLogic logic = Level ();
		CarCheckpointManager normal = Make<CarCheckpointManager> ("Checkpoint");
		normal.isNormalCheckpoint = true;
		CarCheckpointManager final = Make<CarCheckpointManager> ("FinalCheckpoint");
		final.isFinalCheckpoint = true;
		logic.checkpoints = new [] { normal.gameObject, Hidden (final.gameObject) };
		// The car is just a named object with a Collider, for Touch to pass to the checkpoints.
		return Make<Collider> ("MainBody Mesh").gameObject;
	}

	// Two tanks, each with its camera, drive and gun.
	public static CustomJoyStickInputManager Tanks () {
		CustomJoyStickInputManager input = Make<CustomJoyStickInputManager> ("JoystickManager");
		// The arrays run in parallel: index i holds tank i's camera, body and gun.
		input.rtcCamera = new [] { Make<RTCCamera> ("TankCamera1").gameObject, Make<RTCCamera> ("TankCamera2").gameObject };
		input.rtcTankController = new [] { Make<RTCTankController> ("Tank1").gameObject, Make<RTCTankController> ("Tank2").gameObject };
		input.rtcTankGunController = new [] { Make<RTCTankGunController> ("TankGun1").gameObject, Make<RTCTankGunController> ("TankGun2").gameObject };
		return input;
	}

	public static void Touch (string method, GameObject target, GameObject other) {
		// OnTriggerEnter gets the other object's Collider, null if it has none; any other method
		// gets a Collision naming the other object.
		target.SendMessage (method, method == "OnTriggerEnter" ? other.GetComponent<Collider> () : new Collision { gameObject = other });
	}

	static GameObject Hidden (GameObject g) {
		// Hiding an active object sends no Start; returning it lets the call sit inside an
		// assignment.
		g.SetActive (false);
		return g;
	}

	static Sprite[] Sprites () {
		return Enumerable.Range (1, 16).Select (i => new Sprite { name = "Level" + i + "Sprite" }).ToArray ();
	}

	static void Main () {
		MainMenu ();
		Console.WriteLine ("Level locks: " + string.Join (" ", Enumerable.Range (1, 10).Select (i => PlayerPrefs.GetInt ("level" + i + "Locked"))));
		// AddComponent runs Awake, and the tests expect the duplicate to be destroyed by then, so
		// this prints True.
		Console.WriteLine ("Second GlobalGameObject destroyed: " + !Make<GlobalGameObject> ("GlobalGameObject").gameObject);

		// Destroys every object not marked kept before the Loading object is made.
		Application.LoadLevel (1);
		Make<Loading> ("Loading").gameObject.SendMessage ("Update");
		Console.WriteLine ("Level loaded: " + Application.loadedLevel);

		FlightSystem plane = AirlinerLevel ();
		Touch ("OnCollisionEnter", plane.gameObject, GameObject.Find ("Runway"));
		// The Slider calls its listeners only on a change, here from 0 to 1.
		plane.throttle.value = 1f;
		// The frame count only paces printing, one line per 200 frames.
		for (int frame = 1; plane.airplaneSpeed < 70f; frame++) {
			plane.gameObject.SendMessage ("Update");
			if (frame % 200 == 0) {
				Console.WriteLine (plane.airspeedText.text + "  " + plane.altitudeText.text);
			}
		}
		Touch ("OnCollisionExit", plane.gameObject, GameObject.Find ("Runway"));
		for (int frame = 1; frame <= 400; frame++) {
			// Held at -1 for the first 20 frames, then centred; the printed pitch shows the x
			// angle that results.
			plane.yValue = frame <= 20 ? -1f : 0f;
			plane.gameObject.SendMessage ("Update");
			if (frame % 100 == 0) {
				Console.WriteLine (plane.airspeedText.text + "  " + plane.altitudeText.text + "  pitch " + plane.transform.localEulerAngles.x.ToString ("0.0"));
			}
		}
		// Order matters: before this touch the final checkpoint is hidden, so Find would return
		// null.
		Touch ("OnTriggerEnter", GameObject.Find ("Checkpoint"), plane.gameObject);
		Touch ("OnTriggerEnter", GameObject.Find ("FinalCheckpoint"), plane.gameObject);
		LevelCompleted completed = GameObject.Find ("LevelCompletedPanel").GetComponent<LevelCompleted> ();
		Console.WriteLine ("Level completed: " + completed.rewardText.text + ", " + completed.levelImage.sprite.name
			+ ", music playing " + GameObject.Find ("MusicManager").GetComponent<AudioSource> ().isPlaying);
		completed.moreAppsClicked ();
		// As the tests show, levelSelected rises by one, stopping at 15, and level 1 loads.
		completed.nextMissionClicked ();
		Console.WriteLine ("Next mission: levelSelected " + PlayerPrefs.GetInt ("levelSelected") + ", level loaded " + Application.loadedLevel);

		Make<Loading> ("Loading").gameObject.SendMessage ("Update");
		plane = AirlinerLevel ();
		Touch ("OnCollisionExit", plane.gameObject, GameObject.Find ("Runway"));
		plane.LandingGearButtonPressed ();
		Touch ("OnCollisionEnter", plane.gameObject, GameObject.Find ("Terrain"));
		LevelFailed failed = GameObject.Find ("LevelFailedPanel").GetComponent<LevelFailed> ();
		// A crash moves the explosion to the plane, shows it and hides the plane.
		Console.WriteLine ("Crash: explosion shown " + (bool)GameObject.Find ("Explosion") + ", plane shown " + plane.gameObject.activeSelf);
		Console.WriteLine ("Level failed: " + failed.levelNumber.text + ", " + failed.levelImage.sprite.name);
		failed.moreAppsClicked ();
		failed.mainMenuClicked ();
		Console.WriteLine ("Main menu: level loaded " + Application.loadedLevel);
		failed.replayClicked ();
		Console.WriteLine ("Replay: level loaded " + Application.loadedLevel);

		// Replay's load cleared all but the kept managers, so the car level is built from scratch.
		GameObject car = CarLevel ();
		Touch ("OnTriggerEnter", GameObject.Find ("Checkpoint"), car);
		Touch ("OnTriggerEnter", GameObject.Find ("FinalCheckpoint"), car);
		completed = GameObject.Find ("LevelCompletedPanel").GetComponent<LevelCompleted> ();
		Console.WriteLine ("Car level completed: " + completed.rewardText.text);
		completed.replayClicked ();
		Console.WriteLine ("Replay: level loaded " + Application.loadedLevel);
		completed.mainMenuClicked ();
		Console.WriteLine ("Main menu: level loaded " + Application.loadedLevel);

		CustomJoyStickInputManager input = Tanks ();
		input.tankSelected = 1;
		RTCTankController tank = input.rtcTankController [1].GetComponent<RTCTankController> ();
		RTCCamera camera = input.rtcCamera [1].GetComponent<RTCCamera> ();
		tank.horValue = tank.verValue = camera.horValue = camera.verValue = 0.8f;
		// With no finger down, Update zeroes the selected tank's and camera's steering.
		Input.touchCount = 0;
		input.gameObject.SendMessage ("Update");
		Console.WriteLine ("No finger: tank " + tank.horValue + "/" + tank.verValue + ", camera " + camera.horValue + "/" + camera.verValue);
		foreach (Action release in new Action[] { input.aimJoystickReleased, input.moveJoystickReleased }) {
			// Reset before each release so each line shows only that release, which zeroes all
			// four.
			tank.horValue = tank.verValue = camera.horValue = camera.verValue = 0.8f;
			release ();
			Console.WriteLine (release.Method.Name + ": tank " + tank.horValue + "/" + tank.verValue + ", camera " + camera.horValue + "/" + camera.verValue);
		}
		// Only gun 1, of the selected tank, fires.
		input.fireButtonClicked ();
	}
}
