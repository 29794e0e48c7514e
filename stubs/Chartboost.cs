// Stand-in for the Chartboost SDK: not the SDK. While online it caches a rewarded video when asked
// and shows an interstitial or a rewarded video at once (loading it on demand), reports how it
// ended, and prints "[ads] …". Offline nothing loads.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() => "Default";
	}

	public static class Chartboost
	{
		static bool videoCached;
		/// <summary>A test's own switch: the next rewarded video is closed before its end.</summary>
		public static bool closeVideoEarly;

		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didFailToLoadRewardedVideo;

		static Chartboost() => Engine.ResetHooks += () =>
		{
			videoCached = closeVideoEarly = false;
			didCompleteRewardedVideo = null;
			didDismissRewardedVideo = null;
			didFailToLoadRewardedVideo = null;
		};

		public static void cacheInterstitial(CBLocation location)
		{
			if (Engine.Online) Engine.Print("[ads] interstitial cached");
		}

		public static void showInterstitial(CBLocation location) =>
			Engine.Print(Engine.Online ? "[ads] interstitial shown" : "[ads] interstitial failed to load: offline");

		public static void cacheRewardedVideo(CBLocation location)
		{
			if (!Engine.Online) return;
			videoCached = true;
			Engine.Print("[ads] rewarded video cached");
		}

		public static bool hasRewardedVideo(CBLocation location) => videoCached && Engine.Online;

		public static void showRewardedVideo(CBLocation location)
		{
			if (!Engine.Online)
			{
				Engine.Print("[ads] rewarded video failed to load: offline");
				didFailToLoadRewardedVideo?.Invoke(location);
				return;
			}
			bool toEnd = !closeVideoEarly;
			closeVideoEarly = false;
			Engine.Print(toEnd ? "[ads] rewarded video watched to the end" : "[ads] rewarded video closed early");
			if (toEnd) didCompleteRewardedVideo?.Invoke(location, 5);
			didDismissRewardedVideo?.Invoke(location);
		}
	}
}
