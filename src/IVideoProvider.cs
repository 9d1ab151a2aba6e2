/*
 * Rewarded video source contract: caching, showing and a priority, plus started, finished and
 * result events; VideoResult carries only plain EventArgs, so the outcome is not in its signature.
 */
using System;

public interface IVideoProvider : IAdProvider
{
    event EventHandler<System.EventArgs> VideoStarted;
    event EventHandler<System.EventArgs> VideoFinished;
    event EventHandler<EventArgs> VideoResult;
    bool IsVideoCached();
    void CacheVideo();
    void ShowVideo();
    int GetVideoPriority();
}
