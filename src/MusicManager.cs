using UnityEngine;

public class MusicManager : MonoBehaviour {

	// Plays the background music unless it is already playing.
	public void resumeMusic () {
		AudioSource music = GetComponent<AudioSource> ();
		if (!music.isPlaying) {
			music.Play ();
		}
	}
}
