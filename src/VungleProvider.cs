/*
 * Adapts the Vungle ad SDK to the game's ad and video provider interfaces. The constructor
 * subscribes to the SDK's playable, started, finished and log callbacks, then initializes the SDK
 * with the two platform app ids. Those callbacks are re-raised as the VideoStarted, VideoFinished
 * and VideoResult events. Availability is asked of the SDK on each call, and every show request
 * plays an ad with one fixed options dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VungleProvider : IAdProvider, IVideoProvider
{
    private Dictionary<string, object> mShowOptions;
    public event EventHandler<EventArgs> VideoStarted;

    public event EventHandler<EventArgs> VideoFinished;

    public event EventHandler<EventArgs> VideoResult;

    private bool mIsAdCached = false;
    public VungleProvider(string androidAppId, string iosAppId)
    {
        // Built once and passed to every ShowVideo call, so each ad shown through this provider is
        // requested as incentivized.
        this.mShowOptions = new Dictionary<string, object> { { "incentivized", true } };
        // Handlers are attached before init, so any callback the SDK raises from initialization
        // onward reaches them.
        Vungle.adPlayableEvent += HandleAdReady;
        Vungle.onAdFinishedEvent += HandleAdFinished;
        Vungle.onAdStartedEvent += HandleAdStarted;
        Vungle.setLogEnable(true);
        Vungle.onLogEvent += HandleLogEvent;
        Vungle.init(androidAppId, iosAppId, String.Empty);
        Debug.Log("VUNGLE INITIALIZED");
    }

    void HandleLogEvent(string message)
    {
        Debug.Log("Vungle Log Event Garnotec: " + message);
    }

    private void HandleAdStarted()
    {
        if (VideoStarted != null)
        {
            VideoStarted(this, System.EventArgs.Empty);
        }
    }

    private void HandleAdFinished(AdFinishedEventArgs args)
    {
        if (VideoFinished != null)
        {
            VideoFinished(this, System.EventArgs.Empty);
        }

        // VideoResult fires after VideoFinished, so a listener of both sees the finish first and
        // then whether the view was completed.
        if (VideoResult != null)
        {
            VideoResult(this, new AdsMediator.VideoResultEventArgs(args.IsCompletedView));
        }
    }

    private void HandleAdReady(bool isAdPlayable)
    {
        Debug.Log("Vungle Ad Ready Event Shot");
        mIsAdCached = true;
    }

    public bool IsVideoCached()
    {
        Debug.Log("Is Vungle Video Cached (Advert Available Flag): " + Vungle.isAdvertAvailable());
        return Vungle.isAdvertAvailable();
    }

    public void CacheVideo()
    {
    }

    public void ShowVideo()
    {
        Vungle.playAdWithOptions(this.mShowOptions);
        mIsAdCached = false;
    }

    public int GetVideoPriority()
    {
        return 2;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Vungle.onPause();
        }
        else
        {
            Vungle.onResume();
        }
    }
}
