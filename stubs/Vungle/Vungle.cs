// Stand-in for the Vungle SDK plug-in: a local ad service. init starts the SDK for the app id of the
// platform, which caches an ad (adPlayableEvent); playing it shows it at once, watched to its end, and
// the SDK caches the next one. Nothing is fetched.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	private static bool sLogEnabled;
	private static bool sInitialized;
	private static bool sAdAvailable;

	public static event Action<bool> adPlayableEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action onAdStartedEvent;
	public static event Action<string> onLogEvent;

	public static void init(string androidAppId, string iosAppId, string winAppId)
	{
		string appId = Application.platform == RuntimePlatform.IPhonePlayer ? iosAppId : androidAppId;
		sInitialized = !string.IsNullOrEmpty(appId);
		sAdAvailable = false;
		Log(sInitialized ? "init " + appId : "init: no app id for " + Application.platform);
		CacheAd();
	}

	public static void setLogEnable(bool enable)
	{
		sLogEnabled = enable;
	}

	public static bool isAdvertAvailable()
	{
		return sAdAvailable;
	}

	public static void playAdWithOptions(Dictionary<string, object> options)
	{
		if (!sAdAvailable)
		{
			Log("playAd: no ad available");
			return;
		}
		sAdAvailable = false;
		if (onAdStartedEvent != null)
		{
			onAdStartedEvent();
		}
		if (onAdFinishedEvent != null)
		{
			onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
		}
		CacheAd();
	}

	public static void onPause()
	{
		Log("onPause");
	}

	public static void onResume()
	{
		Log("onResume");
	}

	private static void CacheAd()
	{
		if (sInitialized)
		{
			sAdAvailable = true;
			if (adPlayableEvent != null)
			{
				adPlayableEvent(true);
			}
		}
	}

	private static void Log(string message)
	{
		if (sLogEnabled && onLogEvent != null)
		{
			onLogEvent(message);
		}
	}
}
