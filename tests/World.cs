using System.Reflection;
using ChartboostSDK;
using Facebook;
using GoogleMobileAds.Api;
using UnityEngine;

// What the Unity player does for every test: a fresh start of the game (saved data and statics as on a new
// install, the stand-ins' records cleared), a new scene, and objects at the paths the scripts look up.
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
		Ad.enableAD = Ad.enableInterstitialAD = true;
		Teach.ResetCurrentTeachType();
		typeof(FaceBookUtil).GetField("s_isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		typeof(AdManager).GetField("s_bannerView", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		AndroidJavaObject.calls.Clear();
		AndroidJavaObject.answers.Clear();
		Chartboost.cached.Clear();
		InterstitialAd.loadFails = false;
		InterstitialAd.shown = 0;
		BannerView.last = null;
		FB.Logout();
		FB.pickedFriends.Clear();
	}

	// A root starts inactive, to be activated once its fields are set; a child is made under parent.
	public static GameObject Make(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent == null)
			go.SetActive(false);
		else
			go.transform.parent = parent.transform;
		return go;
	}

	// level_base with LevelInfo, GameManager and a tk2dCamera child, and whatever add puts on it; active.
	public static GameManager Level(int levelNum, System.Action<GameObject> add = null)
	{
		GameObject levelBase = Make("level_base");
		levelBase.AddComponent<LevelInfo>().levelNum = levelNum;
		GameManager gm = levelBase.AddComponent<GameManager>();
		Make("tk2dCamera", levelBase).AddComponent<Camera>();
		if (add != null)
			add(levelBase);
		levelBase.SetActive(true);
		return gm;
	}

	// aCharacter with its health and HitBox, active; answers the HitBox's collider.
	public static Collider Character()
	{
		GameObject character = Make("aCharacter");
		character.AddComponent<CharacterHealth>();
		Collider hitBox = Make("HitBox", character).AddComponent<Collider>();
		character.SetActive(true);
		return hitBox;
	}

	public static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
			Engine.Tick(seconds);
	}
}
