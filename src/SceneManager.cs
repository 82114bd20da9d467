using System;

// This class provides a static interface to the Scene Manager
public class SceneManager : UnityEngine.MonoBehaviour {

	public static SceneName getScene(string sceneName)
	{
		if(sceneName.Equals(SceneName.clear_sky.ToString())){
			return SceneName.clear_sky;
		}else if (sceneName.Equals(SceneName.castle.ToString())){
			return SceneName.castle;

		}else {
			return SceneName.comingsoon;
		}
	}
	
	public static string GetSceneName(int order)
	{
		return Enum.GetName(typeof(SceneName), order);
	}
	
}
