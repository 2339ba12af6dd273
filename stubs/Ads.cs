// Stand-in for the ad services, not rebuilt: each call logs what would be shown.
using UnityEngine;

public class AdsInappManager : MonoBehaviour {
	public void showInterstitialAd () {
		Debug.Log ("Ad: interstitial shown");
	}

	public void showMoreApps () {
		Debug.Log ("Ad: more apps page shown");
	}
}

public class CrossPromotion : MonoBehaviour {
	public void showCPInterstatial () {
		Debug.Log ("Ad: cross-promotion interstitial shown");
	}
}
