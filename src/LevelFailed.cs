/*
 * Runs the level-failed screen: it resumes music, shows the current level's number and picture,
 * shows interstitials, and handles the menu, more-apps and replay buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour {

	public Text levelNumber;
	private int level;

	public Image levelImage;
	public Sprite[] levelSprites;


	// Use this for initialization
	void Start () {
		GameObject.Find ("MusicManager").GetComponent<MusicManager>().resumeMusic();
		level = PlayerPrefs.GetInt ("levelSelected");
		levelNumber.text = "L E V E L: " + level;

		// Here levelSelected is used as it is, so it must be 1 or more. A value of 4 shows sprite
		// index 3.
		levelImage.sprite = levelSprites [level-1];
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPInterstatial ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd();
	}

	public void mainMenuClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel (0);
	}

	public void moreAppsClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showMoreApps ();
	}

	public void replayClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		
		// Replay leaves levelSelected unchanged and reloads scene 1.
		Application.LoadLevel (1);
	}
}
