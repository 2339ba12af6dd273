/*
 * Uses the same trigger logic as the car checkpoint, but for the object named
 * "passenger_airliner_a320". Normal checkpoints advance GameLogic and then vanish, and the final
 * one starts GameLogic's win coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointManager : MonoBehaviour {

	public bool isNormalCheckpoint = false;
	public bool isFinalCheckpoint = false;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "passenger_airliner_a320") {
			if (isNormalCheckpoint) {
				GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().GetNextCheckpoint ();
				Destroy (this.gameObject);
			} else if (isFinalCheckpoint) {
				// The coroutine is started on this component, so it stops if this checkpoint's
				// object is destroyed or deactivated.
				StartCoroutine (GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().WinGame ());
			}
		}
	}
}
