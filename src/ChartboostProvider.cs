/*
 * Adapts the Chartboost SDK to the interstitial and video interfaces, using its default location.
 * The constructor adds the Chartboost component to a new GameObject and subscribes to the SDK's
 * static events. A failed interstitial load or a dismissal completes the pending show callback.
 * Rewarded video display, close and completion are raised again as VideoStarted, VideoFinished and
 * VideoResult.
 */
using System;
using ChartboostSDK;
using UnityEngine;
using Object = UnityEngine.Object;

public class ChartboostProvider : IAdProvider, IInterstitialProvider, IVideoProvider
{
    public event EventHandler<EventArgs> VideoStarted;
    public event EventHandler<EventArgs> VideoFinished;
    public event EventHandler<EventArgs> VideoResult;

    private static readonly CBLocation DEFAULT_LOCATION = CBLocation.Default;

    /// <summary>
    /// Holds the callback of the interstitial being shown; the first of failure or dismissal
    /// answers and clears it, so only one answer is delivered.
    /// </summary>
    private Action<bool> mShowCallback;


    /// <summary>
    /// The handlers are attached to static SDK events, so they run for every event the SDK raises,
    /// whichever call triggered it.
    /// </summary>
    public ChartboostProvider()
    {
        var cbGameObject = new GameObject("ChartboostGameobject");
        cbGameObject.AddComponent<Chartboost>();

        Chartboost.didFailToLoadInterstitial += HandleDidFailToLoadInterstitialEvent;
        Chartboost.didDismissInterstitial += HandleDidDismissnterstitialEvent;
        
        Chartboost.didDisplayRewardedVideo += HandleDidDisplayRewardedVideo;
        Chartboost.didCloseRewardedVideo += HandleDidCloseRewardedVideo;
        Chartboost.didCompleteRewardedVideo += HandleDidCompleteRewardedVideo;
    }

    private void HandleDidFailToLoadInterstitialEvent(CBLocation location, CBImpressionError error)
    {
        if (mShowCallback != null)
        {
            mShowCallback(false);
            mShowCallback = null;
        }
    }

    private void HandleDidDismissnterstitialEvent(CBLocation location)
    {
        if (mShowCallback != null)
        {
            mShowCallback(true);
            mShowCallback = null;
        }
    }

	public bool IsInterstitialCached()
	{
		return Chartboost.hasInterstitial(DEFAULT_LOCATION);
	}
	
    public void CacheInterstitial()
    {
        if (!IsInterstitialCached())
        {
            Chartboost.cacheInterstitial(DEFAULT_LOCATION);
        }
    }
	
	/// <summary>
	/// Fails at once when nothing is cached; otherwise the answer comes later from the dismiss or
	/// load-failure handler.
	/// </summary>
	public void ShowInterstitial(Action<bool> callback)
	{
        if (IsInterstitialCached())
        {
            mShowCallback = callback;
			Chartboost.showInterstitial(DEFAULT_LOCATION);
        }
        else
        {
            callback(false);
        }
	}

    public bool IsVideoCached()
    {
        return Chartboost.hasRewardedVideo(DEFAULT_LOCATION);
    }

    public void CacheVideo()
    {
        if (!IsVideoCached())
        {
            Chartboost.cacheRewardedVideo(DEFAULT_LOCATION);
        }
    }

    public void ShowVideo()
    {
        if (IsVideoCached())
        {
            Chartboost.showRewardedVideo(DEFAULT_LOCATION);
        }
    }

    private void HandleDidDisplayRewardedVideo(CBLocation location)
    {
        if (VideoStarted != null)
        {
            VideoStarted(this, EventArgs.Empty);
        }
    }

    private void HandleDidCloseRewardedVideo(CBLocation location)
    {
        if (VideoFinished != null)
        {
            VideoFinished(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// completionStatus is not inspected; every completion is reported as success.
    /// </summary>
    private void HandleDidCompleteRewardedVideo(CBLocation location, int completionStatus)
    {
        if (VideoResult != null)
        {
            VideoResult(this, new AdsMediator.VideoResultEventArgs(true));
        }
    }

    public int GetInterstitialPriority()
    {
        return 1;
    }

    public int GetVideoPriority()
    {
        return 3;
    }
}
