/*
 * Keeps one object alive across scene loads and seeds the level lock flags in PlayerPrefs while
 * the marker key is absent.
 */
using UnityEngine;

/*
* Singleton implementation
*/
public class GlobalGameObject : MonoBehaviour {

	static GlobalGameObject instance = null;

	void Awake() {
		// A later copy brought in by another scene load is destroyed at once, so only the first
		// instance survives.
		if(instance) {
			DestroyImmediate(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		// After the marker key is saved this block is skipped, so saved progress is kept. A value
		// of 0 means unlocked and 1 means locked, so only level 1 starts open.
		if(!PlayerPrefs.HasKey ("settingsDone1245")) 
		{
			PlayerPrefs.SetInt("settingsDone1245",2000);

			PlayerPrefs.SetInt ("level1Locked", 0);
			PlayerPrefs.SetInt ("level2Locked", 1);
			PlayerPrefs.SetInt ("level3Locked", 1);
			PlayerPrefs.SetInt ("level4Locked", 1);
			PlayerPrefs.SetInt ("level5Locked", 1);
			PlayerPrefs.SetInt ("level6Locked", 1);
			PlayerPrefs.SetInt ("level7Locked", 1);
			PlayerPrefs.SetInt ("level8Locked", 1);
			PlayerPrefs.SetInt ("level9Locked", 1);
			PlayerPrefs.SetInt ("level10Locked", 1);
			PlayerPrefs.Save ();
		}
		DontDestroyOnLoad(this.gameObject);
	}

	void OnDestroy() {
		// Only the registered instance clears the static, so destroying a duplicate leaves the
		// survivor in place.
		if(instance == this) {
			instance = null;
		}
	}
}
