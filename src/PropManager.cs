using UnityEngine;

public static class PropManager {
	public enum PropType { noad, diamond }

	//set only by a purchase
	public static int getBuyPropCount (PropType type) {
		return PlayerPrefs.GetInt("prop_buy_" + type, 0);
	}

	public static int getTotalPropCount (PropType type) {
		return PlayerPrefs.GetInt("prop_total_" + type, 0);
	}

	public static void addProp (PropType type, int num) {
		PlayerPrefs.SetInt("prop_total_" + type, getTotalPropCount(type) + num);
	}

	//takes num diamonds only when there are enough
	public static bool costDiamond (int num) {
		if (getTotalPropCount(PropType.diamond) < num) {
			return false;
		}
		addProp(PropType.diamond, -num);
		return true;
	}
}
