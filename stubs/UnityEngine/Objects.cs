// Stand-in for the Unity engine: the scene's objects and scripts, with only what the game's scripts,
// the example and the tests call. No physics, rendering or frame loop: the host calls the scripts.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Acts at once in this stub, unlike Unity, where Destroy takes effect at the end of the
		/// frame.
		/// </summary>
		public static void Destroy (Object o) {
			DestroyImmediate (o);
		}

		public static void DestroyImmediate (Object o) {
			GameObject g = (GameObject)o;
			GameObject.scene.Remove (g);
			g.SendMessage ("OnDestroy");
			g.destroyed = true;
		}

		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}

		/// <summary>
		/// Hidden objects are returned too here, unlike Unity, whose FindObjectsOfType skips
		/// inactive ones by default.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object {
			return GameObject.scene.OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal bool kept;
		List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public static GameObject Find (string name) {
			return scene.Find (g => g.name == name && g.activeSelf);
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T { gameObject = this };
			components.Add (c);
			Call (c, "Awake", null);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Showing a hidden object starts its scripts, as a panel's script starts when it first shows.
		public void SetActive (bool value) {
			bool show = value && !activeSelf;
			activeSelf = value;
			if (show) {
				SendMessage ("Start");
			}
		}

		public void SendMessage (string method, object argument = null) {
			if (destroyed) {
				return;
			}
			foreach (Component c in components.ToList ()) {
				Call (c, method, argument);
			}
		}

		static void Call (Component c, string method, object argument) {
			MethodInfo m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// An object with no receiver for the message gets no error here, unlike Unity, whose
			// SendMessage reports one by default.
			if (m != null) {
				m.Invoke (c, m.GetParameters ().Length == 0 ? null : new [] { argument });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		// No frame clock: the coroutine runs through at once, its waits passed over.
		public void StartCoroutine (IEnumerator routine) {
			while (routine.MoveNext ()) {
			}
		}
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioSource : Component {
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Sprite : Object {
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) {
		}
	}

	public class HideInInspector : System.Attribute {
	}

	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute (string header) {
		}
	}
}
