/*
 * Runs the layer that offers watching a video or buying the full version, and reports which one
 * happened. Awake builds the text templates, clones the cooldown indicator template into one bar
 * per video and subscribes to ads and purchase events; OnDataPackReceived then stores the level
 * and world and, on the paywall level, hides every video element. Video and purchase buttons open
 * a please-wait layer that the result handlers close, and a successful video or a purchase of the
 * matching product sets its flag and closes the view. While the view is shown, Update redraws the
 * recharging bar and countdown, and resuming or regaining focus refreshes the ad timers. When the
 * closing effect finishes, ClosedAnimationEnded passes both flags to listeners.
 */
using System.Collections.Generic;
using peldador.Cydevex.Controllers;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.LayerSystem;
using peldador.Utils.Text;
using UnityEngine;

namespace peldador.Cydevex.Views.LayerSystemViews
{
	public class WatchVideoView : SelectableItemContainerView
	{
		#region WatchVideoViewHandler
		/// <summary>
		/// Listeners receive the view, whether a video finished successfully and whether the full
		/// version was bought.
		/// </summary>
		public delegate void WatchVideoViewHandler(WatchVideoView view, bool watchedVideo, bool purchasedFullGame);
		
		public event WatchVideoViewHandler Closed;
		public event WatchVideoViewHandler ClosedAnimationEnded;
		#endregion		
		
		#region consts
		/// <summary>
		/// Gap in world units between neighbouring cooldown indicators, used by
		/// CreateVideoIndicators.
		/// </summary>
		const float VIDEO_INDICATORS_SPACING = 1f;
		#endregion
		
		#region serialized members
		[SerializeField]
        GameObject _videoIndicatorTemplate;
		
		[SerializeField]
        GameObject _watchVideoBtn;

		[SerializeField]
		GameObject _specialWatchVideoBtn;

		[SerializeField]
		GameObject _buyBtn;

		[SerializeField]
		GameObject _specialBuyBtn;

		[SerializeField]
        GameObject _noVideosAvailableObj;
		
		[SerializeField]
		GameObject _closeButton;

		[SerializeField]
		GameObject _payWallBG;

		[SerializeField]
		GameObject orObj;
		
		[SerializeField]
		tk2dTextMesh mAnotherVideoTextMesh;

		[SerializeField]
		tk2dTextMesh mBuyAndPriceTextMesh;
		#endregion

		#region fields
		Tk2dTextMeshContainer mAnotherVideoContainer;
		Tk2dTextMeshContainer mBuyAndPriceContainer;

		TextMeshFormatTemplate mAnotherVideoTemplate;
		TextMeshFormatTemplate mBuyAndPriceTemplate;

		/// <summary>
		/// One indicator per video slot, ordered left to right; the bar at index n is the one
		/// recharging while n videos are available.
		/// </summary>
		List<VideoCooldownSlicedIndicator> mVideoCooldownIndicators = new List<VideoCooldownSlicedIndicator>();
		
		/// <summary>
		/// Both stay -1 until OnDataPackReceived sets them, and IsPayWall is false for these
		/// defaults.
		/// </summary>
		int mLevelNumber = -1;
		int mWorldNumber = -1;

		bool mWatchedVideo;
		bool mPurchasedFullGame;

		PleaseWaitView mPleaseWaitView;

		/// <summary>
		/// Music volume saved when a video starts and written back when its result arrives.
		/// </summary>
		float mMusicRestoreValue;

		RewiredController mRewiredController;
		#endregion

		#region MobileBehaviours implementation
		protected override void Awake ()
		{
			base.Awake ();

			// Templates are taken from the text meshes before this view writes any text into them,
			// and all later formatting follows them.
			mAnotherVideoContainer = new Tk2dTextMeshContainer(mAnotherVideoTextMesh);
			mAnotherVideoTemplate = TextMeshFormatter.GetTemplate(mAnotherVideoContainer);

			mBuyAndPriceContainer = new Tk2dTextMeshContainer(mBuyAndPriceTextMesh);
			mBuyAndPriceTemplate = TextMeshFormatter.GetTemplate(mBuyAndPriceContainer);

			CreateVideoIndicators();

			mRewiredController = ControllerManager.GetController<RewiredController>();

			// These subscriptions to the singletons are removed in OnDestroy so they do not call
			// into a destroyed view.
			AdsMediator.Instance.VideoStarted += HandleVideoStarted;
			AdsMediator.Instance.VideoResult += HandleVideoResult;
			AdsMediator.Instance.NumberOfAvailableVideosChanged += HandleNumberOfAvailableVideosChanged;

			PurchaseManager.Instance.ItemPurchaseFinished += HandleInappPurchaseFinished;

			var buy = LocalizationManager.GetText("UI", "BUY");

			var price = string.Empty;

			PurchaseManager.Instance.TryGetProductPrice("com.galledex.cydevexfree.fullversion", out price);

			// The button label is the localized BUY text, a space, then the price returned by
			// TryGetProductPrice.
			var buyAndPriceFormatted = TextMeshFormatter.FormatTextMeshFollowingTemplate(mBuyAndPriceContainer, buy + " " + price, mBuyAndPriceTemplate);

			mBuyAndPriceTextMesh.text = buyAndPriceFormatted;
		}

