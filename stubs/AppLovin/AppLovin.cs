// Stand-in for the AppLovin SDK plug-in: a local ad service. Once the SDK is initialized with a key,
// preloading makes an ad ready; showing it plays it at once. Its events go, as the SDK sends them, by
// name to the listener object set with SetUnityAdListener (its onAppLovinEventReceived(string) method);
// with no such active object nobody hears them. Nothing is fetched.
using System.Reflection;
using UnityEngine;

public static class AppLovin
{
	private static string sSdkKey;
	private static bool sInitialized;
	private static string sListenerName;
	private static bool sInterstitialReady;
	private static bool sRewardedReady;

	public static void SetSdkKey(string sdkKey)
	{
		sSdkKey = sdkKey;
	}

	public static void InitializeSdk()
	{
		sInitialized = !string.IsNullOrEmpty(sSdkKey);
		sInterstitialReady = false;
		sRewardedReady = false;
	}

	public static void SetUnityAdListener(string gameObjectToNotify)
	{
		sListenerName = gameObjectToNotify;
	}

	public static bool HasPreloadedInterstitial()
	{
		return sInterstitialReady;
	}

	public static void PreloadInterstitial()
	{
		sInterstitialReady = sInitialized;
		Send(sInitialized ? "LOADEDINTER" : "LOADINTERFAILED");
	}

	public static void ShowInterstitial()
	{
		if (sInterstitialReady)
		{
			sInterstitialReady = false;
			Send("DISPLAYEDINTER");
			Send("HIDDENINTER");
		}
	}

	public static bool IsIncentInterstitialReady()
	{
		return sRewardedReady;
	}

	public static void LoadRewardedInterstitial()
	{
		sRewardedReady = sInitialized;
		Send(sInitialized ? "LOADEDREWARDED" : "LOADREWARDEDFAILED");
	}

	// The video is watched to its end, then the reward is approved.
	public static void ShowRewardedInterstitial()
	{
		if (sRewardedReady)
		{
			sRewardedReady = false;
			Send("VIDEOBEGAN");
			Send("VIDEOSTOPPED");
			Send("REWARDAPPROVED");
		}
	}

	private static void Send(string eventName)
	{
		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo method = behaviour.GetType().GetMethod("onAppLovinEventReceived", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (behaviour.name == sListenerName && method != null)
			{
				method.Invoke(behaviour, new object[] { eventName });
			}
		}
	}
}
