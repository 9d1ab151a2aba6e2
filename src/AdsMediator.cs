/*
 * Mediates ads across several providers. One shared instance splits the providers passed to Init
 * into interstitial, video and banner lists. Update then preloads interstitials and videos and
 * retries banners at fixed intervals. ShowInterstitial walks the interstitial list until a
 * provider reports success or runs out of time, and providers that show or get tried move to the
 * back of their list so the others get the next turn. Rewarded videos are capped at
 * VIDEO_LIMIT_QTT, with the count and a minute timestamp kept in PlayerPrefs so recharging carries
 * across sessions, and most public methods do nothing or return false until Init has run.
 */
using System;
using peldador.Utils;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class AdsMediator : MonoBehaviour
{
    /// <summary>
    /// Signature of NumberOfAvailableVideosChanged; it receives the count that was just assigned.
    /// </summary>
    public delegate void NumberOfAvailableVideosChangedDelegate(int newNumber);

    /// <summary>
    /// Default seconds required between two interstitials; Init starts the counter at half of this,
    /// so the first one is ready 15 seconds after Init.
    /// </summary>
    private const float DEFAULT_INTERSTITIAL_SHOW_COOLDOWN = 30;
    /// <summary>
    /// Also serves as the seconds-per-minute factor when RefreshVideoBuffersAndTimers converts
    /// remaining minutes into seconds.
    /// </summary>
    private const float RESORT_TIMER = 60;
    /// <summary>
    /// Seconds between periodic cache attempts in Update; both this and the video interval are
    /// skipped while mCaching is false.
    /// </summary>
    private const float CACHE_INTERSTITIAL_INTERVAL = 25;
    private const float CACHE_VIDEO_INTERVAL = 17;
    private const float BANNER_CHECK_INTERVAL = 30;
    /// <summary>
    /// A successful interstitial resets the show counter to 0, so JustInteractedWithInterstitial
    /// stays true for this many seconds afterwards.
    /// </summary>
    private const float JUST_INTERACTED_TIMEOUT = 2;
    /// <summary>
    /// Seconds an interstitial provider has to answer before the attempt counts as failed and the
    /// next provider is tried.
    /// </summary>
    private const float PROVIDER_RETURN_TIMEOUT = 3;

    /// <summary>
    /// Maximum stock of rewarded videos; each successful video uses one and each recharge period
    /// gives one back.
    /// </summary>
    public const int VIDEO_LIMIT_QTT = 5;
    public const int VIDEO_RECHARGING_TIME_MINUTES = 300;
    /// <summary>
    /// Equals VIDEO_RECHARGING_TIME_MINUTES times 60.
    /// </summary>
    public const int VIDEO_RECHARGING_TIME_SECONDS = 18000;

    /// <summary>
    /// Assigned once by the static constructor, so the first access to the class creates the
    /// component.
    /// </summary>
    public static AdsMediator Instance { get; private set; }

    private float mInterstitialShowCooldown;
    /// <summary>
    /// List order matters: the front entry is the one cached next, and providers that show or are
    /// tried move to the back.
    /// </summary>
    private List<IInterstitialProvider> mInterstitialProviderArray;
    private List<IVideoProvider> mVideoProvidersArray;
    private List<IBannerProvider> mBannerProvidersArray;

    /// <summary>
    /// Seconds since the last successful interstitial, capped in Update; ReadyToShowInterstitial
    /// compares it to the cooldown.
    /// </summary>
    private float mShowInterstitialElapsed;
    private float mCacheInterstitialElapsed;
    private float mResortElapsed;

    /// <summary>
    /// Starts at 14 of 17, so the first video cache attempt comes about 3 seconds after updates
    /// begin.
    /// </summary>
    private float mCacheVideoElapsed = 14;

    /// <summary>
    /// Starts at 29 of 30, so the banner is first tried about one second in.
    /// </summary>
    private float mBannerCheckElapsed = 29;

    /// <summary>
    /// Holds whole minutes from TicksToMinutes as a string; marks the start of the current recharge
    /// period.
    /// </summary>
    private readonly string PREFS_KEY_STRING_LAST_VIDEO_WATCHED_TIMESTAMP_IN_MINUTES = "MinuteStampVideoWatched";

    /// <summary>
    /// Persisted video count; BufferedNumberOfAvailableVideos mirrors it.
    /// </summary>
    private readonly string PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS = "NumberOfAvailableVideos";

    private int _bufferedNumberOfAvailableVideos;

    public int BufferedNumberOfAvailableVideos
    {
        get { return _bufferedNumberOfAvailableVideos; }
        // Raises NumberOfAvailableVideosChanged on every assignment, even when the value is
        // unchanged.
        private set
        {
            _bufferedNumberOfAvailableVideos = value;
            if (NumberOfAvailableVideosChanged != null)
            {
                NumberOfAvailableVideosChanged(value);
            }
        }
    }

    /// <summary>
    /// Counts down in Update while the stock is below the limit; reaching zero grants one video.
    /// </summary>
    public float VideoRechargeRemainingTimeInSeconds { get; private set; }

    public bool IsShowingVideo { get; private set; }

    public bool IsShowingInterstitial { get; private set; }

    public bool ReadyToShowInterstitial { get { return mShowInterstitialElapsed >= mInterstitialShowCooldown; } }

    public bool JustInteractedWithInterstitial { get { return mShowInterstitialElapsed <= JUST_INTERACTED_TIMEOUT; } }

    /// <summary>
    /// Timeout routine of the current interstitial attempt; it is stopped when the provider answers
    /// first.
    /// </summary>
    private Coroutine mProviderReturnTimeOutRoutine;
    /// <summary>
    /// True while an interstitial attempt is pending; whichever arrives first, the provider
    /// callback or the timeout, clears it, and the other is then ignored.
    /// </summary>
    private bool mWaitingProviderReturn;

    // Events
    public event NumberOfAvailableVideosChangedDelegate NumberOfAvailableVideosChanged;

    /// <summary>
    /// Set by SetVideoActions and called without a null check by the video handlers, so they must
    /// be set before any video event arrives.
    /// </summary>
    private Action mVideoStartedAction;
    private Action mVideoFinishedAction;
    private Action<bool> mVideoResultAction;

    private bool mBannerEnabled;

    private bool mInitialized;

    public event EventHandler<VideoResultEventArgs> VideoResult;
    public event EventHandler<EventArgs> VideoStarted;
    public event EventHandler<EventArgs> VideoFinished;

    /// <summary>
    /// Runs before the first use of AdsMediator and creates a GameObject that carries the
    /// singleton.
    /// </summary>
    static AdsMediator()
    {
        Instance = new GameObject("AdsMediator").AddComponent<AdsMediator>();
    }

    private void Awake()
    {
        // Keeps the mediator and its timers alive across scene loads.
        DontDestroyOnLoad(this);
        IsShowingInterstitial = false;
        IsShowingVideo = false;
    }

    /// <summary>
    /// Interstitial and video lists get a random key per provider, so the network tried first
    /// varies between runs; banners are sorted by ascending GetBannerPriority.
    /// </summary>
    private void SortProviderArrays()
    {
        mInterstitialProviderArray = new List<IInterstitialProvider>(mInterstitialProviderArray.NewOrderBy(provider => UnityEngine.Random.Range(0f, 1f)));

        mVideoProvidersArray = new List<IVideoProvider>(mVideoProvidersArray.NewOrderBy(provider => UnityEngine.Random.Range(0f, 1f)));

        mBannerProvidersArray.Sort((IBannerProvider a, IBannerProvider b) =>
        {
            return a.GetBannerPriority() - b.GetBannerPriority();
        });
    }

    /// <summary>
    /// A provider that implements several of the interfaces lands in each matching list, and only
    /// video providers get their events hooked. Init also restores the persisted video count and
    /// grants full stock on the first run.
    /// </summary>
    public void Init(List<IAdProvider> adsProviderArray, bool bannerEnabled, float interstitialShowCooldown = DEFAULT_INTERSTITIAL_SHOW_COOLDOWN)
    {
        mInterstitialProviderArray = new List<IInterstitialProvider>(adsProviderArray.Where(adProvider =>
        {
            return adProvider is IInterstitialProvider;
        }).Select<IAdProvider, IInterstitialProvider>((IAdProvider interstitialProvider) =>
        {
            return interstitialProvider as IInterstitialProvider;
        }));

        mVideoProvidersArray = new List<IVideoProvider>(adsProviderArray.Where(adProvider =>
        {
            return adProvider is IVideoProvider;
        }).Select<IAdProvider, IVideoProvider>((IAdProvider videoProvider) =>
        {
            return videoProvider as IVideoProvider;
        }));

        mBannerProvidersArray = new List<IBannerProvider>(adsProviderArray.Where(adProvider =>
        {
            return adProvider is IBannerProvider;
        }).Select<IAdProvider, IBannerProvider>((IAdProvider bannerProvider) =>
        {
            return bannerProvider as IBannerProvider;
        }));

        SortProviderArrays();

        mVideoProvidersArray.ForEach((IVideoProvider videoProvider) =>
        {
            videoProvider.VideoStarted += HandleVideoStarted;
            videoProvider.VideoFinished += HandleVideoFinished;
            videoProvider.VideoResult += HandleVideoResult;
        });

        mInterstitialShowCooldown = interstitialShowCooldown;
        // Starts halfway into the cooldown; with the default of 30 the first interstitial is ready
        // after 15 seconds.
        mShowInterstitialElapsed = mInterstitialShowCooldown / 2;

        mBannerEnabled = bannerEnabled;

        // Read before the first-run check; on a first run this gives 0, and the second read below
        // picks up the stored limit.
        BufferedNumberOfAvailableVideos = PlayerPrefs.GetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, 0);

        // Se é a primeira vez que o jogo é executado, tanto o número de vídeos disponíveis quanto o timestamp do último vídeo assistido são criados.
        // Os vídeos assim tem m acesso liberado logo que o jogo é executado pela primeira vez.
        if (!PlayerPrefs.HasKey(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS))
        {
            PlayerPrefs.SetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, VIDEO_LIMIT_QTT);
            PlayerPrefs.SetString(PREFS_KEY_STRING_LAST_VIDEO_WATCHED_TIMESTAMP_IN_MINUTES, "0");
        }
        else
        {
            // Caso não seja a primeira vez que o jogo foi executado, o número de vídeos disponíveis é atualizado para considerar o tempo corrido desde a execução anterior.
            if (BufferedNumberOfAvailableVideos < VIDEO_LIMIT_QTT)
            {
                RefreshVideoBuffersAndTimers();
            }
        }

        // Recarrega o valor de PlayerPrefs para garantir que reflete as alterações feitas acima.
        BufferedNumberOfAvailableVideos = PlayerPrefs.GetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, 0);

        mInitialized = true;
    }

    /// <summary>
    /// Grants one video per whole recharge period since the stored timestamp, then moves the
    /// timestamp forward by the periods used so leftover minutes still count. Example: stock 2,
    /// stamp 1000, now 1750 gives 750 minutes. Two periods add videos (750→450→150), leaving stock
    /// 4. The stamp becomes 1600 and the remaining time (300-150)*60 = 9000 seconds.
    /// </summary>
    public void RefreshVideoBuffersAndTimers()
    {
        long timestampInMinutesNow = TicksToMinutes(DateTime.Now.Ticks);
        long timestampLastVideo = long.Parse(PlayerPrefs.GetString(PREFS_KEY_STRING_LAST_VIDEO_WATCHED_TIMESTAMP_IN_MINUTES));
        long minutesElapsed = timestampInMinutesNow - timestampLastVideo;
        Debug.Log("timestampInMinutesNow: " + timestampInMinutesNow);
        Debug.Log("timestampLastVideo: " + timestampLastVideo);
        Debug.Log("minutesElapsed: " + minutesElapsed);

        while (BufferedNumberOfAvailableVideos < VIDEO_LIMIT_QTT && minutesElapsed >= VIDEO_RECHARGING_TIME_MINUTES)
        {
            minutesElapsed -= VIDEO_RECHARGING_TIME_MINUTES;
            IncNumberOfAvailableVideos();
        }

        // At full stock the timestamp and timer are left untouched; HandleVideoResult restarts
        // them when the next video is used.
        if (BufferedNumberOfAvailableVideos < VIDEO_LIMIT_QTT)
        {
            PlayerPrefs.SetString(PREFS_KEY_STRING_LAST_VIDEO_WATCHED_TIMESTAMP_IN_MINUTES, (timestampInMinutesNow - minutesElapsed).ToString());
            VideoRechargeRemainingTimeInSeconds = (VIDEO_RECHARGING_TIME_MINUTES - minutesElapsed) * RESORT_TIMER;
        }
    }

    /// <summary>
    /// These actions run alongside the VideoStarted, VideoFinished and VideoResult events.
    /// </summary>
    public void SetVideoActions(Action videoStartedAction, Action videoFinishedAction, Action<bool> videoResultAction)
    {
        mVideoStartedAction = videoStartedAction;
        mVideoFinishedAction = videoFinishedAction;
        mVideoResultAction = videoResultAction;
    }

    public bool IsBannerShown()
    {
        if (!mInitialized)
        {
            return false;
        }

        for (int i = 0; i < mBannerProvidersArray.Count; ++i)
        {
            if (mBannerProvidersArray[i].IsBannerShown())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the first banner provider and rotates it to the back, so each later check picks the
    /// next one in priority order. Does nothing after HideBanner, because HideBanner clears
    /// mBannerEnabled.
    /// </summary>
    private void TryShowBanner()
    {
        if (!mInitialized || !mBannerEnabled || mBannerProvidersArray.Count == 0 || IsBannerShown())
        {
            return;
        }

        mBannerProvidersArray[0].ShowBanner();

        var provider = mBannerProvidersArray[0];
        mBannerProvidersArray.RemoveAt(0);
        mBannerProvidersArray.Add(provider);
    }

    public void HideBanner()
    {
        if (!mInitialized)
        {
            return;
        }

        // Clearing the flag keeps Update's periodic TryShowBanner from bringing the banner back.
        mBannerEnabled = false;

        for (int i = 0; i < mBannerProvidersArray.Count; ++i)
        {
            mBannerProvidersArray[i].HideBanner();
        }
    }

    /// <summary>
    /// Reports (false, null) at once if the cooldown hasn't passed or Init hasn't run. On success
    /// the callback gets true and the type of the provider that showed the ad.
    /// </summary>
    public void ShowInterstitial(Action<bool, Type> callback)
    {
        if (!ReadyToShowInterstitial || !mInitialized)
        {
            callback(false, null);
            return;
        }

        // Pauses Update's periodic caching while providers are tried; caching resumes on success
        // or once every provider has been tried.
        mCaching = false;

        IsShowingInterstitial = true;
        InternalShowInterstitial(0, callback);
    }

    /// <summary>
    /// Tries providers from index onward and skips those without a cached interstitial. Each
    /// attempt arms a timeout that reports failure, so a provider that never answers still lets the
    /// chain move on.
    /// </summary>
    private void InternalShowInterstitial(int index, Action<bool, Type> callback)
    {
        if (index < mInterstitialProviderArray.Count)
        {
            if (mInterstitialProviderArray[index].IsInterstitialCached())
            {
                mWaitingProviderReturn = true;

                mProviderReturnTimeOutRoutine = AsyncManager.ExecuteAction(null, PROVIDER_RETURN_TIMEOUT, () =>
                {
                    InterstitialProviderReturn(index, callback, false);
                });

                mInterstitialProviderArray[index].ShowInterstitial((result) =>
                {
                    InterstitialProviderReturn(index, callback, result);
                });
            }
            else
            {
                InternalShowInterstitial(index + 1, callback);
            }
        }
        else
        {
            // No provider is left, so the attempt ends as a failure.
            mCaching = true;
            IsShowingInterstitial = false;
            callback(false, null);
        }
    }

    /// <summary>
    /// The first answer for the current attempt wins; on failure the next index is tried.
    /// </summary>
    private void InterstitialProviderReturn(int index, Action<bool, Type> callback, bool result)
    {
        if (!mWaitingProviderReturn)
        {
            return;
        }

        mWaitingProviderReturn = false;

        if (mProviderReturnTimeOutRoutine != null)
        {
            AsyncManager.Stop(mProviderReturnTimeOutRoutine);
            mProviderReturnTimeOutRoutine = null;
        }

        if (result)
        {            
            // Moves the provider that showed to the back; the removal shifts the list, so the new
            // front is cached if needed and the next show has an ad ready.
            var provider = mInterstitialProviderArray[index];
            mInterstitialProviderArray.RemoveAt(index);
            mInterstitialProviderArray.Add(provider);

            if (!mInterstitialProviderArray[0].IsInterstitialCached())
            {
                mInterstitialProviderArray[0].CacheInterstitial();
            }

            // Restarts both the cooldown and the interstitial cache interval.
            mShowInterstitialElapsed = 0;

            mCacheInterstitialElapsed = 0;

            mCaching = true;

            IsShowingInterstitial = false;

            callback(true, provider.GetType());
        }
        else
        {
            InternalShowInterstitial(index + 1, callback);
        }
    }

    /// <summary>
    /// Every call after the first rotates an uncached front provider to the back before the new
    /// front is asked to cache, so repeated attempts cycle through the providers. The counter
    /// increments even when the front is already cached.
    /// </summary>
    private void CacheInterstitial()
    {
        if (!mInitialized)
        {
            return;
        }

        if (mInterstitialProviderArray.Count > 0 && !mInterstitialProviderArray[0].IsInterstitialCached())
        {
            if (mCacheInterstitialCount != 0)
            {
                var provider = mInterstitialProviderArray[0];
                mInterstitialProviderArray.RemoveAt(0);
                mInterstitialProviderArray.Add(provider);
            }

            mInterstitialProviderArray[0].CacheInterstitial();
        }

        mCacheInterstitialCount++;
    }

    /// <summary>
    /// Same rotation as CacheInterstitial, applied to the video list.
    /// </summary>
    private void CacheVideo()
    {
        if (!mInitialized)
        {
            return;
        }

        if (mVideoProvidersArray.Count > 0 && !mVideoProvidersArray[0].IsVideoCached())
        {
            if (mCacheVideoCount != 0)
            {
                var provider = mVideoProvidersArray[0];
                mVideoProvidersArray.RemoveAt(0);
                mVideoProvidersArray.Add(provider);
            }

            mVideoProvidersArray[0].CacheVideo();
        }

        mCacheVideoCount++;
    }

    public bool IsInterstitialAvailable()
    {
        if (!mInitialized)
        {
            return false;
        }

        for (int i = 0; i < mInterstitialProviderArray.Count; ++i)
        {
            if (mInterstitialProviderArray[i].IsInterstitialCached())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only when the recharge stock is above zero and some video provider has a cached video.
    /// </summary>
    public bool IsVideoAvailable()
    {
        if (!mInitialized || !IsVideoAvailableBecauseOfLimit())
        {
            return false;
        }

        for (int i = 0; i < mVideoProvidersArray.Count; ++i)
        {
            if (mVideoProvidersArray[i].IsVideoCached())
            {
                return true;
            }
        }

        return false;
    }

    private bool IsVideoAvailableBecauseOfLimit()
    {
        return BufferedNumberOfAvailableVideos > 0;
    }

    /// <summary>
    /// Leaving full stock starts a new recharge period of 18000 seconds. The count is clamped at 0,
    /// written to PlayerPrefs and read back, so the buffered value and the change event match what
    /// is stored.
    /// </summary>
    private void DecNumberOfAvailableVideos()
    {
        if (BufferedNumberOfAvailableVideos == VIDEO_LIMIT_QTT)
        {
            VideoRechargeRemainingTimeInSeconds = VIDEO_RECHARGING_TIME_SECONDS;
        }

        PlayerPrefs.SetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, Mathf.Max(0, BufferedNumberOfAvailableVideos - 1));

        BufferedNumberOfAvailableVideos = PlayerPrefs.GetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, 0);

        Debug.Log("Video Dec. Available Videos: " + BufferedNumberOfAvailableVideos);
    }

    /// <summary>
    /// Clamped at VIDEO_LIMIT_QTT, with the same write-then-read pattern as the decrement.
    /// </summary>
    private void IncNumberOfAvailableVideos()
    {
        PlayerPrefs.SetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, Mathf.Min(VIDEO_LIMIT_QTT, BufferedNumberOfAvailableVideos + 1));

        BufferedNumberOfAvailableVideos = PlayerPrefs.GetInt(PREFS_KEY_INT_NUMBER_OF_AVAILABLE_VIDEOS, 0);

        Debug.Log("Video Inc. Available Videos: " + BufferedNumberOfAvailableVideos);
    }

    /// <summary>
    /// Truncates to whole hours, the same way TicksToMinutes truncates to minutes.
    /// </summary>
    public static long TicksToHours(long ticks)
    {
        return ((ticks / TimeSpan.TicksPerSecond) / 60) / 60;
    }

    /// <summary>
    /// DateTime ticks are 100 ns and integer division truncates to whole minutes; for example,
    /// 1,200,000,000 ticks is 120 seconds, giving 2.
    /// </summary>
    public static long TicksToMinutes(long ticks)
    {
        return (ticks / TimeSpan.TicksPerSecond) / 60;
    }

    /// <summary>
    /// Shows the first provider that has a cached video and moves it to the back. The recharge
    /// limit is not checked here; IsVideoAvailable is the method that applies it.
    /// </summary>
    public void ShowVideo()
    {
        if (!mInitialized)
        {
            return;
        }

        for (int i = 0; i < mVideoProvidersArray.Count; ++i)
        {
            if (mVideoProvidersArray[i].IsVideoCached())
            {
                _LogList("BEFORE SHOW VIDEO:");

                mVideoProvidersArray[i].ShowVideo();
                var provider = mVideoProvidersArray[i];
                mVideoProvidersArray.RemoveAt(i);
                mVideoProvidersArray.Add(provider);

                // Pre-caches the new front so another video is likely ready; the cache timer then
                // restarts, so Update waits a full interval.
                if (!mVideoProvidersArray[0].IsVideoCached())
                {
                    mVideoProvidersArray[0].CacheVideo();
                }

                mCacheVideoElapsed = 0;

                _LogList("AFTER SHOW VIDEO:");

                break;
            }
        }
    }

    private void _LogList(string preText)
    {
        Debug.Log(preText);
        mVideoProvidersArray.ForEach((IVideoProvider element) =>
        {
            Debug.Log(element.GetType());
        });
    }

    /// <summary>
    /// Every video provider's started event lands here; it sets the flag, then forwards to the
    /// action and the event.
    /// </summary>
    private void HandleVideoStarted(object sender, EventArgs e)
    {
        IsShowingVideo = true;
        mVideoStartedAction();
        if (VideoStarted != null)
        {
            VideoStarted(sender, e);
        }
    }

    private void HandleVideoFinished(object sender, EventArgs e)
    {
        IsShowingVideo = false;
        mVideoFinishedAction();
        if (VideoFinished != null)
        {
            VideoFinished(sender, e);
        }

    }

    /// <summary>
    /// Only a successful result uses up a video. If the stock was full, the recharge timestamp is
    /// set to now first, since no period was running.
    /// </summary>
    private void HandleVideoResult(object sender, EventArgs e)
    {
        if ((e as VideoResultEventArgs).Success)
        {
            if (BufferedNumberOfAvailableVideos == VIDEO_LIMIT_QTT)
            {
                PlayerPrefs.SetString(PREFS_KEY_STRING_LAST_VIDEO_WATCHED_TIMESTAMP_IN_MINUTES, TicksToMinutes(DateTime.Now.Ticks).ToString());
            }

            DecNumberOfAvailableVideos();
        }
        // The result action and event fire for failures as well.
        mVideoResultAction((e as VideoResultEventArgs).Success);
        if (VideoResult != null)
        {
            VideoResult(sender, (e as VideoResultEventArgs));
        }

    }

    /// <summary>
    /// Cleared while an interstitial show chain runs; both periodic cache timers in Update check
    /// it.
    /// </summary>
    private bool mCaching = true;
    /// <summary>
    /// Zero only before the first cache call, so that call caches the front provider without
    /// rotating.
    /// </summary>
    private int mCacheVideoCount = 0;
    private int mCacheInterstitialCount = 0;

    private void Update()
    {
        // Capped at max(cooldown, 2) + 1, which is 31 with the default; the counter stays bounded
        // and ReadyToShowInterstitial stays true.
        mShowInterstitialElapsed = Mathf.Min(mShowInterstitialElapsed + Time.deltaTime, Mathf.Max(mInterstitialShowCooldown, JUST_INTERACTED_TIMEOUT) + 1);

        mResortElapsed += Time.deltaTime;

        mCacheInterstitialElapsed += Time.deltaTime;
        if (mCacheInterstitialElapsed >= CACHE_INTERSTITIAL_INTERVAL && mCaching)
        {
            CacheInterstitial();
            mCacheInterstitialElapsed = 0;
        }

        mCacheVideoElapsed += Time.deltaTime;
        if (mCacheVideoElapsed >= CACHE_VIDEO_INTERVAL && mCaching)
        {
            CacheVideo();
            mCacheVideoElapsed = 0;
        }

        mBannerCheckElapsed += Time.deltaTime;

        if (mBannerCheckElapsed >= BANNER_CHECK_INTERVAL)
        {
            mBannerCheckElapsed = 0;
            TryShowBanner();
        }

        // Live recharge: when the countdown reaches zero, one video is added, and if the stock is
        // still below the limit a new period starts from now.
        if (BufferedNumberOfAvailableVideos < VIDEO_LIMIT_QTT)
        {
            VideoRechargeRemainingTimeInSeconds -= Time.deltaTime;
            if (VideoRechargeRemainingTimeInSeconds.Compare(0, 0.001f) <= 0)
            {
                IncNumberOfAvailableVideos();
                if (BufferedNumberOfAvailableVideos < VIDEO_LIMIT_QTT)
                {
                    PlayerPrefs.SetString(PREFS_KEY_STRING_LAST_VIDEO_WATCHED_TIMESTAMP_IN_MINUTES, TicksToMinutes(DateTime.Now.Ticks).ToString());
                    VideoRechargeRemainingTimeInSeconds = VIDEO_RECHARGING_TIME_SECONDS;
                }
            }
        }
    }

    /// <summary>
    /// Payload of VideoResult; providers raise their VideoResult with this type, and
    /// HandleVideoResult casts to it.
    /// </summary>
    public class VideoResultEventArgs : EventArgs
    {
        public VideoResultEventArgs(bool success)
        {
            Success = success;
        }

        public bool Success { get; private set; }
    }
}
