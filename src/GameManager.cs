/*
 * Keeps the game's shared switches as statics, set from the level and the device when GameManager
 * wakes. It also keeps a pause flag object, which PauseButton flips together with Time.timeScale.
 */
using UnityEngine;

public class GamePauseArg {
	public bool Pause;
}

public class GameManager : MonoBehaviour {
	public static bool IS_TEACH_SCENE;
	public static bool sIsLowPerformanceDevice;
	public static string s_facebook_link_name = "2D Platform Game";
	public static GamePauseArg s_GamePauseArg = new GamePauseArg();

	public GameObject diamond;
	public int SaveMeTimes;

	void Awake () {
		//the tutorial's level number is negative
		IS_TEACH_SCENE = GameCommonVar.getLevelInfo().levelNum < 0;
		// Devices with less than 1024 MB count as low performance. With the engine's 2048, the
		// flag is false.
		sIsLowPerformanceDevice = SystemInfo.systemMemorySize < 1024;
	}

	public static string getCurrentScene () {
		return Application.loadedLevelName;
	}

	public int getStarCountOfCurrentLevel () {
		// Stars are saved per level under level_star_ plus the level number. Level 0 therefore
		// reads level_star_0 and gives 0 if nothing was saved.
		return PlayerPrefs.GetInt("level_star_" + GameCommonVar.getLevelInfo().levelNum, 0);
	}

	public void shakeDiamond () {
		iTween.ShakePosition(diamond, new Vector3(0.1f, 0.1f, 0), 0.5f);
	}

	//sent by BackButton
	void OnLevelSenseBack () {
		// Inverts the current pause state: when not paused, this call pauses and stops game time.
		PauseButton.togglePauseButton(!s_GamePauseArg.Pause);
	}
}