		public override void OnStart ()
		{
			// Buttons are found by literal object names; both buy buttons share one handler, both
			// watch buttons share another, and every press callback does nothing.
			RegisterButtonAction("CloseButton", gameObj => { }, gameobject =>{
				Close();
			});

			RegisterButtonAction("BtnBuy1", gameObj => { }, gameobject =>{
				OnPurchaseButtonClicked();
			});

			RegisterButtonAction("BtnBuy2", gameObj => { }, gameobject =>{
				OnPurchaseButtonClicked();
			});
			
			RegisterButtonAction("BtnWatch1", gameObj => { }, gameobject =>{
				OnShowVideoBtnClicked();
			});

			RegisterButtonAction("BtnWatch2", gameObj => { }, gameobject =>{
				OnShowVideoBtnClicked();
			});
		}

		public override void OnDataPackReceived (object dataPack)
		{
			// Precondition: dataPack must be a WatchVideoViewDatapack, because the as-cast gives
			// null for any other type and the next line reads from it.
			var data = dataPack as WatchVideoViewDatapack;

			mLevelNumber = data.LevelNumber;
			mWorldNumber = data.WorldNumber;

			// On the paywall level every video element is hidden, the watch button leaves
			// selection, the paywall background shows and the buy button moves to local x -5.
			if(IsPayWall())
			{
				SetInputStateOnComponent(_watchVideoBtn.name, false);
				_watchVideoBtn.SetActive(false);
				_specialWatchVideoBtn.SetActive(false);
				_noVideosAvailableObj.SetActive(false);
				orObj.SetActive(false);
				_specialBuyBtn.SetActive(false);

				_payWallBG.SetActive(true);

				_buyBtn.transform.localPosition = new Vector3(-5, _buyBtn.transform.localPosition.y, _buyBtn.transform.localPosition.z);
			}
		}

		private bool IsPayWall()
		{
			// True only for level 4 of world 2.
			return mLevelNumber == 4 && mWorldNumber == 2;
		}

		void OnDestroy()
		{
			// Any open please-wait layer is closed first so it does not stay on screen after this
			// view is destroyed.
			TryClosePleaseWaitWindow();

			AdsMediator.Instance.VideoStarted -= HandleVideoStarted;
			AdsMediator.Instance.VideoResult -= HandleVideoResult;
			AdsMediator.Instance.NumberOfAvailableVideosChanged -= HandleNumberOfAvailableVideosChanged;

			PurchaseManager.Instance.ItemPurchaseFinished -= HandleInappPurchaseFinished;
		}
		#endregion

		#region eventHandlers
		void HandleVideoStarted (object sender, System.EventArgs e)
		{
			// Music is muted while a video plays; HandleVideoResult writes the saved value back.
			mMusicRestoreValue = SoundManager.MusicVolume;
			SoundManager.MusicVolume = 0f;
		}

		void HandleVideoResult (object sender, AdsMediator.VideoResultEventArgs e)
		{
			// Every result closes the please-wait layer and restores music, but only a successful
			// one records the watch and closes this view.
			TryClosePleaseWaitWindow();

			SoundManager.MusicVolume = mMusicRestoreValue;

			if ( e.Success )
			{
				mWatchedVideo = true;
				Close();
			}
		}

		void HandleInappPurchaseFinished(UnityEngine.Purchasing.Product item, bool success)
		{
			TryClosePleaseWaitWindow();

			// Any finished purchase closes the please-wait layer, but only a successful purchase
			// of the full version product sets the flag and closes the view.
			if(success && item.definition.id == "com.galledex.cydevexfree.fullversion")
			{
				mPurchasedFullGame = true;
				Close();
			}
		}

		public override bool OnTestGenericInput ()
		{
			if(ControllerManager.TestCommandUp("BACK"))
			{
				Close();
				return true;
			}

			return base.OnTestGenericInput ();
		}
		
