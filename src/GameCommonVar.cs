/*
 * Gives scripts one place to find the scene's shared objects. The LevelInfo, GameManager and
 * InsertAdSelf are found by type search, the camera and the character by path or name, and the ad
 * setting comes from a JSON file in the streaming assets folder.
 */
using System.IO;
using UnityEngine;

public static class GameCommonVar {

	public static LevelInfo getLevelInfo () {
		return (LevelInfo) Object.FindObjectOfType(typeof(LevelInfo));
	}

	public static GameManager getGameManager () {
		return (GameManager) Object.FindObjectOfType(typeof(GameManager));
	}

	public static InsertAdSelf getSelfInsertAd () {
		return (InsertAdSelf) Object.FindObjectOfType(typeof(InsertAdSelf));
	}

	public static GameObject getMainCamera () {
		// This is a path from the root, so it only matches a tk2dCamera placed directly under a
		// root named level_base.
		return GameObject.Find("/level_base/tk2dCamera");
	}

	public static GameObject getCharacter () {
		return GameObject.Find("aCharacter");
	}

	public static CharacterHealth getCharacterHealth () {
		return getCharacter().GetComponent<CharacterHealth>();
	}

	//null when the game ships no ad setting
	public static SettingJsonUtil getAdJsonUtil () {
		string path = Path.Combine(Application.streamingAssetsPath, "ad_setting.json");
		if (!File.Exists(path)) {
			return null;
		}
		// Each call builds a new SettingJsonUtil, which also replaces the static value that
		// getRemaining reports.
		return new SettingJsonUtil(File.ReadAllText(path));
	}
}
