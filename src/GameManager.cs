using UnityEngine;
using System.Collections;


public class GameManager : MonoBehaviour {

	public bool ended;
	public int wood;
	public ArrowScript arrow;
	public UIController uiController;

	// The level ends at once; its screen follows the delay.
	IEnumerator LevelComplete (float delay) {
		ended = true;
		yield return new WaitForSeconds (delay);
		uiController.LevelComplete ();
	}

	IEnumerator LevelFailed (float delay) {
		ended = true;
		yield return new WaitForSeconds (delay);
		uiController.LevelFailed ();
	}
}
