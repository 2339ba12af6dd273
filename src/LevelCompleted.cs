/*
 * Runs the level-complete screen: it unlocks the next level in PlayerPrefs, shows that level's
 * number and picture, shows interstitials, and sends the buttons to scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCompleted : MonoBehaviour {

	public Text rewardText;
	private int levelCleared;

	public Image levelImage;
	public Sprite[] levelSprites;

	// Use this for initialization
	void Start () {
		GameObject.Find ("MusicManager").GetComponent<MusicManager>().resumeMusic();
		// With levelSelected at 3, the text reads "L E V E L: 4", level4Locked is set to 0 and
		// sprite index 3 is shown. So levelSprites needs an entry for each next level.
		levelCleared = PlayerPrefs.GetInt ("levelSelected");
		rewardText.text = "L E V E L: " + (levelCleared + 1);
		levelCleared = levelCleared + 1;
		PlayerPrefs.SetInt ("level" + levelCleared + "Locked", 0);
		PlayerPrefs.Save ();

		levelImage.sprite = levelSprites [levelCleared - 1];
		GameObject.Find ("CrossPromotion").GetComponent<CrossPromotion> ().showCPInterstatial ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd();
	}//End Start()

	public void mainMenuClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel (0);
	}

	public void replayClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		Application.LoadLevel (1);
	}

	public void moreAppsClicked() {
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showMoreApps ();
	}

	public void nextMissionClicked() {
		// The incremented level is capped at 15 before it is saved as the new levelSelected and
		// scene 1 is loaded.
		if (levelCleared > 15) {
			levelCleared = 15;
		}
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().playSound ();
		PlayerPrefs.SetInt ("levelSelected", levelCleared);
		PlayerPrefs.Save ();
		Application.LoadLevel (1);
	}

}
