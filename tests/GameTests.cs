/*
 * Checks the game's scripts with xUnit: each test builds a scene through Program's helpers, drives
 * it with SendMessage, Touch and button calls, and asserts on saved settings, shown objects, the
 * loaded level and logged ad lines. The engine keeps its scene, settings and time in static
 * fields, so tests run one at a time and the constructor clears the scene and settings before
 * each.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	// Each test starts from a clean state: saved settings cleared, every object destroyed.
	public GameTests () {
		// Unlike Application.LoadLevel, this also removes kept objects; FindObjectsOfType copies
		// the scene into an array first, so destroying inside the loop does not disturb it.
		PlayerPrefs.DeleteAll ();
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject> ()) {
			UnityEngine.Object.DestroyImmediate (g);
		}
	}

	/// <summary>
	/// Stops the click sound first so the assert proves the button played it; MainMenu must have
	/// made the SoundManager.
	/// </summary>
	static void Click (Action button) {
		AudioSource click = GameObject.Find ("SoundManager").GetComponent<AudioSource> ();
		click.Stop ();
		button ();
		Assert.True (click.isPlaying);
	}

	/// <summary>
	/// Find returns only active objects, and a missing one converts to false.
	/// </summary>
	static bool Shown (string name) {
		return GameObject.Find (name);
	}

	[Fact]
	public void FirstStartWritesTheLocksAndOneGlobalObjectIsKept () {
		MainMenu ();
		// Level 1 starts unlocked (0), levels 2 to 10 locked (1).
		Assert.Equal (new [] { 0, 1, 1, 1, 1, 1, 1, 1, 1, 1 }, Enumerable.Range (1, 10).Select (i => PlayerPrefs.GetInt ("level" + i + "Locked")));
		// A second copy is already destroyed when Make returns.
		Assert.False ((bool)Make<GlobalGameObject> ("GlobalGameObject").gameObject);
		Application.LoadLevel (2);
		Assert.True (Shown ("GlobalGameObject"));
	}

	[Fact]
	public void LocksAreNotWrittenAgainOnceTheMarkerExists () {
		// With the marker key already saved, MainMenu writes no locks.
		PlayerPrefs.SetInt ("settingsDone1245", 2000);
		MainMenu ();
		Assert.False (PlayerPrefs.HasKey ("level1Locked"));
	}

	[Fact]
	public void LoadingRestartsTimeAndLoadsTheLevel () {
		Time.timeScale = 0f;
		Make<Loading> ("Loading").gameObject.SendMessage ("Update");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void ThrottleAndSteeringFlyThePlane () {
		FlightSystem plane = AirlinerLevel ();
		plane.transform.position = new Vector3 (0f, 300f, 0f);
		// Half throttle: one frame brings speed to 0.05 and engine pitch to 0.5.
		plane.throttle.value = 0.5f;
		plane.gameObject.SendMessage ("Update");
		Assert.Equal (0.05f, plane.airplaneSpeed);
		Assert.Equal (0.5f, plane.engineSound.GetComponent<AudioSource> ().pitch);
		// At speed 80, full stick on both axes moves each angle by 0.8 degrees in one frame.
		plane.airplaneSpeed = 80f;
		plane.xValue = 1f;
		plane.yValue = -1f;
		plane.gameObject.SendMessage ("Update");
		Assert.Equal (new Vector3 (-0.8f, -0.8f, 0.8f), plane.transform.localEulerAngles);
		plane.xValue = plane.yValue = 0f;
		// With the stick centred, z eases back toward zero without reaching it in one frame.
		plane.gameObject.SendMessage ("Update");
		Assert.InRange (plane.transform.localEulerAngles.z, 0.7f, 0.79f);
		Assert.Equal ("AIRSPEED: 320", plane.airspeedText.text);
		Assert.Equal ("ALTITUDE: 328", plane.altitudeText.text);
	}

	[Fact]
	public void GravitySwitchesBySpeedBand () {
		FlightSystem plane = AirlinerLevel ();
		// Sets a speed, runs one frame and reports whether gravity is on.
		Func<float, bool> gravityAt = speed => {
			plane.airplaneSpeed = speed;
			plane.gameObject.SendMessage ("Update");
			return plane.GetComponent<Rigidbody> ().useGravity;
		};
		// On the ground gravity stays off even at 30; in the air it is on up to 50, off from 55,
		// stays off coming back to 50 and is on again at 45.
		Assert.False (gravityAt (70f));
		Assert.False (gravityAt (30f));
		Touch ("OnCollisionExit", plane.gameObject, GameObject.Find ("Runway"));
		Assert.True (gravityAt (30f));
		Assert.True (gravityAt (50f));
		Assert.False (gravityAt (55f));
		Assert.False (gravityAt (50f));
		Assert.True (gravityAt (45f));
	}

	[Fact]
	public void BrakingStopsAtZeroOnTheGroundAnd35PercentInTheAir () {
		FlightSystem plane = AirlinerLevel ();
		// Setting 0 straight away would not change the slider's value and its listeners would not
		// run, so it goes to 0.5 first.
		plane.throttle.value = 0.5f;
		plane.throttle.value = 0f;
		plane.airplaneSpeed = 0.3f;
		plane.gameObject.SendMessage ("Update");
		// On the ground braking stops at zero; in the air speed is not braked below 35.
		Assert.Equal (0f, plane.airplaneSpeed);
		Touch ("OnCollisionExit", plane.gameObject, GameObject.Find ("Runway"));
		plane.airplaneSpeed = 35.2f;
		plane.gameObject.SendMessage ("Update");
		Assert.Equal (35f, plane.airplaneSpeed);
	}

	[Fact]
	public void GearUpContactInTheAirExplodesThePlane () {
		MainMenu ();
		FlightSystem plane = AirlinerLevel ();
		// Gear up; the same button later lowers it again.
		plane.LandingGearButtonPressed ();
		Assert.False (plane.landingGearBoolean);
		Touch ("OnCollisionExit", plane.gameObject, GameObject.Find ("Runway"));
		Assert.False (plane.onGround);
		plane.transform.position = new Vector3 (0f, 250f, 0f);
		Touch ("OnCollisionEnter", plane.gameObject, GameObject.Find ("Terrain"));
		Assert.Equal (250f, GameObject.Find ("Explosion").transform.position.y);
		Assert.False (Shown ("passenger_airliner_a320"));
		Assert.True (Shown ("LevelFailedPanel"));
		plane.LandingGearButtonPressed ();
		Assert.True (plane.landingGearBoolean);
	}

	[Theory]
	[InlineData ("OnCollisionEnter", true, true, true, "Tree", true)]
	[InlineData ("OnCollisionEnter", false, true, false, "Tree", false)]
	[InlineData ("OnCollisionEnter", true, false, false, "Terrain", true)]
	[InlineData ("OnCollisionEnter", true, false, true, "Terrain", false)]
	[InlineData ("OnCollisionEnter", true, false, false, "Tree", false)]
	[InlineData ("OnTriggerEnter", false, false, false, "CrashTrigger", true)]
	[InlineData ("OnTriggerEnter", true, false, false, "Tree", false)]
	public void CrashRules (string contact, bool airborne, bool gearUp, bool runwayTouched, string hit, bool crash) {
		MainMenu ();
		FlightSystem plane = AirlinerLevel ();
		// Every case starts on the runway; airborne leaves it and runwayTouched touches it again.
		Touch ("OnCollisionEnter", plane.gameObject, GameObject.Find ("Runway"));
		if (airborne) {
			Touch ("OnCollisionExit", plane.gameObject, GameObject.Find ("Runway"));
		}
		if (runwayTouched) {
			Touch ("OnCollisionEnter", plane.gameObject, GameObject.Find ("Runway"));
		}
		if (gearUp) {
			plane.LandingGearButtonPressed ();
		}
		// The Collider gives OnTriggerEnter a non-null argument. For example, airborne with gear
		// down, Terrain crashes unless the runway was touched again, while a Tree does not.
		Touch (contact, plane.gameObject, Make<Collider> (hit).gameObject);
		Assert.Equal (crash, Shown ("LevelFailedPanel"));
		Assert.Equal (crash, Shown ("Explosion"));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void CheckpointsLeadToTheLevelCompletedPanel (bool car) {
		MainMenu ();
		GameObject player = car ? CarLevel () : AirlinerLevel ().gameObject;
		GameObject other = Make<Collider> ("Tree").gameObject;
		Touch ("OnTriggerEnter", GameObject.Find ("Checkpoint"), other);
		Assert.True (Shown ("Checkpoint"));
		Touch ("OnTriggerEnter", GameObject.Find ("Checkpoint"), player);
		// The player passing hides the normal checkpoint and shows the final one.
		Assert.False (Shown ("Checkpoint"));
		Touch ("OnTriggerEnter", GameObject.Find ("FinalCheckpoint"), other);
		Assert.False (Shown ("LevelCompletedPanel"));
		Touch ("OnTriggerEnter", GameObject.Find ("FinalCheckpoint"), player);
		Assert.True (Shown ("LevelCompletedPanel"));
	}

	[Fact]
	public void JoysticksDriveTheSelectedTank () {
		CustomJoyStickInputManager input = Tanks ();
		input.tankSelected = 1;
		RTCTankController tank = input.rtcTankController [1].GetComponent<RTCTankController> ();
		RTCCamera camera = input.rtcCamera [1].GetComponent<RTCCamera> ();
		Func<Action, float> afterSteering = release => {
			tank.horValue = tank.verValue = camera.horValue = camera.verValue = 0.8f;
			release ();
			return tank.horValue + tank.verValue + camera.horValue + camera.verValue;
		};
		// With a finger down Update leaves all four values at 0.8 (sum 3.2); with none it zeroes
		// them.
		Input.touchCount = 1;
		Assert.Equal (3.2f, afterSteering (() => input.gameObject.SendMessage ("Update")));
		Input.touchCount = 0;
		Assert.Equal (0f, afterSteering (() => input.gameObject.SendMessage ("Update")));
		Assert.Equal (0f, afterSteering (input.aimJoystickReleased));
		Assert.Equal (0f, afterSteering (input.moveJoystickReleased));
		input.fireButtonClicked ();
		// Only the selected tank's gun, index 1, fired.
		Assert.Equal (new [] { 0, 1 }, input.rtcTankGunController.Select (g => g.GetComponent<RTCTankGunController> ().shots));
	}

	// Opens a level screen and presses the buttons that both screens have.
	static void OpenAndPress (GameObject panel, Action moreApps, Action mainMenu, Action replay) {
		// Debug.Log writes to the console here, so redirecting it captures the ad lines.
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		// Showing the panel sends its Start, which starts the music.
		panel.SetActive (true);
		Assert.True (GameObject.Find ("MusicManager").GetComponent<AudioSource> ().isPlaying);
		Click (moreApps);
		// More apps shows the three ads in this order.
		Assert.Equal ("Ad: cross-promotion interstitial shown\nAd: interstitial shown\nAd: more apps page shown\n", log.ToString ());
		Click (mainMenu);
		Assert.Equal (0, Application.loadedLevel);
		Click (replay);
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void LevelCompletedUnlocksAndShowsTheNextLevel () {
		MainMenu ();
		PlayerPrefs.SetInt ("levelSelected", 2);
		LevelCompleted screen = Level ().levelCompletedPanel.GetComponent<LevelCompleted> ();
		OpenAndPress (screen.gameObject, screen.moreAppsClicked, screen.mainMenuClicked, screen.replayClicked);
		// With level 2 selected, completing shows level 3, its sprite at index 2, and unlocks it.
		Assert.Equal ("L E V E L: 3", screen.rewardText.text);
		Assert.Same (screen.levelSprites [2], screen.levelImage.sprite);
		Assert.Equal (0, PlayerPrefs.GetInt ("level3Locked"));
		// Replay left level 1 loaded, so this load to 0 lets the next assert prove that next
		// mission loaded level 1.
		Application.LoadLevel (0);
		Click (screen.nextMissionClicked);
		Assert.Equal (3, PlayerPrefs.GetInt ("levelSelected"));
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void NextMissionStopsAtLevel15 () {
		MainMenu ();
		PlayerPrefs.SetInt ("levelSelected", 15);
		LevelCompleted screen = Level ().levelCompletedPanel.GetComponent<LevelCompleted> ();
		screen.gameObject.SetActive (true);
		screen.nextMissionClicked ();
		// Level 15 is the last one next mission moves to.
		Assert.Equal (15, PlayerPrefs.GetInt ("levelSelected"));
	}

	[Fact]
	public void LevelFailedShowsTheFailedLevel () {
		MainMenu ();
		PlayerPrefs.SetInt ("levelSelected", 2);
		LevelFailed screen = Level ().levelFailedPanel.GetComponent<LevelFailed> ();
		OpenAndPress (screen.gameObject, screen.moreAppsClicked, screen.mainMenuClicked, screen.replayClicked);
		// The failed screen shows the selected level itself, with its sprite at index 1.
		Assert.Equal ("L E V E L: 2", screen.levelNumber.text);
		Assert.Same (screen.levelSprites [1], screen.levelImage.sprite);
	}
}
