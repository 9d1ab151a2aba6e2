// The jobs that run through the plug-in stand-ins: ad mediation, the full-game purchase and the input
// controllers, as StartScript sets them up, then the rules and error paths they rest on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using CnControls;
using peldador.Cydevex;
using peldador.Cydevex.Controllers;
using Rewired;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Program.Tests
{
	public abstract class PluginJobTest : GameTest, IDisposable
	{
		/// <summary>
		/// Binding flags for private static fields: the SDK events' handler fields and
		/// ControllerManager's controller list.
		/// </summary>
		private const BindingFlags STATIC = BindingFlags.NonPublic | BindingFlags.Static;

		/// <summary>
		/// Boot(), after dropping what earlier starts in this process left behind: the providers of earlier tests
		/// stay subscribed to the SDKs' static events (and through them their mediators, which would count this
		/// test's videos in its preferences too), their controllers stay in ControllerManager (the first answers
		/// GetController), and the purchase manager keeps its store and the handlers of earlier views.
		/// </summary>
		protected static void Start()
		{
			// A field-like static event keeps its handlers in a private static field of the same
			// name, so setting that field to null unsubscribes every handler left by earlier tests
			// in this process.
			foreach (Type lSdk in new[] { typeof(Chartboost), typeof(Vungle) })
			{
				foreach (EventInfo lEvent in lSdk.GetEvents())
				{
					lSdk.GetField(lEvent.Name, STATIC).SetValue(null, null);
				}
			}
			// Cleared before Boot, so GetController in this test finds the controllers this start
			// adds, not the ones an earlier test registered.
			DropControllers();
			// The Instance property is set through reflection with a new manager, so this start
			// has no store and no handlers from earlier tests.
			typeof(PurchaseManager).GetProperty("Instance").SetValue(null, new PurchaseManager());
			Boot();
		}

		/// <summary>
		/// The list is cast to the non-generic IList so it can be cleared whatever its element type
		/// is.
		/// </summary>
		private static void DropControllers()
		{
			((IList)typeof(ControllerManager).GetField("sControllers", STATIC).GetValue(null)).Clear();
		}

		/// <summary>A later start of the game in the same preferences folder.</summary>
		protected static void Restart()
		{
			// Preferences are not touched, so values saved by the previous start (such as three
			// remaining videos) are read again by the new one.
			EngineLoop.Reset();
			Start();
		}

		/// <summary>
		/// xUnit disposes each test class instance after its test, so the static values the tests
		/// change (platform, paid purchases, fixed step) go back to their defaults before the next
		/// test; 0.02 s is Unity's default fixed step.
		/// </summary>
		public void Dispose()
		{
			DropControllers();
			Application.platform = RuntimePlatform.LinuxPlayer;
			UnityPurchasing.paidForTests = false;
			Time.fixedDeltaTime = 0.02f;
		}
	}

	public class PluginJobAdsTests : PluginJobTest
	{
		private static AdsMediator Ads => AdsMediator.Instance;

		private static List<IInterstitialProvider> Interstitials()
		{
			// Reads the mediator's private provider list, so a test can cache an ad on a chosen
			// provider and knows the order the providers take turns in.
			return (List<IInterstitialProvider>)typeof(AdsMediator).GetField("mInterstitialProviderArray", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ads);
		}

		private static (bool, Type) ShowInterstitial()
		{
			(bool, Type)? lResult = null;
			// The callback must run inside ShowInterstitial: if it runs later, lResult is still
			// null and .Value throws InvalidOperationException, so this helper only fits providers
			// that answer right away.
			Ads.ShowInterstitial((shown, provider) => lResult = (shown, provider));
			return lResult.Value;
		}

		[Fact]
		public void InterstitialComesAfterItsCooldownFromTheProvidersInTurn()
		{
			Start();
			List<IInterstitialProvider> lProviders = Interstitials();
			Type lFirst = lProviders[0].GetType(), lSecond = lProviders[1].GetType();
			// Right after start no ad is shown.
			Assert.Equal((false, null), ShowInterstitial());

			// Even after 16 s nothing is shown until a provider has an ad cached; a cached ad on
			// the second provider is shown once, and a call right after it gets nothing.
			Run(16f);
			Assert.Equal((false, null), ShowInterstitial());
			lProviders[1].CacheInterstitial();
			Assert.Equal((true, lSecond), ShowInterstitial());
			Assert.Equal((false, null), ShowInterstitial());

			// Each 31 s wait makes room for one more ad, and the shows alternate: first provider,
			// then second.
			Run(31f);
			Assert.Equal((true, lFirst), ShowInterstitial());
			Run(31f);
			Assert.Equal((true, lSecond), ShowInterstitial());
		}

		[Fact]
		public void ProviderThatDoesNotAnswerTimesOutAfterThreeSeconds()
		{
			Start();
			Run(16f);
			// Deactivating the AppLovin listener object means the provider's show never gets an
			// answer.
			GameObject lListener = UnityEngine.Object.FindObjectsOfType<AppLovinEventListener>()[0].gameObject;
			lListener.SetActive(false);
			Interstitials().Find(provider => provider is AppLovinProvider).CacheInterstitial();
			var lResults = new List<(bool, Type)>();

			Ads.ShowInterstitial((shown, provider) => lResults.Add((shown, provider)));
			// Expects no result at 2.9 s and a single failed (false, null) result at 3.1 s, with
			// the mediator no longer showing.
			Run(2.9f);
			Assert.Empty(lResults);
			Run(0.2f);
			Assert.Equal(new[] { (false, (Type)null) }, lResults);
			Assert.False(Ads.IsShowingInterstitial);

			lListener.SetActive(true);
			// A late hidden event after the timeout must not add a second result to the callback.
			lListener.SendMessage("onAppLovinEventReceived", "HIDDENINTER");
			Assert.Single(lResults);
		}

		[Fact]
		public void RewardedVideosAreLimitedSpentRechargedAndKeptForTheNextStart()
		{
			Start();
			int lRewards = 0;
			Ads.VideoResult += (sender, e) => lRewards += e.Success ? 1 : 0;
			// The count starts at the limit of 5; each watched video gives one reward and takes
			// one away.
			Assert.Equal(5, Ads.BufferedNumberOfAvailableVideos);
			Ads.ShowVideo();
			Ads.ShowVideo();
			Assert.Equal(2, lRewards);
			Assert.Equal(3, Ads.BufferedNumberOfAvailableVideos);

			Restart();
			Assert.Equal(3, Ads.BufferedNumberOfAvailableVideos);
			// The loop is capped at 5 so that a mediator that never runs out cannot hang the test.
			for (int i = 0; i < 5 && Ads.IsVideoAvailable(); i++)
			{
				Ads.ShowVideo();
			}
			Assert.Equal(0, Ads.BufferedNumberOfAvailableVideos);
			Assert.False(Ads.IsVideoAvailable());

			// With a 600 s fixed step the 5 h frame runs as 30 fixed steps instead of 900,000 at
			// 0.02 s; 5 h is one recharge period (see the 650-minute case below), so one video
			// comes back.
			Time.fixedDeltaTime = 600f;
			EngineLoop.Frame(5 * 3600f);
			EngineLoop.Frame(1f / 60f);
			Assert.Equal(1, Ads.BufferedNumberOfAvailableVideos);
			Assert.True(Ads.IsVideoAvailable());

			// the next recharge period starts at that recharge: a new start brings no video before it ends
			Restart();
			Assert.Equal(1, Ads.BufferedNumberOfAvailableVideos);
		}

		[Fact]
		public void VideoNotWatchedToTheEndIsNotSpent()
		{
			Start();
			var lResults = new List<bool>();
			Ads.VideoResult += (sender, e) => lResults.Add(e.Success);
			// Gets Vungle's private static event field and invokes it directly, as the SDK would
			// when an ad ends.
			var lFinished = (Action<AdFinishedEventArgs>)typeof(Vungle).GetField("onAdFinishedEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// IsCompletedView false gives one failed VideoResult and leaves the count at 5.
			lFinished(new AdFinishedEventArgs { IsCompletedView = false });
			Assert.Equal(new[] { false }, lResults);
			Assert.Equal(5, Ads.BufferedNumberOfAvailableVideos);
		}

		[Fact]
		public void VideosRechargedWhileClosedCountWholePeriodsUpToTheLimit()
		{
			Start();
			// Four of the five videos are watched, leaving 1.
			for (int i = 0; i < 4; i++)
			{
				Ads.ShowVideo();
			}
			Assert.Equal(1, Ads.BufferedNumberOfAvailableVideos);

			// the last video was watched 10 h 50 min before the next start
			long lNow = AdsMediator.TicksToMinutes(DateTime.Now.Ticks);
			// The stamp is saved as minutes in a string; 650 min is two 300-min periods (1 + 2 = 3
			// videos) plus 50 min, so 250 min = 15,000 s remain, which the range allows for time
			// passing during the test.
			PlayerPrefs.SetString("MinuteStampVideoWatched", (lNow - 650).ToString());
			Restart();
			Assert.Equal(3, Ads.BufferedNumberOfAvailableVideos);
			Assert.InRange(Ads.VideoRechargeRemainingTimeInSeconds, 14900f, 15000f);

			// 100,000 min is about 333 periods, but the count stops at the limit of 5.
			PlayerPrefs.SetString("MinuteStampVideoWatched", (lNow - 100000).ToString());
			Restart();
			Assert.Equal(5, Ads.BufferedNumberOfAvailableVideos);
		}

		[Fact]
		public void FullGameOwnerGetsNoAds()
		{
			// Saved before Start, so the game boots already marked as owning the full game.
			SaveManager.SetHasInappedFullGame();
			Start();
			int lVideos = 0;
			Ads.VideoStarted += (sender, e) => lVideos++;
			// 31 s is the wait that brings an interstitial in the cooldown test, yet none is shown
			// here.
			Run(31f);
			Assert.Equal((false, null), ShowInterstitial());
			Assert.False(Ads.IsVideoAvailable());
			Ads.ShowVideo();
			Assert.Equal(0, lVideos);
		}
	}

	public class PluginJobPurchaseTests : PluginJobTest
	{
		private const string FULL_GAME = PurchaseManager.FULL_GAME_PURCHASE_ID;

		private static List<(Product, bool)> Finished()
		{
			var lFinished = new List<(Product, bool)>();
			// Call after Start: Start replaces Instance, and a handler added to an earlier manager
			// would not see this one's purchases.
			PurchaseManager.Instance.ItemPurchaseFinished += (item, success) => lFinished.Add((item, success));
			return lFinished;
		}

		[Fact]
		public void FullGamePurchaseIsAnsweredUnpaid()
		{
			Start();
			Assert.True(PurchaseManager.Instance.TryGetProductPrice(FULL_GAME, out string lPrice));
			Assert.Equal("$1.99", lPrice);
			List<(Product, bool)> lFinished = Finished();

			// Without paidForTests the purchase reports one failed result for the full-game
			// product and nothing is saved.
			PurchaseManager.Instance.PurchaseProduct(FULL_GAME);
			Assert.Equal(FULL_GAME, Assert.Single(lFinished).Item1.definition.id);
			Assert.False(lFinished[0].Item2);
			Assert.False(SaveManager.GetHasInappedFullGame());

			// Restoring an unpaid purchase raises no event and saves nothing.
			PurchaseManager.Instance.RestorePurchases();
			Assert.Single(lFinished);
			Assert.False(SaveManager.GetHasInappedFullGame());
		}

		[Fact]
		public void PaidPurchaseUnlocksTheGameAndOnlyApplePlatformsRestoreIt()
		{
			// Set before Start so purchases in this test are answered as paid.
			UnityPurchasing.paidForTests = true;
			Start();
			List<(Product, bool)> lFinished = Finished();
			PurchaseManager.Instance.PurchaseProduct(FULL_GAME);
			Assert.True(Assert.Single(lFinished).Item2);
			Assert.True(SaveManager.GetHasInappedFullGame());

			// the same store account on another device
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
			PurchaseManager.Instance.RestorePurchases();
			Assert.False(SaveManager.GetHasInappedFullGame());
			Application.platform = RuntimePlatform.IPhonePlayer;
			PurchaseManager.Instance.RestorePurchases();
			Assert.True(SaveManager.GetHasInappedFullGame());
			Assert.Single(lFinished);
		}

		[Fact]
		public void PurchaseBeforeTheStoreIsReadyStartsItAndAnUnknownProductFails()
		{
			// No Start here, so this manager has no store yet: the price lookup fails and gives an
			// empty string.
			typeof(PurchaseManager).GetProperty("Instance").SetValue(null, new PurchaseManager());
			List<(Product, bool)> lFinished = Finished();
			Assert.False(PurchaseManager.Instance.TryGetProductPrice(FULL_GAME, out string lPrice));
			Assert.Equal("", lPrice);

			// A purchase before the store is ready reports nothing, but afterwards the price can
			// be read.
			PurchaseManager.Instance.PurchaseProduct(FULL_GAME);
			Assert.Empty(lFinished);
			Assert.True(PurchaseManager.Instance.TryGetProductPrice(FULL_GAME, out lPrice));

			// An id the store does not know reports (null, false), and a second full-game purchase
			// now gives a second result.
			PurchaseManager.Instance.PurchaseProduct("unknown");
			Assert.Equal((null, false), Assert.Single(lFinished));
			PurchaseManager.Instance.PurchaseProduct(FULL_GAME);
			Assert.Equal(2, lFinished.Count);
		}
	}

	public class PluginJobInputTests : PluginJobTest
	{
		private static void Frame()
		{
			// One frame at 60 frames per second.
			EngineLoop.Frame(1f / 60f);
		}

		[Fact]
		public void KeysOfTheActionMapMakeCommands()
		{
			Start();
			// For each key: down is true only on the frame the key goes down, up is true only on
			// the frame it is released, and each clears after one Frame.
			foreach ((KeyCode lKey, string lCommand) in new[] { (KeyCode.P, "PAUSE"), (KeyCode.Backspace, "BACK"), (KeyCode.Return, "COMMIT"), (KeyCode.LeftArrow, "LEFT"), (KeyCode.RightArrow, "RIGHT") })
			{
				Input.SetKey(lKey, true);
				Assert.True(ControllerManager.TestCommandDown(lCommand), lCommand);
				Assert.False(ControllerManager.TestCommandUp(lCommand));
				Frame();
				Assert.False(ControllerManager.TestCommandDown(lCommand));
				Input.SetKey(lKey, false);
				Assert.True(ControllerManager.TestCommandUp(lCommand), lCommand);
				Frame();
				Assert.False(ControllerManager.TestCommandUp(lCommand));
			}
		}

		[Fact]
		public void TouchControllerFedFromCnAxesWhenNoMouseOrJoystick()
		{
			Start();
			RewiredController lController = ControllerManager.GetController<RewiredController>();
			var lAxis = new VirtualAxis("Horizontal") { Value = 0.7f };
			var lAttack = new VirtualButton("Attack");
			CnInputManager.RegisterVirtualAxis(lAxis);
			CnInputManager.RegisterVirtualButton(lAttack);
			try
			{
				Frame();
				// While the mouse is connected the touch axis is ignored, so the offset stays 0
				// even with the axis at 0.7.
				Assert.Equal(0f, lController.WalkJoystickOffset.x);
				ReInput.DisconnectController(ReInput.players.GetPlayer(0).controllers.Mouse);
				// After the mouse is disconnected, the next frame reads the Cn axis and button.
				Frame();
				lAttack.Press();
				Assert.True(ControllerManager.TestCommandDown("ATTACK"));
				Assert.Equal(0.7f, lController.WalkJoystickOffset.x);
			}
			finally
			{
				// Unregistered in finally so the axis and button do not reach later tests in the
				// same process; the last Frame lets the controllers read the state without them.
				CnInputManager.UnregisterVirtualAxis(lAxis);
				CnInputManager.UnregisterVirtualButton(lAttack);
				Frame();
			}
		}

		[Fact]
		public void AssignedControllersDecideTheTouchControllerAndTheAppleTvJoystick()
		{
			Start();
			RewiredController lController = ControllerManager.GetController<RewiredController>();
			Mouse lMouse = ReInput.players.GetPlayer(0).controllers.Mouse;
			var lRemote = new Joystick("Siri Remote");
			Assert.False(lController.HasCustomControllerAssigned);
			// Expects the touch controller to count as assigned once the mouse is gone; a Siri
			// Remote joystick takes its place and counts as the only Apple TV joystick until a
			// second joystick joins.
			ReInput.DisconnectController(lMouse);
			Assert.True(lController.HasCustomControllerAssigned);

			ReInput.ConnectController(lRemote);
			Assert.False(lController.HasCustomControllerAssigned);
			Assert.True(lController.HasJoystickAssigned);
			Assert.True(lController.HasOnlyAppleTVJoystickAssigned);
			ReInput.ConnectController(new Joystick("Gamepad"));
			Assert.False(lController.HasOnlyAppleTVJoystickAssigned);

			// On Android the touch controller counts as assigned even with the mouse connected
			// again.
			Application.platform = RuntimePlatform.Android;
			ReInput.ConnectController(lMouse);
			Assert.True(lController.HasCustomControllerAssigned);
		}

		[Fact]
		public void ControllerManagerAnswersForAnyOfItsControllers()
		{
			Start();
			Assert.Null(ControllerManager.GetController<CNController>());
			var lCn = new CNController();
			// Adds a CN controller to the manager's list; before that GetController returned null
			// for this type.
			ControllerManager.AddController(lCn);
			Assert.Same(lCn, ControllerManager.GetController<CNController>());
			var lAttack = new VirtualButton("Attack");
			CnInputManager.RegisterVirtualButton(lAttack);
			try
			{
				lAttack.Press();
				// The Rewired controller does not see the virtual Attack button, yet
				// TestCommandDown is true because the CN controller does: the manager answers if
				// any of its controllers has the command down.
				Assert.False(ControllerManager.GetController<RewiredController>().IsMakingCommandDown("ATTACK"));
				Assert.True(ControllerManager.TestCommandDown("ATTACK"));
				Assert.False(ControllerManager.TestCommandDown("JUMP"));
			}
			finally
			{
				CnInputManager.UnregisterVirtualButton(lAttack);
			}
		}
	}
}
