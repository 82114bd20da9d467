/*
 * Pausing sets the shared flag and stops game time, and unpausing restores a time scale of 1.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public static void togglePauseButton (bool pause) {
		GameManager.s_GamePauseArg.Pause = pause;
		Time.timeScale = pause ? 0 : 1;
	}
}
