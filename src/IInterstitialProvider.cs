/*
 * Interstitial ad source contract: query or start caching, show with a bool callback, report
 * priority.
 */
using System;

public interface IInterstitialProvider : IAdProvider
{
    bool IsInterstitialCached();
    void CacheInterstitial();
    void ShowInterstitial(Action<bool> callback);
    int GetInterstitialPriority();
}
