using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the airliner from the throttle slider and steering values: forward speed, gravity
/// switching by speed band, steering, crash checks and the airspeed and altitude readouts.
/// </summary>
public class FlightSystem : MonoBehaviour {

	[HideInInspector]
	public float xValue = 0f;
	[HideInInspector]
	public float yValue = 0f;

	public bool onGround = true;

	[HideInInspector]
	public bool throttlePressed = false;

	private float currentSliderValue;
	private float previousSliderValue;
	private bool speedUp = false;
	private bool speedDown = false;

	public GameObject airplane;
	public float airplaneSpeed;
	private float airplanePreviousSpeed = 0;

	private float originalXAngle = 0;
	private float originalYAngle = 0;
	private float originalZAngle = 0;

	private float planeRotation = 0.5f;

	public Slider throttle;

	[Header("Adjustable Settings")]
	public float airplaneMaxSpeed;		//You can adjust this on the inspector to change the max speed of the plane
	public float airplaneBrakeForce;	//You can adjust this on the inspector to adjust the slowdown that occurs when you reduce the throttle
	public string runwayName;			//Makes sure your runway object has a distinctive name

	public Text airspeedText;			//Grabs the text component that lists the airspeed
	public Text altitudeText;			//Grabs the text component that lists the altitude
	public bool landingGearBoolean = true;
	private bool runwayCollisionBoolean = false;
	public GameObject engineSound;

	void Start () {

		throttlePressed = false;

		originalXAngle = airplane.transform.localEulerAngles.x;
		originalYAngle = airplane.transform.localEulerAngles.y;
		originalZAngle = airplane.transform.localEulerAngles.z;

		// Only slider changes update speedUp/speedDown. A throttle left untouched keeps the last
		// direction.
		throttle.onValueChanged.AddListener((float a) => {ValueChangeCheck();});

	}

	void Update () {

		// Engine pitch follows throttle directly, so throttle 0 gives pitch 0.
		engineSound.GetComponent<AudioSource> ().pitch = throttle.value;

		// if the speed is below the max speed
		if (airplaneSpeed < airplaneMaxSpeed && airplaneSpeed < airplaneMaxSpeed * throttle.value && speedUp) {
			// Adds a fixed amount every frame, with no deltaTime: throttle 0.5 adds 0.05 per
			// frame.
			airplaneSpeed += throttle.value * 0.1f;
		} 
		// otherwise if the plane is above the throttle speed and is currently decelerating
		else if (speedDown && airplaneSpeed > airplaneMaxSpeed * throttle.value && airplaneSpeed > 0f) {
			airplaneSpeed -= airplaneBrakeForce;
			//if the plane is in mid air and the speed is below 35%, limit it to 35%
			if (airplaneSpeed <= (airplaneMaxSpeed * .35f) && !onGround) {
				// In the air the plane never slows below 35% of max speed: max 100 floors at 35.
				airplaneSpeed = airplaneMaxSpeed * .35f;
			}
		}

		// If the plane has reached minimum speed
		if (!onGround && airplaneSpeed < airplaneMaxSpeed * .4f) {
			// Gravity turns on below 40% and off at 70% or more. Between those it keeps its last
			// state.
			airplane.GetComponent<Rigidbody> ().useGravity = true;
		}
		// so when the plane goes to 0, it will be set to 0.
		if (airplaneSpeed < 0f && onGround) {
			airplaneSpeed = 0f;
		}
		if (airplaneSpeed >= airplaneMaxSpeed * .7f) {
			airplane.GetComponent<Rigidbody> ().useGravity = false;
		}

		//Actual flying. We take airplaneSpeed divided by airplaneMaxSpeed to get a value between 0 and 1
		float rotationFactor = airplaneSpeed / airplaneMaxSpeed ;

		// Applies the movement forward (Z axis forward).
		airplane.transform.Translate (Vector3.forward * Time.deltaTime * airplaneSpeed);

		// If the plane is flying, then it can rotate.
		if (airplaneSpeed >= airplaneMaxSpeed * .7f || !onGround) {
			// If the player is giving no steering input
			if(xValue == 0 && yValue == 0){ 

				// Slowly reset the rotation back to level flight
				airplane.transform.rotation = Quaternion.RotateTowards(airplane.transform.rotation,
					Quaternion.Euler( new Vector3 (0f, airplane.transform.localEulerAngles.y, 0)), 
					/* Speed at which to rotate*/ Time.deltaTime * 5f);


			}else{

				float tempYAngle = 0;

				//Change the Y angle value when steering left and right
				tempYAngle = -(xValue * .8f);


				// Pitch and roll scale with speed/max speed, so at half speed they change half as
				// fast.
				airplane.transform.localEulerAngles = new Vector3(airplane.transform.localEulerAngles.x + rotationFactor * yValue, //Changes the X angle depending on the up/down (vertical) input
					airplane.transform.localEulerAngles.y + tempYAngle, //Changes the Y angle depending on the left/right (horizontal) input
					airplane.transform.localEulerAngles.z + rotationFactor * xValue);  //Changes the Z angle depending on the left/right (horizontal) input

			}//End Else if(xValue==0 && yValue==0)

		}

		// While airborne this band overrides the ones above, switching at 50%. At exactly half,
		// neither branch runs.
		if (!onGround && airplaneSpeed < (airplaneMaxSpeed / 2)) {
			airplane.GetComponent<Rigidbody>().useGravity = true;
		} else if (!onGround && airplaneSpeed > (airplaneMaxSpeed / 2)) {
			airplane.GetComponent<Rigidbody>().useGravity = false;
		}

		// The cast binds before the multiply: speed 12.7 shows 12 * 4 = 48.
		airspeedText.text = "AIRSPEED: " + ((int)airplaneSpeed * 4).ToString ();
		altitudeText.text = "ALTITUDE: " + ((int)GetAltitude()).ToString ();

	} //End of update method

