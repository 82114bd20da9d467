using UnityEngine;

// What the Unity player does for every test: a new scene, fresh saved data, and objects at scene paths.
static class World
{
	public static void NewScene(string level = "castle")
	{
		Application.LoadLevel(level);
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Time.timeScale = 1;
		DialogHelper.isShowing = false;
		GameManager.s_GamePauseArg.Pause = false;
	}

	// An inactive object under parent (a root when null), to be activated once its fields are set.
	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	// A level_base with LevelInfo and GameManager, active.
	public static GameManager Level(int levelNum)
	{
		GameObject levelBase = Make("level_base");
		levelBase.AddComponent<LevelInfo>().levelNum = levelNum;
		GameManager gm = levelBase.AddComponent<GameManager>();
		levelBase.SetActive(true);
		return gm;
	}

	public static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
			Engine.Tick(seconds);
	}
}
