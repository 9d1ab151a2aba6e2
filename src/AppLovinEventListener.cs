/*
 * Turns the AppLovin plugin's string event notifications into C# events. AppLovinProvider creates
 * this object and registers its name as the listener, and each incoming name is matched by
 * substring and passed on to the subscribers.
 */
using System;
using UnityEngine;

public class AppLovinEventListener : MonoBehaviour
{
    private void Awake()
    {
        // Kept across scene loads so that events keep arriving after a scene change.
        DontDestroyOnLoad(this);
    }

    public event EventHandler<EventArgs> InterstitialDisplayed;
    public event EventHandler<EventArgs> InterstitialHidden;
    public event EventHandler<EventArgs> BannerDisplayed;
    public event EventHandler<EventArgs> VideoBegan;
    public event EventHandler<EventArgs> VideoStopped;
    public event EventHandler<EventArgs> RewardApproved;

    /// <summary>
    /// Invoked by name as a Unity message, so no C# code calls it. Matching uses Contains, so a
    /// string holding several markers raises several events; RewardApproved is skipped when the
    /// name contains '|'.
    /// </summary>
    private void onAppLovinEventReceived(string eventName)
    {
        Debug.Log("AppLovin Event Received: " + eventName);
        
        if (eventName.Contains("DISPLAYEDBANNER") && BannerDisplayed != null)
        {
            BannerDisplayed(this, EventArgs.Empty);
        }
        
        if (eventName.Contains("DISPLAYEDINTER") && InterstitialDisplayed != null)
        {
            InterstitialDisplayed(this, EventArgs.Empty);
        }
        
        if (eventName.Contains("HIDDENINTER") && InterstitialHidden != null)
        {
            InterstitialHidden(this, EventArgs.Empty);
        }
        
        if (eventName.Contains("VIDEOBEGAN") && VideoBegan != null)
        {
            VideoBegan(this, EventArgs.Empty);
        }
        
        if (eventName.Contains("VIDEOSTOPPED") && VideoStopped != null)
        {
            VideoStopped(this, EventArgs.Empty);
        }
        
        if (eventName.Contains("REWARDAPPROVED") && RewardApproved != null && !eventName.Contains("|"))
        {
            RewardApproved(this, EventArgs.Empty);
        }
    }
}