		private void CheckVideoAvailability()
		{
			if(!IsPayWall())
			{
				// The watch button needs both an available video and a buffered count above zero;
				// otherwise the no-videos object shows in its place.
				bool showVideoBtn = AdsMediator.Instance.IsVideoAvailable() && AdsMediator.Instance.BufferedNumberOfAvailableVideos > 0;

				_watchVideoBtn.SetActive(showVideoBtn);
				_noVideosAvailableObj.SetActive(!showVideoBtn);

				if (showVideoBtn)
				{
					// This text lasts only while every slot is recharged, because
					// UpdateCurrentRechargingIndicator overwrites it each frame whenever the
					// buffered count is below VIDEO_LIMIT_QTT.
					var allVideosRecharged = LocalizationManager.GetText("UI", "ALL_VIDEOS_RECHARGED");
					
					mAnotherVideoTextMesh.text = TextMeshFormatter.FormatTextMeshFollowingTemplate(mAnotherVideoContainer, allVideosRecharged, mAnotherVideoTemplate);
				}
			}

		}

		/// <summary> Creates 5 indicators to show how much time has to pass before each video is available again. </summary>	
		private void CreateVideoIndicators()
		{
			float width = _videoIndicatorTemplate.GetSize().x;
			// Clones are placed in world space to the right of the template, (width + spacing) * i
			// apart, so with a width of 10 they sit at offsets 0, 11, 22 and so on.
			for (int i = 0; i < AdsMediator.VIDEO_LIMIT_QTT; i++)
			{
				GameObject videoCooldownObj = Instantiate(_videoIndicatorTemplate);
				videoCooldownObj.transform.parent = _videoIndicatorTemplate.transform.parent;
				videoCooldownObj.transform.position = new Vector3(
					_videoIndicatorTemplate.transform.position.x + (width + VIDEO_INDICATORS_SPACING) * i,
					_videoIndicatorTemplate.transform.position.y,
					_videoIndicatorTemplate.transform.position.z
				);
				// The indicator component may sit on a child of the clone, so
				// GetComponentInChildren is used to find it.
				mVideoCooldownIndicators.Add(videoCooldownObj.GetComponentInChildren<VideoCooldownSlicedIndicator>());
			}

			//readjust parent position because the indicators were displaced
			var totalDisplacement = (width * 4f + 4);
			// With a width of 10 the displacement is 44, so the shared parent moves 22 units left
			// to recenter the row.
			_videoIndicatorTemplate.transform.parent.position = new Vector3(
				_videoIndicatorTemplate.transform.parent.position.x - totalDisplacement / 2f,
				_videoIndicatorTemplate.transform.parent.position.y,
				_videoIndicatorTemplate.transform.parent.position.z
				);

			//destroy template indicator
			Destroy(_videoIndicatorTemplate);
		}

		private void OpenPleaseWaitWindow()
		{
			// The wait layer's inside-close event is watched so that the reference can be dropped
			// if the layer closes itself.
			mPleaseWaitView = ViewLoader.Instance.LoadView(ViewsNames.PleaseWaitView).GetComponent<PleaseWaitView>();
			mPleaseWaitView.WindowClosedFromInside += HandlePleaseWaitWindowClosedFromInside;
			LayerManager.Instance.AddLayerOnTop(mPleaseWaitView.gameObject, inputShallNotPass: true);
		}

		void HandlePleaseWaitWindowClosedFromInside ()
		{
			// After the layer closes itself, the reference is cleared so TryClosePleaseWaitWindow
			// does not close it a second time.
			mPleaseWaitView.WindowClosedFromInside -= HandlePleaseWaitWindowClosedFromInside;
			mPleaseWaitView = null;
		}

		void TryClosePleaseWaitWindow()
		{
			// Does nothing when no layer is open, so the result handlers, Close and OnDestroy can
			// all call it without checking first.
			if(mPleaseWaitView != null)
			{
				mPleaseWaitView.ExternalClose();
				mPleaseWaitView.WindowClosedFromInside -= HandlePleaseWaitWindowClosedFromInside;
				mPleaseWaitView = null;
			}
		}

		private void OnPurchaseButtonClicked()
		{
			// The wait layer opens before the purchase starts; HandleInappPurchaseFinished closes
			// it whatever the outcome.
			OpenPleaseWaitWindow();
			PurchaseManager.Instance.PurchaseProduct("com.galledex.cydevexfree.fullversion");
		}

		private void OnShowVideoBtnClicked()
		{
			// Availability is checked again at click time, and nothing opens if no video can be
			// shown.
			if (AdsMediator.Instance.IsVideoAvailable())
			{
				OpenPleaseWaitWindow();
				AdsMediator.Instance.ShowVideo();
			}
		}
		
		private void Close()
		{
			TryClosePleaseWaitWindow();
			LayerManager.Instance.RemoveLayer(gameObject, false, false);
		}
		#endregion

		#region Update
		void Update()
		{
			// Runs every frame so the recharging bar and the countdown follow the remaining time.
			UpdateCurrentRechargingIndicator();
		}

		private void RefreshView()
		{
			// Skipped on the paywall level; otherwise ad buffers and timers are refreshed before
			// availability is read again.
			if(!IsPayWall())
			{
				AdsMediator.Instance.RefreshVideoBuffersAndTimers();
				CheckVideoAvailability();
			}
		}

