using UnityEngine;
using System.Collections;

/// <summary>
/// Ends the level: the explosion and the level-failed panel on a crash, the level-completed panel
/// at the final checkpoint, and shows the checkpoints one after another.
/// </summary>
public class GameLogic : MonoBehaviour {

	public GameObject airplane;
	public GameObject explosion;
	public GameObject levelCompletedPanel;
	public GameObject levelFailedPanel;
	public GameObject[] checkpoints;	//Only the first one is shown at the start
	private int currentCheckpoint = 0;

	public IEnumerator LoseGame () {
		// Lets the explosion play before the panel shows.
		yield return new WaitForSeconds (2f);
		levelFailedPanel.SetActive (true);
	}//End LoseGame()

	public IEnumerator WinGame () {
		yield return new WaitForSeconds (2f);
		levelCompletedPanel.SetActive (true);
	}//End WinGame()

	public void Explode () {
		explosion.transform.position = airplane.transform.position;
		explosion.SetActive (true);
		airplane.SetActive (false);
	}//End Explode()

	public void GetNextCheckpoint () {
		if (currentCheckpoint + 1 < checkpoints.Length) {
			currentCheckpoint++;
			checkpoints [currentCheckpoint].SetActive (true);
		}
	}//End GetNextCheckpoint()
}
