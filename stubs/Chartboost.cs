// Stand-in for the Chartboost SDK, an ad service: it keeps which locations were cached and shown.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static readonly List<CBLocation> cached = new List<CBLocation>();
		public static readonly List<CBLocation> shown = new List<CBLocation>();

		public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
		public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

		public static void showInterstitial(CBLocation location)
		{
			cached.Remove(location);
			shown.Add(location);
			Debug.Log("Chartboost shows an interstitial");
		}
	}
}
