/*
 * Performs one-time game startup the first time any StartScript wakes: device and frame settings,
 * input, inventory, localization, pools, views, schedulers, layering, loading screens, sound,
 * social and unlock tracking, a save migration, purchases and ads. A static flag turns every later
 * Awake, in any scene, into a no-op. The last step sends OnLoadingFinished to this GameObject, so
 * a component such as StartSceneScript can choose the first scene.
 */
using System.Collections.Generic;
using UnityEngine;
using peldador.Utils;
using UnityEngine.SceneManagement;
using peldador.Cydevex.Persistence.PersistenceBridge;
using peldador.Utils.Pause;
using peldador.Utils.LayerSystem;
using peldador.Cydevex.Views;
using peldador.M2HLocalization;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Inventory;
using peldador.Cydevex.Views.Loading;

namespace peldador.Cydevex
{
	public class StartScript : MonoBehaviour
	{
		private static readonly string CURRENT_VERSION = "1.0.5";
		[SerializeField]
		private GameObject _pcSplash;
		/// <summary>
		/// Shared by all instances; once it is true, Awake skips everything, including the splash
		/// removal and the OnLoadingFinished message.
		/// </summary>
		private static bool sIsInitialized;

		private void Awake()
		{
			if (sIsInitialized == false)
			{
				if (_pcSplash != null)
				{
					Destroy(_pcSplash);
				}
				sIsInitialized = true;
				Screen.sleepTimeout = SleepTimeout.NeverSleep;
				Application.targetFrameRate = 60;
				RewiredInitializer.Initialize();
				InventoryManager.Load(SavedInventory.Instance);
				LocalizationManager.LoadWithoutFallback<M2HLocalizationParser>();
				PoolInitializer.Initialize();
				ViewLoader.Initialize();
				GameTimeScheduler.Create();
				NextFrameScheduler.Create();
				CodeAnimationManager.Initialize();
				OverallPausableBehaviourGroup.Create();
				ControllerManager.AddController(new RewiredController());
				LayerManager.Initialize(Constants.GAME_WIDTH, Constants.GAME_HEIGHT, Constants.GAME_ORTOGRAPHIC_SIZE, false);
				LayerManager.Instance.YOffset = 40000f;
				LayerManager.Instance.ZOffset = 20000f;
				// The first delegate builds and shows the default loading view. The second maps an
				// alias to a view: it returns a WhiteLoadingView for "WhiteLoadingView" and null
				// for any other alias.
				LoadingManager.Initialize(delegate
				{
					LoadingView loadingView = PoolManager.Instance.PopWithoutPoolElement<LoadingView>();
					loadingView.Show();
					return loadingView;
				}, delegate(string alias)
				{
					if (alias == "WhiteLoadingView")
					{
						WhiteLoadingView whiteLoadingView = PoolManager.Instance.PopWithoutPoolElement<WhiteLoadingView>();
						whiteLoadingView.Show();
						return whiteLoadingView;
					}
					return null;
				}, Constants.LOADING_FORCED_TIME);
				LoadingManagerAdditions.Initialize();
				// A loading screen can be released only when the SoundManager reports no pending
				// loads.
				LoadingManager.SetCanReleaseLoadingFunc(() => SoundManager.IsThereAnyLoadingPending() == false);
				SoundManager.Initialize();
				// Reading Instance runs LastInputOrigin's static constructor, which creates its
				// persistent object at this point.
				LastInputOrigin.Instance.ToString();
				Scene scene = SceneManager.GetActiveScene();
				// Any scene other than the start scene gets every sound bank loaded here at once;
				// in the start scene no bank is loaded at this step.
				if (scene.name != Constants.SceneNames.START)
				{
					SoundManager.LoadAllBanks();
				}
				SocialNetwork.Initialize();
				ItemUnlockCentral.Initialize();
				EnemiesKillsAccounter.Initialize();
				UnharmedLevelFinishAccounter.Initialize();
				string lastVersionPlayed = SaveManager.GetLastVersionPlayed();
				// Runs once per change of the stored version. For a player who hasn't beaten level
				// 1_3 (a missing key reads as 0), touch movement control is set to Fixed. The
				// current version is then stored, so this block is skipped on the next launch.
				if (lastVersionPlayed != CURRENT_VERSION)
				{
					if (PersistenceManager.GetInt32("IsLevel_1_3_Beaten", 0) == 0)
					{
						SaveManager.SetCurrentTouchMovementControllerType(TouchMovementControllerTypes.Fixed);
					}
					SaveManager.SetLastVersionPlayed(CURRENT_VERSION);
				}
				PurchaseManager.Instance.Initialize();
				// Ads are set up only when the full game hasn't been bought; all three video
				// callbacks are empty.
				if (!SaveManager.GetHasInappedFullGame())
				{
					AdsMediator instance = AdsMediator.Instance;
					instance.Init(new List<IAdProvider>
					{
						new ChartboostProvider(),
						new VungleProvider("YOUR_VUNGLE_APP_ID", string.Empty),
						new AppLovinProvider("YOUR_APPLOVIN_SDK_KEY")
					}, false, 30f);
					AdsMediator.Instance.SetVideoActions(delegate
					{
					}, delegate
					{
					}, delegate(bool result)
					{
					});
				}
				// Sent last, so a receiver sees every system above already initialized.
				SendLoadingFinishedMessage();
			}
		}

		private void SendLoadingFinishedMessage()
		{
			// DontRequireReceiver stops Unity from logging an error when no component on this
			// GameObject has an OnLoadingFinished method.
			base.SendMessage("OnLoadingFinished", SendMessageOptions.DontRequireReceiver);
		}
	}
}
