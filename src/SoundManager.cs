using UnityEngine;

public class SoundManager : MonoBehaviour {

	// Plays the button click.
	public void playSound () {
		GetComponent<AudioSource> ().Play ();
	}
}
