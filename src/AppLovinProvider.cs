/*
 * Adapts the AppLovin SDK to the mediator's interstitial and video interfaces. The constructor
 * initializes the SDK, creates a listener object and registers its name with the SDK, then routes
 * the listener's events. Interstitial display and hide pause and resume the game and complete the
 * pending show callback. Video begin, stop and reward approval are raised again as VideoStarted,
 * VideoFinished and VideoResult.
 */
using System;
using ChartboostSDK;
using UnityEngine;
using Object = UnityEngine.Object;

public class AppLovinProvider : IAdProvider, IInterstitialProvider, IVideoProvider
{
    public event EventHandler<EventArgs> VideoStarted;
    public event EventHandler<EventArgs> VideoFinished;
    public event EventHandler<EventArgs> VideoResult;
    
    private const string EVENT_LISTENER_OBJ_NAME = "AppLovinEventListener";
    
    /// <summary>
    /// Non-null only between a successful show request and the hidden event; the display and hide
    /// handlers ignore events outside that window.
    /// </summary>
    private Action<bool> mShowInterstitialCallback;
    
    private bool mIsBannerShown;
    private bool mWaitingBannerDisplayedEvent;
    
    public AppLovinProvider(string sdkKey)
    {
        AppLovin.SetSdkKey(sdkKey);
        AppLovin.InitializeSdk();
        
        var eventListener = new GameObject(EVENT_LISTENER_OBJ_NAME).AddComponent<AppLovinEventListener>();
        eventListener.InterstitialDisplayed += HandleInterstitialDisplayed;
        eventListener.InterstitialHidden += HandleInterstitialHidden;
        eventListener.VideoBegan += HandleVideoBegan;
        eventListener.VideoStopped += HandleVideoStopped;
        eventListener.RewardApproved += HandleRewardApproved;
        
        AppLovin.SetUnityAdListener(EVENT_LISTENER_OBJ_NAME);
    }

    private void HandleInterstitialDisplayed(object sender, EventArgs e)
    {
        if (mShowInterstitialCallback != null)
        {
            // Freezes game time while the interstitial covers the screen.
            Time.timeScale = 0;
        }
    }
    
    /// <summary>
    /// Reports success only once the ad is hidden, then resumes time and clears the callback so a
    /// later hide does nothing.
    /// </summary>
    private void HandleInterstitialHidden(object sender, EventArgs e)
    {
        if (mShowInterstitialCallback != null)
        {
            mShowInterstitialCallback(true);
            mShowInterstitialCallback = null;

            Time.timeScale = 1;
        }
    }
	
	public bool IsInterstitialCached()
	{
		return AppLovin.HasPreloadedInterstitial();
	}
	
    public void CacheInterstitial()
    {
        if (!IsInterstitialCached())
        {
            AppLovin.PreloadInterstitial();
        }
    }
	
	/// <summary>
	/// With no cached ad the callback fails at once, which lets the mediator move on to the next
	/// provider.
	/// </summary>
	public void ShowInterstitial(Action<bool> callback)
	{
        if (IsInterstitialCached())
        {
            mShowInterstitialCallback = callback;
            AppLovin.ShowInterstitial();
        }
        else
        {
            callback(false);
        }
	}

    public bool IsVideoCached()
    {
        Debug.Log("IsAppLovinVideoCached: " + AppLovin.IsIncentInterstitialReady());
        return AppLovin.IsIncentInterstitialReady();
    }

    public void CacheVideo()
    {
        if (!IsVideoCached())
        {
            AppLovin.LoadRewardedInterstitial();
        }
    }

    public void ShowVideo()
    {
        if (IsVideoCached())
        {
            AppLovin.ShowRewardedInterstitial();
        }
    }

    private void HandleVideoBegan(object sender, EventArgs e)
    {
        if (VideoStarted != null)
        {
            VideoStarted(this, EventArgs.Empty);
        }
    }

    private void HandleVideoStopped(object sender, EventArgs e)
    {
        if (VideoFinished != null)
        {
            VideoFinished(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Only approved rewards raise VideoResult, and always with success true.
    /// </summary>
    private void HandleRewardApproved(object sender, EventArgs e)
    {
        if (VideoResult != null)
        {
            VideoResult(this, new AdsMediator.VideoResultEventArgs(true));
        }
    }


    /// <summary>
    /// Fixed values; the mediator shuffles its interstitial and video lists randomly instead of
    /// sorting them by these.
    /// </summary>
    public int GetInterstitialPriority()
    {
        return 1;
    }

    public int GetVideoPriority()
    {
        return 1;
    }
}
