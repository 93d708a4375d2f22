// Plain stand-ins for the ad services (AdMob, Chartboost, Unity Ads): they print what they are
// asked. An interstitial is cached as soon as it is asked for; a Unity ad is ready once initialised.
using System.Collections.Generic;
using UnityEngine;

public enum AdMobBanner { Banner }

public enum AdMobLocation { TopCenter, BottomCenter }

public static class AdMob {
	public static void init (string publisherId, string otherPublisherId) { Debug.Log("AdMob: init"); }
	public static void setTestDevices (string[] devices) { Debug.Log("AdMob: test devices " + string.Join(",", devices)); }
	public static void createBanner (AdMobBanner size, AdMobLocation location) { Debug.Log("AdMob: banner " + size + " at " + location); }
	public static void destroyBanner () { Debug.Log("AdMob: banner removed"); }
}

public static class Chartboost {
	static readonly HashSet<string> cached = new HashSet<string>();

	public static void init (string appId, string appSignature, string otherAppId, string otherAppSignature, bool autoCache) { Debug.Log("Chartboost: init"); }

	public static void cacheInterstitial (string location) {
		Debug.Log("Chartboost: cache " + location);
		cached.Add(location);
	}

	public static bool hasCachedInterstitial (string location) { return cached.Contains(location); }

	public static void showInterstitial (string location) {
		Debug.Log("Chartboost: interstitial " + location);
		cached.Remove(location);
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;

		public static int availableCount { get { return initialized ? 1 : 0; } }

		public static void Initialize (string gameId, string otherGameId) {
			Debug.Log("Unity Ads: init");
			initialized = true;
		}

		public static void Show () { Debug.Log("Unity Ads: show"); }
	}
}
