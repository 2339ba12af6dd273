using UnityEngine;

public class Loading : MonoBehaviour {


	// Update is called once per frame
	void Update () {   
		// Waits until scene 2 is fully streamed. timeScale is set to 1 so the new scene does not
		// start paused.
		if (Application.GetStreamProgressForLevel (2) == 1) {
			Time.timeScale = 1;
			Application.LoadLevel (2);
		}
		
	}
}
