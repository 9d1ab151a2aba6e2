// The jobs of peldador.Utils: the translations that the start loads and the layer system that shows views,
// then the rules of the own utilities that the game's jobs rest on.
using System;
using System.Collections.Generic;
using System.Globalization;
using peldador.Cydevex;
using peldador.Cydevex.Views.Loading;
using peldador.M2HLocalization;
using peldador.tk2d;
using peldador.Utils;
using peldador.Utils.Animations;
using peldador.Utils.LayerSystem;
using peldador.Utils.Pause;
using peldador.Utils.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
	/// <summary>
	/// Tests of the utilities, each driving the engine through the helpers inherited from GameTest;
	/// the tests that need the running game call Boot first, and the others build their objects
	/// alone.
	/// </summary>
	public class UtilsTests : GameTest
	{
		[Fact]
		public void UtilsLocalizationAnswersFromTheShippedEnglishFile()
		{
			Boot();
			// Lookups read the shipped English texts by session and key, and a text may hold a
			// line break, as the second key shows.
			Assert.Equal("Buy", LocalizationManager.GetText("UI", "BUY"));
			Assert.Equal("Help an\nindie developer", LocalizationManager.GetText("UI", "HELP_AN_INDIE_DEVELOPER"));
			// Worked: the three keys give "Buy", nothing for the missing key, and "Full game",
			// joined by line breaks, so the empty middle text leaves two breaks in a row instead
			// of being dropped.
			Assert.Equal("Buy\n\nFull game", LocalizationManager.GetConcatenatedTexts("UI", "BUY", "NO_SUCH_KEY", "FULL_GAME"));
			// An unknown session answers an empty string instead of throwing, and the Contains
			// checks below answer false for both kinds of miss.
			Assert.Equal("", LocalizationManager.GetText("NO_SUCH_SESSION", "BUY"));
			Assert.False(LocalizationManager.ContainsSession("NO_SUCH_SESSION"));
			Assert.False(LocalizationManager.ContainsKey("UI", "NO_SUCH_KEY"));
			Assert.False(LocalizationManager.ContainsKey("NO_SUCH_SESSION", "BUY"));
			// Every session and key the code names is in the shipped file.
			var lSessions = typeof(LocalizationReferences.Sessions).GetFields();
			// The constants are read by reflection, with GetValue(null) since they are static
			// fields; a key passes when at least one session holds it, so keys are not tied to a
			// particular session.
			Assert.All(lSessions, session => Assert.True(LocalizationManager.ContainsSession((string)session.GetValue(null))));
			Assert.All(typeof(LocalizationReferences.Keys).GetFields(), key =>
				Assert.Contains(lSessions, session => LocalizationManager.ContainsKey((string)session.GetValue(null), (string)key.GetValue(null))));
		}

		[Fact]
		public void UtilsLocalizationFallsBackWhenTheDeviceLanguageHasNoFile()
		{
			// The thread's UI culture is changed below, so it is saved here and put back in
			// finally whatever an assertion throws, leaving later tests on their own culture.
			CultureInfo lCulture = CultureInfo.CurrentUICulture;
			try
			{
				// With no French file, the manager still reports French as the current language
				// but answers with the English texts, as the next asserts show.
				CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
				LocalizationManager.Load<M2HLocalizationParser>();
				Assert.Equal(SystemLanguage.French, LocalizationManager.CurrentLanguage);
				Assert.Equal("Buy", LocalizationManager.GetText("UI", "BUY"));
				Assert.True(LocalizationManager.ContainsSession("UI"));
				Assert.True(LocalizationManager.ContainsKey("UI", "BUY"));
				// Asking by name for a language that has no file is not softened by the fallback:
				// it throws InvalidOperationException.
				Assert.Throws<InvalidOperationException>(() => LocalizationManager.Load<M2HLocalizationParser>(SystemLanguage.German));

				// With a parser that throws on an unknown session, the manager's ContainsKey still
				// answers false instead of passing on KeyNotFoundException.
				LocalizationManager.Load<AssetLikeParser>();
				Assert.True(LocalizationManager.ContainsSession("UI"));
				Assert.False(LocalizationManager.ContainsKey("NO_SUCH_SESSION", "BUY"));
				// Without fallback the French load finds nothing and the parser stays unloaded;
				// lookups then give an empty string and false instead of the parser's
				// NullReferenceException.
				LocalizationManager.LoadWithoutFallback<AssetLikeParser>();
				Assert.Equal("", LocalizationManager.GetText("UI", "BUY"));
				Assert.False(LocalizationManager.ContainsKey("UI", "BUY"));
				// Back on an English culture the ordinary load succeeds again, and unknown
				// sessions still answer false.
				CultureInfo.CurrentUICulture = new CultureInfo("en-US");
				LocalizationManager.Load<AssetLikeParser>();
				Assert.False(LocalizationManager.ContainsKey("NO_SUCH_SESSION", "BUY"));
			}
			finally
			{
				CultureInfo.CurrentUICulture = lCulture;
			}
		}

		/// <summary>
		/// The shipped files read with the contract of the asset parser: a lookup needs a loaded file, and
		/// ContainsKey throws for a session that the file lacks.
		/// </summary>
		private class AssetLikeParser : M2HLocalizationParser
		{
			/// <summary>
			/// Set by each Load to whether the base parser loaded a file; until a Load succeeds,
			/// every lookup throws.
			/// </summary>
			private bool mLoaded;

			public override bool Load(SystemLanguage systemLanguage)
			{
				// The value of the assignment is returned, so the caller sees the same success
				// flag the parser keeps.
				return mLoaded = base.Load(systemLanguage);
			}

			public override bool ContainsSession(string session)
			{
				return mLoaded ? base.ContainsSession(session) : throw new NullReferenceException();
			}

			public override bool ContainsKey(string session, string key)
			{
				// ContainsKey goes through ContainsSession, so an unloaded parser throws
				// NullReferenceException before any KeyNotFoundException naming the session.
				return ContainsSession(session) ? base.ContainsKey(session, key) : throw new KeyNotFoundException(session);
			}
		}

		[Fact]
		public void UtilsLayerManagerAddsAViewOnTopAndRunsItsSliceEffects()
		{
			Boot();
			// The view as a designer may lay it out: its panel grows in, its yes button anchored bottom right.
			Transform lPanel = Resources.Load<GameObject>("Prefabs/Views/QuitView").transform.FindChild("Panel", false);
			// Two keys, both used in either mode: the panel scale rises from 0.5 at 0 s to 1 at
			// 0.5 s.
			Set(lPanel.gameObject.AddComponent<LayerSliceEffectScale>(), "_timeAndScales", new[] {
				new TimeAndScaleWithMarker(0f, new Vector3(0.5f, 0.5f, 0.5f), TimeAndScaleWithMarker.UseModes.Both),
				new TimeAndScaleWithMarker(0.5f, Vector3.one, TimeAndScaleWithMarker.UseModes.Both) });
			var lAnchor = lPanel.FindChild("YesButton", false).gameObject.AddComponent<AnchoredPositioningBehaviour>();
			// Anchor (1, -1) is the bottom-right corner of the view, and the offset pulls the
			// button 100 left and 50 up from it.
			Set(lAnchor, "_anchor", new Vector2(1f, -1f));
			Set(lAnchor, "_offset", new Vector3(-100f, 50f, 0f));

			GameObject lView = LayerManager.Instance.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			// The first layer's camera draws at depth 1; a second view added on top gets depth 2,
			// as checked once the slice effect has ended.
			Assert.Equal(1f, lView.GetComponent<Camera>().depth);
			// Worked: an orthographic size of 540 gives a half height of 540 and, on the 1920 by
			// 1080 screen the tests tap on, a half width of 960; the corner is at (960, -540) from
			// the view centre, so the offset puts the button at (860, -490), as the next position
			// asserts.
			Assert.Equal(540f, lView.GetComponent<Camera>().orthographicSize);
			Assert.Equal(new Vector3(0f, 43440f, 20000f), lView.transform.position);
			Transform lYes = lView.transform.FindChild("YesButton", true);
			Assert.Equal(new Vector3(860f, 43440f - 490f, 20010f), lYes.position);
			Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), lYes.localScale);

			// Escape while the panel is still growing in leaves the view added; at 0.1 s a
			// straight path gives 0.5 + 0.5 × 0.1 / 0.5 = 0.6, inside the range asserted.
			Press(KeyCode.Escape);
			Run(0.1f);
			Assert.InRange(lYes.localScale.x, 0.55f, 0.7f);
			Assert.True(LayerManager.Instance.IsLayerAdded(lView));
			Run(0.5f);
			Assert.Equal(Vector3.one, lYes.localScale);
			Assert.Equal(2f, LayerManager.Instance.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView)).GetComponent<Camera>().depth);

			// a view with no slices is in place at once
			GameObject lBare = ViewLoader.Instance.LoadView(ViewsNames.QuitView);
			// Detaching the panel takes its slice effect out of the view, so with nothing to play
			// Escape removes the view at once.
			lBare.transform.FindChild("Panel", false).SetParent(null, true);
			LayerManager.Instance.AddLayerOnTop(lBare);
			Run(1f);
			Press(KeyCode.Escape);
			Assert.False(LayerManager.Instance.IsLayerAdded(lBare));
		}

		/// <summary>
		/// Runs once for each of the two slide effects, each added to the prefab's panel by type.
		/// </summary>
		[Theory]
		[InlineData(typeof(LayerSliceEffectMovement))]
		[InlineData(typeof(LayerSliceEffectRealMovement))]
		public void UtilsLayerSlideOvershootsEachTimeTheViewIsShown(Type effect)
		{
			Boot();
			GameObject lTemplate = Resources.Load<GameObject>("Prefabs/Views/QuitView").transform.FindChild("Panel", false).gameObject;
			lTemplate.AddComponent<MeshRenderer>();
			// AddComponent<T> is called through reflection because the component type arrives as a
			// runtime Type.
			object lEffect = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(effect).Invoke(lTemplate, null);
			Set(lEffect, "Firula", true);
			GameObject lView = ViewLoader.Instance.LoadView(ViewsNames.QuitView);
			Transform lPanel = lView.transform.FindChild("Panel", false);
			// The same view object is shown twice, removed with a second left between, to prove
			// the overshoot plays again on the second showing and not only the first.
			for (int lShown = 1; lShown <= 2; lShown++)
			{
				LayerManager.Instance.AddLayerOnTop(lView);
				float lFurthest = float.MinValue;
				// Sixty frames of 1/60 s cover one second; the furthest x reached must exceed the
				// resting x by more than 0.01, which happens only if the slide passes its end and
				// comes back.
				for (int i = 0; i < 60; i++)
				{
					EngineLoop.Frame(1f / 60f);
					lFurthest = Math.Max(lFurthest, lPanel.position.x);
				}
				Assert.True(lFurthest > lPanel.position.x + 0.01f, "shown " + lShown);
				LayerManager.Instance.RemoveLayer(lView);
				Run(1f);
			}
		}

		[Fact]
		public void UtilsLayerButtonsInAScrollingAreaAndButtonsWithoutActionsTakeTouches()
		{
			Boot();
			Transform lTemplate = Resources.Load<GameObject>("Prefabs/Views/QuitView").transform.FindChild("Panel", false);
			// A collider of 1200 by 600 with a ScrollingArea over the panel, so the buttons lie
			// inside a scrolling area that could catch their touches.
			lTemplate.gameObject.AddComponent<BoxCollider>().size = new Vector3(1200, 600, 10);
			lTemplate.gameObject.AddComponent<ScrollingArea>();
			GameObject lView = LayerManager.Instance.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			Run(0.1f);
			// (1160, 440) is 200 right of and 100 below the screen centre, on the yes button, and
			// the tap requests quit even inside the scrolling area.
			Tap(1160f, 440f);
			Assert.True(Application.QuitRequested);

			// a touch that begins beside the yes button and ends on it does not press it
			Application.QuitRequested = false;
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(960f, 700f), phase = TouchPhase.Began });
			EngineLoop.Frame(1f / 60f);
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(1160f, 440f), phase = TouchPhase.Ended });
			EngineLoop.Frame(1f / 60f);
			Assert.False(Application.QuitRequested);

			// nor does it after a view put on top while the yes button was held has gone
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(1160f, 440f), phase = TouchPhase.Began });
			EngineLoop.Frame(1f / 60f);
			// The finger lifts with no Ended phase, only an empty touch list, and a view is put on
			// top and taken away while the button is held; the next touch, begun elsewhere and
			// ended on the button, must not count as finishing the old press.
			Input.SetTouches();
			LayerManager.Instance.RemoveLayer(LayerManager.Instance.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.PleaseWaitView)));
			Run(1f);
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(960f, 900f), phase = TouchPhase.Began });
			EngineLoop.Frame(1f / 60f);
			Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(1160f, 440f), phase = TouchPhase.Ended });
			EngineLoop.Frame(1f / 60f);
			Assert.False(Application.QuitRequested);

			// a button whose actions are gone takes its touch, and the others still work
			lView.GetComponent<IInputReceivable>().UnregisterButtonAction("YesButton");
			var lLog = new System.IO.StringWriter();
			System.IO.TextWriter lConsole = Console.Out;
			Console.SetOut(lLog);
			try { Tap(1160f, 440f); } finally { Console.SetOut(lConsole); }
			Assert.DoesNotContain("[Exception]", lLog.ToString());
			// (760, 440) lies 400 left of the yes button; that button still works and closes the
			// view, which is gone a second later.
			Tap(760f, 440f);
			Run(1f);
			Assert.False(LayerManager.Instance.IsLayerAdded(lView));
		}

		[Fact]
		public void UtilsLayerManagerGivesTheInputToTheTopLayer()
		{
			Boot();
			LayerManager lManager = LayerManager.Instance;
			GameObject lLower = lManager.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			GameObject lTop = lManager.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			Run(0.1f);
			// Escape removes only the top one of the two views, and the lower one becomes the top.
			Press(KeyCode.Escape);
			Assert.False(lManager.IsLayerAdded(lTop));
			Assert.Same(lLower, lManager.GetCurrentTopLayer());
			Run(0.1f);
			// A removed layer is kept: its camera is switched off but the object is not destroyed.
			// Unity's == reports destroyed objects as null, so the null comparisons here and below
			// test destruction, which Assert.Null would miss.
			Assert.False(lTop.GetComponent<Camera>().enabled);
			Assert.True(lTop != null);

			// Input now reaches the lower view, so the tap on its yes button requests quit;
			// Backspace then removes that view too.
			Tap(1160f, 440f);
			Assert.True(Application.QuitRequested);
			Press(KeyCode.Backspace);
			Assert.False(lManager.IsLayerAdded(lLower));
			Run(0.1f);

			lTop = lManager.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			GameObject lDestroyed = lManager.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			Run(0.1f);
			// With the arguments false, true the removed top view is destroyed within 0.1 s, and
			// the view below it is the top again.
			lManager.RemoveTopLayer(false, true);
			Run(0.1f);
			Assert.True(lDestroyed == null);
			Assert.Same(lTop, lManager.GetCurrentTopLayer());
			GameObject lSliding = lManager.AddLayerOnTop(ViewLoader.Instance.LoadView(ViewsNames.QuitView));
			// ClearAllLayers empties the stack at once and, by 0.1 s later, destroys both views
			// left, the one still sliding in among them.
			lManager.ClearAllLayers();
			Assert.Null(lManager.GetCurrentTopLayer());
			Run(0.1f);
			Assert.True(lTop == null && lSliding == null);
		}

		[Fact]
		public void UtilsLimitGeneratorFindsTheFirstRangeHoldingAValue()
		{
			var lLimits = new LimitGenerator();
			lLimits.AddLimit(0, 9);
			lLimits.AddLimit(5, 19);
			lLimits.AddFinalLimit(20);
			// 9 lies in both [0, 9] and [5, 19]; the range added first wins.
			Assert.Equal(0, lLimits.GetLimit(9).InitialContainingValue);
			// 10 lies only in [5, 19].
			Assert.Equal(19, lLimits.GetLimit(10).FinalContainingValue);
			// The final limit is open above 20, so its final value is null; 500 falls there.
			Assert.Null(lLimits.GetLimit(500).FinalContainingValue);
			// A value below every range gets no limit at all.
			Assert.Null(lLimits.GetLimit(-1));
		}

		[Fact]
		public void UtilsCustomCurveGivesTheNormalizedSpaceOfANormalizedTime()
		{
			var lCurve = new CustomCurve();
			// The two keys lie on a straight line: from (2, 10) to (4, 30) the slope is 20 / 2 =
			// 10, the tangent both keys carry.
			Set(lCurve, "_curve", new AnimationCurve { keys = new[] {
				new Keyframe { time = 2f, value = 10f, inTangent = 10f, outTangent = 10f },
				new Keyframe { time = 4f, value = 30f, inTangent = 10f, outTangent = 10f } } });
			// Worked: normalized time 0.25 maps to curve time 2.5 and value 15, and (15 − 10) / 20
			// gives a space of 0.25; the two ends map to 0 and 1.
			lCurve.Initialize();
			Assert.Equal(0f, lCurve.GetSpace(0f), 4);
			Assert.Equal(0.25f, lCurve.GetSpace(0.25f), 4);
			Assert.Equal(1f, lCurve.GetSpace(1f), 4);
		}

		[Fact]
		public void UtilsGameTimeSchedulerRunsRepeatsPausesAndStops()
		{
			Boot();
			int lRuns = 0, lStopped = 0;
			// Three runs, one second apart.
			SchedulePayload lPayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => lRuns++, 3, 1f);
			SchedulePayload lOther = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => lStopped++, 2, 1f);
			// At 0.95 s nothing has run; by 1.05 s the first run has happened.
			Run(0.95f);
			Assert.Equal(0, lRuns);
			Run(0.1f);
			Assert.Equal(1, lRuns);
			// The other payload is stopped after its first run, so it never reaches a second;
			// Paused then holds the first payload through two seconds with no run.
			lOther.Stop();
			lPayload.Paused = true;
			Run(2f);
			Assert.Equal(1, lRuns);
			lPayload.Paused = false;
			Time.timeScale = 0.5f;
			// Two seconds of Run at time scale 0.5 are one game second, enough for the second run.
			Run(2f);
			Assert.Equal(2, lRuns);
			// Six more seconds are three game seconds, room for three runs, yet the count stops at
			// 3: the third argument caps the runs.
			Run(6f);
			Assert.Equal(3, lRuns);
			Assert.Equal(1, lStopped);
		}

		[Fact]
		public void UtilsPoolHandsFreedInstancesAgainAcrossScenes()
		{
			Boot();
			LoadingView lFirst = PoolManager.Instance.PopWithoutPoolElement<LoadingView>();
			LoadingView lSecond = PoolManager.Instance.PopWithoutPoolElement<LoadingView>();
			Assert.NotSame(lFirst, lSecond);
			Assert.True(lFirst.gameObject.activeSelf && lSecond.gameObject.activeSelf);
			lFirst.Hide();
			Assert.False(lFirst.gameObject.activeSelf);
			SceneManager.LoadScene("MainMenu");
			Run(0.1f);
			// The pool outlives the scene load: the hidden instance is handed out again after
			// MainMenu loads and is reactivated, while the still active one is not handed out.
			Assert.Same(lFirst, PoolManager.Instance.PopWithoutPoolElement<LoadingView>());
			Assert.True(lFirst.gameObject.activeSelf);
		}

		[Fact]
		public void UtilsPhysicsPauseStopsThePausablesAndTheBodies()
		{
			Boot();
			var lObject = new GameObject("Enemy");
			var lPausable = lObject.AddComponent<PausableBehaviour>();
			var lBody = lObject.AddComponent<Rigidbody>();
			lBody.velocity = new Vector3(1f, 2f, 0f);
			int lChanges = 0;
			lPausable.PauseStateChanged += pausable => lChanges++;
			// Pausing twice counts once: a single Resume ends the pause, and the change event
			// fires twice in all, once for the pause and once for the resume.
			PhysicsPauseManager.Instance.Pause();
			PhysicsPauseManager.Instance.Pause();
			Assert.True(lPausable.IsPaused);
			// The body's velocity is zeroed on pause and given back on resume.
			Assert.Equal(Vector3.zero, lBody.velocity);
			// A pausable made during the pause starts paused.
			Assert.True(new GameObject("Late").AddComponent<PausableBehaviour>().IsPaused);
			PhysicsPauseManager.Instance.Resume();
			Assert.False(lPausable.IsPaused);
			Assert.Equal(new Vector3(1f, 2f, 0f), lBody.velocity);
			Assert.Equal(2, lChanges);

			// A level left while paused (restarted from the pause view) leaves no pause behind.
			PhysicsPauseManager.Instance.Pause();
			SceneManager.LoadScene("Level_1_1");
			Run(0.1f);
			var lNext = new GameObject("Enemy").AddComponent<PausableBehaviour>();
			Assert.False(lNext.IsPaused);
			PhysicsPauseManager.Instance.Pause();
			Assert.True(lNext.IsPaused);
			PhysicsPauseManager.Instance.Resume();
		}

		[Fact]
		public void UtilsCodeAnimationsScaleThroughTheirKeysAndPauseAndStop()
		{
			Boot();
			// As the death ray hides: from its scale to no width, in one second.
			var lRay = new GameObject("Ray");
			lRay.transform.localScale = new Vector3(1f, 4f, 1f);
			// One key at 1 s, going to (0, 4, 1) from the current scale.
			var lHide = new GameobjectRelativeScaleAnimation(new[] { 1f }, new ValueType[] { new Vector3(0f, 4f, 1f) }, lRay.transform.localScale, false);
			int lEnded = 0;
			lHide.AnimationEnded += (sender, args) => lEnded++;
			CodeAnimationManager.Instance.ActivateAnimation(lHide, lRay);
			Run(0.5f);
			// Worked: half a second is half the way, so x = 1 − 0.5 × 1 = 0.5.
			Assert.Equal(0.5f, lRay.transform.localScale.x, 2);
			// While paused the scale holds; the second after resuming finishes the remaining half
			// and raises AnimationEnded once.
			CodeAnimationManager.Instance.PauseAnimation(lHide);
			Run(1f);
			Assert.Equal(0.5f, lRay.transform.localScale.x, 2);
			CodeAnimationManager.Instance.ResumeAnimation(lHide);
			Run(1f);
			Assert.Equal(new Vector3(0f, 4f, 1f), lRay.transform.localScale);
			Assert.Equal(1, lEnded);

			// Relative keys multiply the scale the object had; a stopped animation stays where it is, unended.
			var lSlice = new GameObject("Slice");
			lSlice.transform.localScale = new Vector3(2f, 2f, 2f);
			// Keys multiply the start scale of 2: by 2 at 0.5 s and by 3 at 1 s.
			var lGrow = new GameobjectRelativeScaleAnimation(new[] { 0.5f, 1f }, new ValueType[] { new Vector3(2f, 2f, 2f), new Vector3(3f, 3f, 3f) }, Vector3.one);
			lGrow.AnimationEnded += (sender, args) => lEnded++;
			CodeAnimationManager.Instance.ActivateAnimation(lGrow, lSlice);
			Run(0.75f);
			// Worked: 0.75 s is halfway between the keys, a factor of 2.5, so x = 2 × 2.5 = 5.
			Assert.Equal(5f, lSlice.transform.localScale.x, 1);
			CodeAnimationManager.Instance.StopAndRemoveAnimation(lGrow);
			Run(1f);
			Assert.Equal(5f, lSlice.transform.localScale.x, 1);
			Assert.Equal(1, lEnded);
		}

		[Fact]
		public void UtilsTextFormatterFitsTextsToTheTemplateOfTheMesh()
		{
			var lMesh = new GameObject("Hint").AddComponent<tk2dTextMesh>();
			lMesh.text = "Press Pause\nfor settings";
			var lContainer = new Tk2dTextMeshContainer(lMesh);
			// The template is read from the mesh's current text: two lines, the longer of them,
			// "for settings", 12 characters.
			TextMeshFormatTemplate lTemplate = TextMeshFormatter.GetTemplate(lContainer);

			// "Press B to quit" fits in two lines of 12, so it is wrapped without any scaling.
			Assert.Equal("Press B to\nquit", TextMeshFormatter.FormatTextMeshFollowingTemplate(lContainer, "Press B to quit", lTemplate));
			Assert.Equal(Vector3.one, lMesh.transform.localScale);
			// Too many lines of 12 for two: lines of 18 (three, as many as 2 * 18/12), the mesh at 12/18 of its size.
			TextMeshFormatter.FormatTextMeshFollowingTemplate(lContainer, "Press Menu for settings, or B to quit", lTemplate);
			Assert.Equal("Press Menu for\nsettings, or B to\nquit", lMesh.text);
			Assert.Equal(12f / 18f, lMesh.transform.localScale.x, 3);
			// A word longer than a line: the line grows to hold it.
			TextMeshFormatter.FormatTextMeshFollowingTemplate(lContainer, "Einstellungsmenü", lTemplate);
			// "Einstellungsmenü" has 16 characters, so the lines grow to 16 and the mesh is scaled
			// by 12/16 = 0.75.
			Assert.Equal(12f / 16f, lMesh.transform.localScale.x, 3);
		}
	}
}