	/// <summary>
	/// An equal value counts as slowing down, because only a strict rise sets speedUp.
	/// </summary>
	public void ValueChangeCheck()
	{
		// Grabs the current value of slider
		currentSliderValue = throttle.value;

		if (currentSliderValue > previousSliderValue) {
			speedUp = true;
			speedDown = false;
		} else {
			speedUp = false;
			speedDown = true;
		}

		previousSliderValue = currentSliderValue;
	}

	void OnCollisionEnter(Collision col) {

		Debug.Log (col.gameObject.name);

		// Any contact while airborne with the gear up is a crash, whatever was hit.
		if (!onGround && !landingGearBoolean) {
			StartCoroutine(GameObject.Find("ScriptManager").GetComponent<GameLogic>().LoseGame());
			GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().Explode ();
		}
			
		if (col.gameObject.name == runwayName) {
			runwayCollisionBoolean = true;
		}

		// While the plane is on the runway, terrain contact does not count as a crash. Leaving the
		// runway resets this flag.
		if (runwayCollisionBoolean == false) {
			if (!onGround && landingGearBoolean && col.gameObject.name == "Terrain") {
				StartCoroutine (GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().LoseGame ());
				GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().Explode ();
			}
		} else if (col.gameObject.name != runwayName) {
			return;
		}

	}//End OnCollsionEnter

	void OnCollisionExit(Collision col) {
		if (col.gameObject.name == runwayName) {
			// Leaving the runway marks the plane airborne. Nothing here sets onGround back to
			// true.
			onGround = false;
			runwayCollisionBoolean = false;
		}
	}

	public void LandingGearButtonPressed () {

		if (landingGearBoolean) {
			landingGearBoolean = false;
		} else if (!landingGearBoolean) {
			landingGearBoolean = true;
		}

	}//End LandingGearButtonPressed

	public void OnTriggerEnter(Collider other) {

		if (other.gameObject.name == "CrashTrigger") {
			StartCoroutine(GameObject.Find("ScriptManager").GetComponent<GameLogic>().LoseGame());
			GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().Explode ();
		}

	}//End OnTriggerEnter

	public float GetAltitude() {
		// World height is converted to feet and then shifted down by 656, so the result can be
		// negative.
		return (this.gameObject.transform.position.y * Conversions.MetersToFeet) - 656f;
	}
	
} //End Class
