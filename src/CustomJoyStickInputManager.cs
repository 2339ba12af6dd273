using UnityEngine;

/// <summary>
/// Routes joystick and button input to the selected tank. tankSelected indexes all three arrays, so
/// they must share length and order.
/// </summary>
public class CustomJoyStickInputManager : MonoBehaviour {

	public GameObject[] rtcCamera;			// Camera where RTCCamera.cs is attached
	public GameObject[] rtcTankController;		// Object where RTCTankController.cs is attached
	public GameObject[] rtcTankGunController;	// Tank gun joystick where RTCTankGunController.cs is attached
	[HideInInspector]
	public int tankSelected;

	// Use this for initialization
	void Start () {


	}
	
	// Update is called once per frame
	void Update () {

		// With no finger on the screen, camera and drive input are zeroed so the tank stops
		// instead of keeping the last joystick value.
		if (Input.touchCount == 0) {
			rtcCamera [tankSelected].GetComponent<RTCCamera> ().horValue = 0.0f;
			rtcCamera [tankSelected].GetComponent<RTCCamera> ().verValue = 0.0f;
			rtcTankController [tankSelected].GetComponent<RTCTankController> ().verValue = 0.0f;
			rtcTankController [tankSelected].GetComponent<RTCTankController> ().horValue = 0.0f;
		}
	
	}//End Update()

	/// <summary>
	/// Releasing the aim stick also zeroes drive input, the same reset as releasing the move stick.
	/// </summary>
	public void aimJoystickReleased() {
		rtcCamera [tankSelected].GetComponent<RTCCamera> ().horValue = 0.0f;
		rtcCamera [tankSelected].GetComponent<RTCCamera> ().verValue = 0.0f;
		rtcTankController [tankSelected].GetComponent<RTCTankController> ().verValue = 0.0f;
		rtcTankController [tankSelected].GetComponent<RTCTankController> ().horValue = 0.0f;
	}//End aimJoyStickReleased()

	public void fireButtonClicked() {
		rtcTankGunController [tankSelected].GetComponent<RTCTankGunController> ().fireButtonClicked ();
	}//End fireButtonClicked()

	public void moveJoystickReleased() {
		rtcCamera [tankSelected].GetComponent<RTCCamera> ().horValue = 0.0f;
		rtcCamera [tankSelected].GetComponent<RTCCamera> ().verValue = 0.0f;
		rtcTankController [tankSelected].GetComponent<RTCTankController> ().verValue = 0.0f;
		rtcTankController [tankSelected].GetComponent<RTCTankController> ().horValue = 0.0f;
	}
}//End Class
