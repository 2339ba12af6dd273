// Stand-in for the Unity engine's UI: text, image and slider, with only what the game's scripts call.
using System;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Slider : Component {
		public class SliderEvent {
			internal Action<float> listeners = delegate { };

			public void AddListener (Action<float> listener) {
				listeners += listener;
			}
		}

		public readonly SliderEvent onValueChanged = new SliderEvent ();
		float current;

		// Setting a different value calls the listeners with it.
		public float value {
			get { return current; }
			set {
				if (value != current) {
					current = value;
					onValueChanged.listeners (value);
				}
			}
		}
	}
}
