// Stand-in for the tank controller package: the camera and tank hold the values that the sticks
// write; the gun counts and logs its shots.
using UnityEngine;

public class RTCCamera : MonoBehaviour {
	public float horValue;
	public float verValue;
}

public class RTCTankController : MonoBehaviour {
	public float horValue;
	public float verValue;
}

public class RTCTankGunController : MonoBehaviour {
	public int shots;

	public void fireButtonClicked () {
		shots++;
		Debug.Log (gameObject.name + " fires shot " + shots);
	}
}
