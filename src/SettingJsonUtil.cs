/*
 * Parses the ad setting JSON into a dictionary and answers string keys from it. Building one also
 * stores its remaining value in a static field, which getRemaining returns.
 */
using System;
using System.Collections.Generic;

public class SettingJsonUtil {
	public enum AdType { admob, chartboost, facebook, none }

	static string sRemaining = "";
	Dictionary<string, object> setting;

	public SettingJsonUtil (string json) {
		setting = Facebook.MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
		sRemaining = getString("remaining");
	}

	string getString (string key) {
		object value;
		// A missing key, a value that is not a string, or JSON that did not parse to an object all
		// give an empty string.
		if (setting != null && setting.TryGetValue(key, out value) && value is string) {
			return (string) value;
		}
		return "";
	}

	public AdType getAdType () {
		string type = getString("ad_type");
		// The name must match the enum exactly, so "admob" gives admob, while an empty or unknown
		// name gives none.
		return Enum.IsDefined(typeof(AdType), type) ? (AdType) Enum.Parse(typeof(AdType), type) : AdType.none;
	}

	//the ad network to fall back on, from the last setting read
	public static string getRemaining () {
		return sRemaining;
	}
}
