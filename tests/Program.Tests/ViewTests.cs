// The views of the layer system as a player uses them: each loaded from its prefab by ViewLoader, shown
// by LayerManager and driven by touches and keys through the engine's Input and the controllers.
using System;
using System.Collections.Generic;
using System.Linq;
using peldador.Cydevex;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.LevelManagement;
using peldador.Cydevex.Views.LayerSystemViews;
using peldador.Cydevex.Views.LevelSelect;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Tests of the views loaded from their prefabs, using the inherited helpers and the private
	/// ones below; each test calls Boot and ends on asserts over layers, scenes, saved settings or
	/// texts.
	/// </summary>
	public class ViewTests : GameTest
	{
		// AdsMediator's static constructor makes a mediator of its own, never initialized, whose Update
		// rewrites the saved video count; made here, before the first test's engine reset, it is gone.
		private static GameObject Open(ViewsNames name, object dataPack = null)
		{
			// Loads a view and shows it on top, passing true and any data pack to AddLayerOnTop,
			// then lets 0.05 s pass before handing it back.
			GameObject lView = ViewLoader.Instance.LoadView(name);
			LayerManager.Instance.AddLayerOnTop(lView, true, dataPack);
			Run(0.05f);
			return lView;
		}

		private static bool Shown(GameObject view)
		{
			return LayerManager.Instance.IsLayerAdded(view);
		}

		private static GameObject Child(GameObject view, string name)
		{
			// Searches inactive children too, so hidden buttons can be checked; First throws if no
			// child has the name.
			return view.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
		}

		/// <summary>Taps a child of a shown view (one world unit a pixel, the view's centre mid-screen).</summary>
		private static void TapOn(GameObject view, string name)
		{
			// Worked: a child 200 right of and 100 below the view's centre is tapped at (1160,
			// 440).
			Vector3 lOffset = Child(view, name).transform.position - view.transform.position;
			Tap(960f + lOffset.x, 540f + lOffset.y);
		}

		/// <summary>A finger put on a child of a shown view, moved dx right and lifted.</summary>
		private static void Drag(GameObject view, string name, float dx)
		{
			Vector3 lOffset = Child(view, name).transform.position - view.transform.position;
			var lAt = new Vector2(960f + lOffset.x, 540f + lOffset.y);
			// Three frames: Began at the start point, Moved dx further and Ended 2 × dx from the
			// start, since the point moves after each frame.
			foreach (TouchPhase lPhase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
			{
				Input.SetTouches(new Touch { position = lAt, phase = lPhase });
				EngineLoop.Frame(1f / 60f);
				lAt.x += dx;
			}
		}

		private static string Text(GameObject view, string name)
		{
			// Line breaks become spaces, so the asserted texts do not depend on where the mesh
			// wraps.
			return Child(view, name).GetComponent<tk2dTextMesh>().text.Replace('\n', ' ');
		}

		private static List<string> WatchLayers()
		{
			var lAdded = new List<string>();
			// The handler stays on LayerManager for the rest of the test, so the list records, in
			// order, every layer added after the call.
			LayerManager.Instance.OnLayerAdd += layer => lAdded.Add(layer.name);
			return lAdded;
		}

		[Fact]
		public void ViewPausePausesUntilResumedAndItsSlidersSetTheVolumes()
		{
			Boot();
			var lBody = new GameObject("Body").AddComponent<Rigidbody>();
			lBody.velocity = Vector3.right;
			// The view is opened once for each way of leaving it: a tap on Resume, Escape, P or
			// Backspace.
			foreach (KeyCode lKey in new[] { KeyCode.None, KeyCode.Escape, KeyCode.P, KeyCode.Backspace })
			{
				GameObject lView = Open(ViewsNames.PauseView);
				// While the pause view shows, the body is stopped; each way out gives its velocity
				// back.
				Assert.Equal(Vector3.zero, lBody.velocity);
				if (lKey == KeyCode.None) TapOn(lView, "Resume"); else Press(lKey);
				Assert.False(Shown(lView));
				Assert.Equal(Vector3.right, lBody.velocity);
			}

			GameObject lPause = Open(ViewsNames.PauseView);
			// Dragging the effect slider far left saves a volume of 0; the music drag settles at
			// 0.75, and both icons change their sprite.
			Drag(lPause, "SoundEffectSlider", -400f);
			Drag(lPause, "MusicSlider", 150f);
			Assert.Equal(0f, PlayerPrefs.GetFloat("SoundEffectVolume", -1f));
			Assert.Equal(0.75f, PlayerPrefs.GetFloat("MusicVolume", -1f), 3);
			Assert.Equal(9, Child(lPause, "SoundEffectIcon").GetComponent<tk2dBaseSprite>().spriteId);
			Assert.Equal(3, Child(lPause, "MusicIcon").GetComponent<tk2dBaseSprite>().spriteId);
		}

		[Fact]
		public void ViewPauseRestartsTheLevelFromItsStartOrQuitsToItsLevelSelect()
		{
			Boot();
			// Level_2_3 is loaded and checkpoint 2 set, so the restart can be seen to clear it.
			LoadingManager.LoadAnotherScene("Level_2_3");
			Run(2.5f);
			LoadingManager.Checkpoint = 2;
			// The marker lives only in the current scene, so its destruction shows that the
			// restart reloaded the scene.
			var lMarker = new GameObject("Marker");

			TapOn(Open(ViewsNames.PauseView), "Restart");
			Run(2.5f);
			Assert.Equal("Level_2_3", SceneManager.GetActiveScene().name);
			Assert.True(lMarker == null);
			Assert.Null(LoadingManager.Checkpoint);
			Assert.False(new GameObject("Enemy").AddComponent<PausableBehaviour>().IsPaused); // the pause ended

			// Quitting from Level_2_3 goes to campaign 2's level select.
			TapOn(Open(ViewsNames.PauseView), "QuitLevel");
			Run(2.5f);
			Assert.Equal("LevelSelect_2", SceneManager.GetActiveScene().name);

			// the views of the scene left are gone from the layers: a new pause view resumes
			var lLog = new System.IO.StringWriter();
			System.IO.TextWriter lConsole = Console.Out;
			Console.SetOut(lLog);
			GameObject lPause;
			// Console output is captured and restored in finally, so exceptions logged during the
			// Escape presses can be looked for.
			try { Press(KeyCode.Escape); lPause = Open(ViewsNames.PauseView); Press(KeyCode.Escape); } finally { Console.SetOut(lConsole); }
			Assert.False(Shown(lPause));
			Assert.DoesNotContain("[Exception]", lLog.ToString());
		}

		[Fact]
		public void ViewSettingsSetsTheControlTypeAndVolumeLoadsItsScenesAndCloses()
		{
			Boot();
			GameObject lView = Open(ViewsNames.SettingsView);
			var lSprite = Child(lView, "ControlSprite").GetComponent<tk2dBaseSprite>();
			// The control sprite follows the type, 0 for Fixed and 1 for Dynamic, and each tap on
			// the button switches between them.
			Assert.Equal(0, lSprite.spriteId);
			TapOn(lView, "ControlButton");
			Assert.Equal(TouchMovementControllerTypes.Dynamic, SaveManager.GetCurrentTouchMovementControllerType());
			Assert.Equal(1, lSprite.spriteId);
			TapOn(lView, "ControlButton");
			Assert.Equal(TouchMovementControllerTypes.Fixed, SaveManager.GetCurrentTouchMovementControllerType());
			Assert.Equal(0, lSprite.spriteId);
			// A long drag to the left brings music to 0.
			Drag(lView, "MusicSlider", -300f);
			Assert.Equal(0f, SoundManager.MusicVolume);
			Assert.Equal(8, Child(lView, "MusicIcon").GetComponent<tk2dBaseSprite>().spriteId);

			var lLog = new System.IO.StringWriter();
			System.IO.TextWriter lConsole = Console.Out;
			Console.SetOut(lLog);
			try { TapOn(lView, "RestoreBtn"); } finally { Console.SetOut(lConsole); }
			// Restoring purchases fails on this platform and only logs that it did.
			Assert.Contains("RestorePurchases FAIL. Not supported on this platform", lLog.ToString());

			// Each way of closing (a tap on CloseButton, Escape, P or Backspace) destroys the
			// view, checked with Unity's null comparison; a fresh view is opened for the next one.
			foreach (KeyCode lKey in new[] { KeyCode.None, KeyCode.Escape, KeyCode.P, KeyCode.Backspace })
			{
				if (lKey == KeyCode.None) TapOn(lView, "CloseButton"); else Press(lKey);
				Run(0.05f);
				Assert.True(lView == null);
				lView = Open(ViewsNames.SettingsView);
			}
			// Credits and cinematics each load their own scene.
			TapOn(lView, "CreditsButton");
			Run(2.5f);
			Assert.Equal("Credits", SceneManager.GetActiveScene().name);
			TapOn(Open(ViewsNames.SettingsView), "CinematicButton");
			Run(2.5f);
			Assert.Equal("Cinematics", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ViewSettingsLayoutFollowsWhetherAJoystickIsAssigned()
		{
			Boot();
			GameObject lTouch = Open(ViewsNames.SettingsView);
			// With no joystick the volume controls sit at x −300 with the right column and close
			// button shown, and the crescent button shows while the game-center button stays
			// hidden.
			Assert.Equal(-300f, Child(lTouch, "VolumeControls").transform.localPosition.x);
			Assert.True(Child(lTouch, "Right").activeSelf && Child(lTouch, "CloseButton").activeSelf);
			Assert.True(Child(lTouch, "CrescentMoonButtonBackground").activeSelf);
			Assert.False(Child(lTouch, "GameCenterButtonBackground").activeSelf);
			// The touch layout is taken off before the joystick connects, so the next settings
			// view is built for the pad.
			LayerManager.Instance.RemoveLayer(lTouch, false, true);
			Run(0.05f);

			// Connecting a joystick recentres the controls at 0, hides the right column, the close
			// button and the crescent button, and starts with the selector shown on index 3.
			ReInput.ConnectController(new Joystick("Pad"));
			GameObject lPad = Open(ViewsNames.SettingsView);
			Assert.Equal(0f, Child(lPad, "VolumeControls").transform.localPosition.x);
			Assert.False(Child(lPad, "Right").activeSelf || Child(lPad, "CloseButton").activeSelf);
			Assert.False(Child(lPad, "CrescentMoonButtonBackground").activeSelf);
			Assert.Equal(3, lPad.GetComponent<SettingsView>().CurrentSelectedIndex);
			Assert.True(Child(lPad, "Selector").activeSelf);
		}

		[Fact]
		public void ViewQuitQuitsOnYesAndClosesOnNoBackOrEscape()
		{
			Boot();
			// Three ways to close without quitting: a tap on No, Escape or Backspace.
			foreach (KeyCode lKey in new[] { KeyCode.None, KeyCode.Escape, KeyCode.Backspace })
			{
				GameObject lView = Open(ViewsNames.QuitView);
				if (lKey == KeyCode.None) TapOn(lView, "NoButton"); else Press(lKey);
				Assert.False(Shown(lView));
			}
			Assert.False(Application.QuitRequested);
			// Only the yes button requests quit.
			TapOn(Open(ViewsNames.QuitView), "YesButton");
			Assert.True(Application.QuitRequested);
		}

		[Fact]
		public void ViewPleaseWaitOffersCancelAfterTenSecondsAndTellsTheOpener()
		{
			Boot();
			int lTold = 0;
			foreach (KeyCode lKey in new[] { KeyCode.None, KeyCode.Backspace, KeyCode.P, KeyCode.Return })
			{
				GameObject lView = Open(ViewsNames.PleaseWaitView);
				lView.GetComponent<PleaseWaitView>().WindowClosedFromInside += () => lTold++;
				// Worked: at 9.8 s the cancel button is still hidden and Backspace leaves the view
				// up; 0.2 s later, at 10 s, the button appears.
				Run(9.8f);
				Press(KeyCode.Backspace);
				Assert.False(Child(lView, "CancelButton").activeSelf);
				Assert.True(Shown(lView));
				Run(0.2f);
				Assert.True(Child(lView, "CancelButton").activeSelf);
				// Once it shows, a tap on it, Backspace, P or Return each close the view and raise
				// WindowClosedFromInside, four times in all.
				if (lKey == KeyCode.None) TapOn(lView, "CancelButton"); else Press(lKey);
				Assert.False(Shown(lView));
			}
			Assert.Equal(4, lTold);

			GameObject lOther = Open(ViewsNames.PleaseWaitView);
			lOther.GetComponent<PleaseWaitView>().WindowClosedFromInside += () => lTold++;
			// ExternalClose closes the view without raising the event, so the count stays at 4.
			lOther.GetComponent<PleaseWaitView>().ExternalClose();
			Assert.False(Shown(lOther));
			Assert.Equal(4, lTold);
		}

		[Fact]
		public void ViewWatchVideoShowsTheVideosLeftAndClosesOnceOneIsWatched()
		{
			// Three videos available and the last one watched 90 minutes before now, both written
			// before Boot.
			PlayerPrefs.SetInt("NumberOfAvailableVideos", 3);
			PlayerPrefs.SetString("MinuteStampVideoWatched", (AdsMediator.TicksToMinutes(DateTime.Now.Ticks) - 90).ToString());
			Boot();
			GameObject lView = Open(ViewsNames.WatchVideoView, new WatchVideoViewDatapack(1, 2));
			// One width per sliced bar: three full, the fourth at 30 and the last empty, next to a
			// countdown of 3h30.
			float[] lWidths = lView.GetComponentsInChildren<tk2dSlicedSprite>().Select(bar => (float)Math.Round(bar.dimensions.x)).ToArray();
			Assert.Equal(new[] { 100f, 100f, 100f, 30f, 0f }, lWidths);
			Assert.Equal("Next video in 3h30", Text(lView, "AnotherVideoText"));
			Assert.Equal("Buy $1.99", Text(lView, "BuyAndPriceText"));

			List<string> lAdded = WatchLayers();
			bool lWatched = false;
			lView.GetComponent<WatchVideoView>().ClosedAnimationEnded += (view, watched, purchased) => lWatched = watched;
			// Watching puts up a single PleaseWaitView, closes this view with watched true and
			// uses one video, going from 3 to 2.
			TapOn(lView, "BtnWatch1");
			Run(0.1f);
			Assert.Equal("PleaseWaitView(Clone)", Assert.Single(lAdded));
			Assert.False(Shown(lView));
			Assert.True(lWatched);
			Assert.Equal(2, AdsMediator.Instance.BufferedNumberOfAvailableVideos);
		}

		[Fact]
		public void ViewWatchVideoStaysWhenTheStoreAnswersUnpaidAndThePaywallOffersOnlyBuy()
		{
			Boot();
			GameObject lView = Open(ViewsNames.WatchVideoView, new WatchVideoViewDatapack(1, 2));
			List<string> lAdded = WatchLayers();
			// Buying when the store answers unpaid shows a PleaseWaitView and leaves this view up
			// and on top.
			TapOn(lView, "BtnBuy1");
			Run(0.1f);
			Assert.Equal("PleaseWaitView(Clone)", Assert.Single(lAdded));
			Assert.True(Shown(lView));
			Assert.Same(lView, LayerManager.Instance.GetCurrentTopLayer());

			GameObject lPaywall = Open(ViewsNames.WatchVideoView, new WatchVideoViewDatapack(2, 4));
			// With the (2, 4) data pack only the buy button and the paywall background show.
			Assert.False(Child(lPaywall, "BtnWatch1").activeSelf || Child(lPaywall, "NoVideosAvailable").activeSelf || Child(lPaywall, "Or").activeSelf);
			Assert.True(Child(lPaywall, "BtnBuy1").activeSelf && Child(lPaywall, "PayWallBG").activeSelf);
		}

		/// <summary>
		/// The level-select screen of a campaign as its scene holds it, on the scene's camera (one world unit a
		/// pixel, the origin mid-screen) over the shortcuts of levels 1 to count, 300 apart; returns its HUD.
		/// </summary>
		private static GameObject OpenLevelSelect(int campaign, int count)
		{
			// The camera's orthographic size of 540 makes one world unit one pixel on a screen
			// 1080 pixels high.
			var lScreen = new GameObject("LevelSelect_" + campaign, typeof(Camera));
			lScreen.GetComponent<Camera>().orthographicSize = 540f;
			lScreen.transform.position = new Vector3(0f, 0f, -10f);
			var lDatabase = new GameObject("Levels").AddComponent<LevelShortcutDatabase>();
			// Shortcuts are made from the highest level down. Worked: x = level × 300 − 750 puts
			// levels 1 to 4 at −450, −150, 150 and 450.
			for (int lLevel = count; lLevel >= 1; lLevel--)
			{
				var lShortcut = new GameObject("Level" + lLevel, typeof(BoxCollider)).AddComponent<LevelShortcut>();
				lShortcut.GetComponent<BoxCollider>().size = new Vector3(200f, 200f, 10f);
				lShortcut.transform.position = new Vector3(lLevel * 300f - 750f, 0f, 0f);
				Set(lShortcut, "_levelIndex", lLevel);
				lShortcut.transform.parent = lDatabase.transform;
			}
			var lContainer = lScreen.AddComponent<LevelSelectContainer>();
			Set(lContainer, "_campaign", campaign);
			Set(lContainer, "_levelShortcutDatabase", lDatabase);
			// Once the container has started, the HUD it put up is the top layer and is returned.
			Run(0.05f);
			return LayerManager.Instance.GetCurrentTopLayer();
		}

		[Fact]
		public void ViewLevelSelectScreenSelectsLevelsAndEntersThemBehindTheWatchVideoView()
		{
			Boot();
			SceneManager.LoadScene("LevelSelect_2");
			GameObject lHud = OpenLevelSelect(2, 4);
			Assert.Equal("The Reef - Level 1", Text(lHud, "CampaignName"));
			// The right arrow moves the selection from level 1 to level 2.
			Press(KeyCode.RightArrow);
			Assert.Equal("The Reef - Level 2", Text(lHud, "CampaignName"));

			// The tap lands 450 right of centre, on level 4's shortcut.
			Tap(960f + 450f, 540f);
			Assert.Equal("The Reef - Level 4", Text(lHud, "CampaignName"));
			// Level 4 opens the paywall form of the watch-video view; after the unpaid buy, Escape
			// closes it and the level select stays.
			TapOn(lHud, "PlayButton");
			Run(0.05f);
			GameObject lPaywall = LayerManager.Instance.GetCurrentTopLayer();
			Assert.True(Child(lPaywall, "PayWallBG").activeSelf);
			TapOn(lPaywall, "BtnBuy1");
			Run(0.1f);
			Press(KeyCode.Escape);
			Run(2.5f);
			Assert.True(lPaywall == null);
			Assert.Equal("LevelSelect_2", SceneManager.GetActiveScene().name);

			// The left arrow goes back to level 3, whose play button opens the view with a watch
			// button; watching enters Level_2_3.
			Press(KeyCode.LeftArrow);
			TapOn(lHud, "PlayButton");
			Run(0.05f);
			TapOn(LayerManager.Instance.GetCurrentTopLayer(), "BtnWatch1");
			Run(2.5f);
			Assert.Equal("Level_2_3", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ViewLevelSelectHUDLeadsToItsViewsTheNextCampaignAndBoughtLevels()
		{
			Boot();
			PlayerPrefs.SetInt("IsLevel_2_3_Beaten", 1);
			GameObject lHud = OpenLevelSelect(2, 3);
			// Without a gamepad both hints are hidden.
			Assert.False(Child(lHud, "SettingsHint").activeSelf || Child(lHud, "TabNextHint").activeSelf);
			List<string> lAdded = WatchLayers();
			TapOn(lHud, "SettingsButton");
			// While the settings view is up the right arrow does not reach the HUD, as the name
			// still on level 1 shows; Escape closes settings and Backspace opens the quit view.
			Run(0.05f);
			Press(KeyCode.RightArrow);
			Press(KeyCode.Escape);
			Run(0.05f);
			Press(KeyCode.Backspace);
			Run(0.05f);
			Assert.Equal(new[] { "SettingsView(Clone)", "QuitView(Clone)" }, lAdded);
			Assert.Equal("The Reef - Level 1", Text(lHud, "CampaignName"));
			Press(KeyCode.Escape);
			Run(0.05f);
			// E, with level 2_3 marked beaten, goes to campaign 3's level select.
			Press(KeyCode.E);

			Run(2.5f);
			Assert.Equal("LevelSelect_3", SceneManager.GetActiveScene().name);
			SaveManager.SetHasInappedFullGame();
			OpenLevelSelect(3, 3);
			// With the full game bought, X enters Level_3_1 without any watch-video view.
			Press(KeyCode.X);
			Run(2.5f);
			Assert.Equal("Level_3_1", SceneManager.GetActiveScene().name);
			Assert.DoesNotContain("WatchVideoView(Clone)", lAdded);
		}

		[Fact]
		public void ViewLevelSelectHUDShowsTheArrowsByCampaignAndTheHintsWithAGamepad()
		{
			Boot();
			ReInput.ConnectController(new Joystick("Pad"));
			PlayerPrefs.SetInt("IsLevel_3_3_Beaten", 1);
			GameObject lFirst = OpenLevelSelect(1, 3);
			// The first campaign shows neither arrow; the last shows only the back arrow and, with
			// its levels beaten, no play button.
			Assert.False(Child(lFirst, "BackButton").activeSelf || Child(lFirst, "AdvanceButton").activeSelf);
			GameObject lLast = OpenLevelSelect(3, 3);
			Assert.True(Child(lLast, "BackButton").activeSelf);
			Assert.False(Child(lLast, "AdvanceButton").activeSelf || Child(lLast, "PlayButton").activeSelf);
			// With a gamepad the tab and button hints show, with these texts.
			Assert.True(Child(lLast, "TabBackHint").activeSelf);
			Assert.Equal("Press Pause for settings", Text(lLast, "SettingsHint"));
			Assert.Equal("Press B to quit", Text(lLast, "QuitHint"));
		}

		[Fact]
		public void ViewSelectionShowsOnTheFirstKeyMovesOverUsableItemsAndCommitPresses()
		{
			Boot();
			GameObject lView = Open(ViewsNames.SettingsView);
			var lSettings = lView.GetComponent<SettingsView>();
			// With no joystick the selector starts hidden, and the first key only shows it, on
			// index 0.
			Assert.False(lSettings.IsShowingSelector || Child(lView, "Selector").activeSelf);
			Press(KeyCode.DownArrow);
			Assert.True(Child(lView, "Selector").activeSelf);
			Assert.Equal(0, lSettings.CurrentSelectedIndex);
			Press(KeyCode.DownArrow);
			Assert.Equal(2, lSettings.CurrentSelectedIndex); // the hidden game-center button is passed over
			Assert.Equal(Child(lView, "CreditsButton").transform.position, Child(lView, "Selector").transform.position);
			Press(KeyCode.UpArrow);
			Press(KeyCode.UpArrow);
			Assert.Equal(0, lSettings.CurrentSelectedIndex);

			// A tap hides the selector again.
			Tap(960f, 540f);
			Assert.False(lSettings.IsShowingSelector || Child(lView, "Selector").activeSelf);
			// Three rights and a left end on index 3 and leave the effect volume at 0.9.
			foreach (KeyCode lKey in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.LeftArrow })
			{
				Press(lKey);
			}
			Assert.Equal(3, lSettings.CurrentSelectedIndex);
			Assert.Equal(0.9f, SoundManager.SoundEffectVolume, 3);
			Press(KeyCode.DownArrow);
			Press(KeyCode.DownArrow);
			// Return presses the item reached, here the control type, which is set to Dynamic.
			Press(KeyCode.Return);
			Assert.Equal(TouchMovementControllerTypes.Dynamic, SaveManager.GetCurrentTouchMovementControllerType());
		}

		[Fact]
		public void ViewSelectionWithAJoystickShowsFromTheStartOnTheFirstUsableItem()
		{
			Boot();
			ReInput.ConnectController(new Joystick("Pad"));
			GameObject lPause = Open(ViewsNames.PauseView);
			// With a joystick the selector shows from the start, and a tap neither hides it nor
			// moves it off the first item, the thumb of the slider.
			Assert.True(lPause.GetComponent<PauseView>().IsShowingSelector);
			Tap(960f, 540f);
			Assert.Equal(Child(lPause, "Thumb").transform.position, Child(lPause, "Selector").transform.position);
			Assert.True(Child(lPause, "Selector").activeSelf);
			Press(KeyCode.Escape);

			GameObject lPaywall = Open(ViewsNames.WatchVideoView, new WatchVideoViewDatapack(2, 4));
			// On the paywall the hidden watch button is passed over, so the first usable item is
			// index 1.
			Assert.Equal(1, lPaywall.GetComponent<WatchVideoView>().CurrentSelectedIndex);
			Press(KeyCode.Escape);

			GameObject lQuit = Open(ViewsNames.QuitView);
			// Return presses the first usable item of the quit view, which closes it.
			Press(KeyCode.Return);
			Assert.False(Shown(lQuit));
		}
	}
}
