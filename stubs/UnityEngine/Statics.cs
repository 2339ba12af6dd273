// Stand-in for the Unity engine: input, time, logging, level loading and saved settings, with only
// what the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Input {
		public static int touchCount;
	}

	public static class Time {
		public static float deltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; private set; }

		// Unloads the scene: every object not kept by DontDestroyOnLoad is destroyed.
		public static void LoadLevel (int index) {
			foreach (GameObject g in GameObject.scene.Where (g => !g.kept).ToList ()) {
				Object.DestroyImmediate (g);
			}
			loadedLevel = index;
		}

		// As in a stand-alone build, every level is on disk.
		public static float GetStreamProgressForLevel (int index) {
			return 1f;
		}
	}

	// Kept in memory.
	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int> ();

		public static bool HasKey (string key) {
			return values.ContainsKey (key);
		}

		public static int GetInt (string key) {
			return values.GetValueOrDefault (key);
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
		}

		public static void Save () {
		}

		public static void DeleteAll () {
			values.Clear ();
		}
	}
}
