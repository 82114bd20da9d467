/*
 * Routes the game's calls into its Android activity. On Android, the first call looks up
 * UnityPlayer's currentActivity, caches it, and each call then invokes the named Java method on
 * it. On other platforms the void calls only log, IfAndroidAwaysShowBarAD returns false, and
 * getAppPackage returns Application.bundleIdentifier.
 */
using UnityEngine;

//calls the game's Android activity; off Android the calls are only logged
public static class AndroidBridge {
	/// <summary>
	/// Stays null until init first runs on Android. init only fills it while it is null, so the
	/// lookup happens once.
	/// </summary>
	static AndroidJavaObject currentActivity;

	static bool isAndroid () {
		return Application.platform == RuntimePlatform.Android;
	}

	public static void init () {
		if (isAndroid() && currentActivity == null) {
			currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		}
	}

	static void callActivity (string method, params object[] args) {
		if (!isAndroid()) {
			androidLog("AndroidBridge." + method + " is for Android only");
			return;
		}
		// Each call runs init itself, so callers never need to call init first.
		init();
		currentActivity.Call(method, args);
	}

	public static void unityShowBanner () { callActivity("unityShowBanner"); }
	public static void unityHideBanner () { callActivity("unityHideBanner"); }
	public static void unityShowInter () { callActivity("unityShowInter"); }
	public static void unityHideInter () { callActivity("unityHideInter"); }
	public static void unityShowToast (string msg) { callActivity("unityShowToast", msg); }

	public static bool IfAndroidAwaysShowBarAD () {
		if (!isAndroid()) {
			return false;
		}
		init();
		return currentActivity.Call<bool>("IfAndroidAwaysShowBarAD");
	}

	public static string getAppPackage () {
		if (!isAndroid()) {
			return Application.bundleIdentifier;
		}
		init();
		return currentActivity.Call<string>("getPackageName");
	}

	//Debug.Log reaches logcat on Android
	public static void androidLog (string msg) {
		Debug.Log(msg);
	}
}
