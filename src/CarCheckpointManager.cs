/*
 * Reacts when the object named "MainBody Mesh" enters this trigger, and reports progress to the
 * GameLogic found on "ScriptManager".
 */
using UnityEngine;
using UnityEngine.UI;

public class CarCheckpointManager : MonoBehaviour {

	public bool isNormalCheckpoint = false;
	public bool isFinalCheckpoint = false;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}

	public void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "MainBody Mesh") {
			// If both flags are set, the normal branch wins. Destroying this checkpoint afterwards
			// stops it from counting twice.
			if (isNormalCheckpoint) {
				GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().GetNextCheckpoint ();
				Destroy (this.gameObject);
			} else if (isFinalCheckpoint) {
				StartCoroutine (GameObject.Find ("ScriptManager").GetComponent<GameLogic> ().WinGame ());
			}
		}
	}
}
