// Stand-in for the Chartboost SDK (ChartboostSDK): a local ad service. Caching a location makes its ad
// available; showing it plays it at once and raises the events the SDK raises while the player watches
// and closes it. Nothing is fetched: showing a location that holds no cached ad fails to load.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		NoAdFound = 6
	}

	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string mName;

		private CBLocation(string name)
		{
			mName = name;
		}

		public override string ToString()
		{
			return mName;
		}
	}

	public class Chartboost : MonoBehaviour
	{
		private static readonly HashSet<string> sCachedInterstitials = new HashSet<string>();
		private static readonly HashSet<string> sCachedRewardedVideos = new HashSet<string>();

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation> didDisplayRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		// The SDK starts with its object: nothing cached yet.
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
			sCachedInterstitials.Clear();
			sCachedRewardedVideos.Clear();
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return sCachedInterstitials.Contains(location.ToString());
		}

		public static void cacheInterstitial(CBLocation location)
		{
			sCachedInterstitials.Add(location.ToString());
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!sCachedInterstitials.Remove(location.ToString()))
			{
				if (didFailToLoadInterstitial != null)
				{
					didFailToLoadInterstitial(location, CBImpressionError.NoAdFound);
				}
				return;
			}
			if (didDismissInterstitial != null)
			{
				didDismissInterstitial(location);
			}
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			return sCachedRewardedVideos.Contains(location.ToString());
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			sCachedRewardedVideos.Add(location.ToString());
		}

		// The video is watched to its end: displayed, completed (reward 1), closed.
		public static void showRewardedVideo(CBLocation location)
		{
			if (!sCachedRewardedVideos.Remove(location.ToString()))
			{
				Debug.LogWarning("Chartboost: no rewarded video cached at " + location);
				return;
			}
			if (didDisplayRewardedVideo != null)
			{
				didDisplayRewardedVideo(location);
			}
			if (didCompleteRewardedVideo != null)
			{
				didCompleteRewardedVideo(location, 1);
			}
			if (didCloseRewardedVideo != null)
			{
				didCloseRewardedVideo(location);
			}
		}
	}
}