		//see: http://forum.unity3d.com/threads/168603-Public-void-OnApplicationSuspend()-OnApplicationPause(true)-problem
		void OnApplicationPause(bool pauseStatus)
		{
			// Refreshes when the app resumes, since the recharge timers may have advanced while it
			// was paused.
			if(!pauseStatus)
			{
				RefreshView();
			}
		}

		void OnApplicationFocus(bool hasFocus)
		{
			if(hasFocus)
			{
				RefreshView();
			}
		}

		private void UpdateAllVideoIndicators()
		{
			if(!IsPayWall())
			{
				// Bars below the buffered count are full, the bar at that count shows progress
				// through UpdateCurrentRechargingIndicator, and later bars are empty; with a limit
				// of 5 and 2 available, bars 0-1 are full, bar 2 is partial and bars 3-4 are
				// empty.
				for (int i = 0; i < AdsMediator.Instance.BufferedNumberOfAvailableVideos; i++)
				{
					mVideoCooldownIndicators[i].UpdateProgress(1f);
				}
				UpdateCurrentRechargingIndicator();
				for (int i = AdsMediator.Instance.BufferedNumberOfAvailableVideos + 1; i < AdsMediator.VIDEO_LIMIT_QTT; i++)
				{
					mVideoCooldownIndicators[i].UpdateProgress(0);
				}
			}
		}

		private void UpdateCurrentRechargingIndicator()
		{
			// At the limit every bar is full and this does nothing; otherwise the buffered count
			// indexes the recharging bar, filled by elapsed over total time, so 900 s left of 3600
			// s gives 0.75.
			if (AdsMediator.Instance.BufferedNumberOfAvailableVideos != AdsMediator.VIDEO_LIMIT_QTT)
			{
				mVideoCooldownIndicators[AdsMediator.Instance.BufferedNumberOfAvailableVideos].UpdateProgress((AdsMediator.VIDEO_RECHARGING_TIME_SECONDS - AdsMediator.Instance.VideoRechargeRemainingTimeInSeconds) / AdsMediator.VIDEO_RECHARGING_TIME_SECONDS);
				
				var nextVideo = LocalizationManager.GetText("UI", "NEXT_VIDEO_IN");
				// Countdown text is hours, "h" and two-digit minutes, so 3661 s becomes 62 whole
				// minutes and is shown as 1h02.
				var remainingTime = GetTruncatedHours(AdsMediator.Instance.VideoRechargeRemainingTimeInSeconds) + "h" + (GetTruncatedMinutes(AdsMediator.Instance.VideoRechargeRemainingTimeInSeconds)).ToString("00");

				mAnotherVideoTextMesh.text = TextMeshFormatter.FormatTextMeshFollowingTemplate(mAnotherVideoContainer, nextVideo + " " + remainingTime, mAnotherVideoTemplate);
			}
		}

		private float GetHours(float seconds)
		{
			return seconds / 60f / 60f;
		}

		/// <summary>
		/// Both helpers first round the seconds up to whole minutes, so 3599.5 s becomes 60 minutes
		/// and reads 1h00 rather than 0h59.
		/// </summary>
		private int GetTruncatedHours(float seconds)
		{
			return Mathf.CeilToInt(seconds / 60f) / 60;
		}
		
		private int GetTruncatedMinutes(float seconds)
		{
			return Mathf.CeilToInt(seconds / 60f) % 60;
		}
		#endregion
		
		#region event handlers
		private void HandleNumberOfAvailableVideosChanged(int newNumber)
		{
			// A change in the available count re-evaluates the watch button and its text.
			CheckVideoAvailability();
		}
		#endregion
		
		#region LayerMessages
		public override void OnLayerEffectStarted (bool removing)
		{
			// On opening, ad state and all bars are refreshed and the close button is hidden when
			// a joystick is assigned; base runs after this view's own work.
			if(!removing)
			{
				SoundManager.PlaySettingsOpen();
				
				RefreshView();
				UpdateAllVideoIndicators();

				var hasJoystick = mRewiredController.HasJoystickAssigned;
				
				_closeButton.SetActive(!hasJoystick);
			}
			else
			{
				SoundManager.PlaySettingsClose();
			}

			base.OnLayerEffectStarted (removing);
		}

		public override void OnLayerEffectFinished (bool removing)
		{
			if(removing)
			{
				// Raised only once the closing effect has ended, carrying the flags set by the
				// result handlers; the null check covers the case with no listeners.
				if(ClosedAnimationEnded != null)
				{
					ClosedAnimationEnded(this, mWatchedVideo, mPurchasedFullGame);
				}
			}
			
			base.OnLayerEffectFinished (removing);
		}

		public override bool OnEscapeKeyDown()
		{
			Close();
			return true;
		}
		#endregion
	}
}
