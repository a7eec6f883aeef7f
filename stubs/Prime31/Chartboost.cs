// Stand-in of the Chartboost ad plug-in (not the plug-in's code): no network. With an app id, a
// cache succeeds at once; without one it fails and raises the failure event. Showing prints
// "ad: <what>", and a shown interstitial is then closed as a user would.
using System;
using UnityEngine;

namespace Prime31
{
	public static class Chartboost
	{
		static string appId = string.Empty;
		static bool interstitialCached, rewardedVideoCached;

		public static event Action<string, string> didFailToCacheInterstitialEvent;
		public static event Action<string> didCacheMoreAppsEvent;
		public static event Action<string, string> didFinishInterstitialEvent;

		// The device is Android: the Android app id is the one in use.
		public static void init(string iAndroidAppId, string iAndroidAppSignature, string iIosAppId, string iIosAppSignature, bool iShouldRequestInterstitialsInFirstSession)
		{
			appId = iAndroidAppId;
		}

		public static void cacheInterstitial(string iLocation)
		{
			interstitialCached = appId.Length > 0;
			if (!interstitialCached && didFailToCacheInterstitialEvent != null) didFailToCacheInterstitialEvent(iLocation, "no app id");
		}

		public static bool hasCachedInterstitial(string iLocation) { return interstitialCached; }

		public static void showInterstitial(string iLocation)
		{
			if (!interstitialCached) return;
			interstitialCached = false;
			Host.Print("ad: chartboost interstitial");
			if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(iLocation, "closed");
		}

		public static void cacheMoreApps(string iLocation)
		{
			if (appId.Length > 0 && didCacheMoreAppsEvent != null) didCacheMoreAppsEvent(iLocation);
		}

		public static void showMoreApps(string iLocation) { Host.Print("ad: chartboost more apps"); }
		public static void cacheRewardedVideo(string iLocation) { rewardedVideoCached = appId.Length > 0; }
		public static bool hasCachedRewardedVideo(string iLocation) { return rewardedVideoCached; }
	}
}
