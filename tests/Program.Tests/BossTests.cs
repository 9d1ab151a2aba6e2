// The bosses as their scene holds them: the boss with its colliders and the body holding the Animator and
// the animation bridge, the Shaman's AI at the arena's centre, the Cydevex parts and the life bar.
// Animation events are sent as Unity sends them, to the scripts of the Animator's object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using peldador.Cydevex;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Characters;
using peldador.Cydevex.Characters.Bosses;
using peldador.Cydevex.Characters.Bosses.AnimationBridges;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Inventory;
using peldador.Cydevex.Projectiles;
using peldador.Cydevex.Traps;
using peldador.Cydevex.Views;
using peldador.Utils.Pause;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Program.Tests
{
	/// <summary>
	/// Each fact builds its scene with the helpers below: Player boots the game and places the main
	/// character, Make builds a boss inside an inactive object, and animation events reach the
	/// bosses only through the Animator under them.
	/// </summary>
	public class BossTests : GameTest
	{
		/// <summary>A character as a scene holds it, woken once the whole tree is there.</summary>
		private static T Make<T>(string name, Vector3 position, Action<GameObject> body = null) where T : Character
		{
			var lObject = new GameObject(name);
			// The object stays inactive while its children and components are added, so the
			// character component is only woken at SetActive(true) below, once the colliders and
			// the body exist.
			lObject.SetActive(false);
			foreach (string lName in new[] { "SceneCollider", "CombatCollider" })
			{
				GameObject lCollider = Child(lObject, lName);
				lCollider.AddComponent<BoxCollider>().size = new Vector3(40, 40, 40);
				lCollider.AddComponent<ColliderContainer>();
			}
			GameObject lBody = Child(lObject, "Body");
			lBody.AddComponent<Animator>();
			// The optional callback puts the animation bridge, or a nested child with one, on the
			// Body object next to its Animator, before anything wakes.
			body?.Invoke(lBody);
			// The root has no parent, so this sets its local position directly; the children made
			// at the origin move with it because they were parented keeping their world place.
			lObject.transform.position = position;
			T lCharacter = lObject.AddComponent<T>();
			lObject.SetActive(true);
			return lCharacter;
		}

		private static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			// The parent setter calls SetParent with worldPositionStays true, so a child created
			// at the origin stays at the world origin when parented.
			var lChild = new GameObject(name, components);
			lChild.transform.parent = parent.transform;
			return lChild;
		}

		private static Animator Anim(Component component)
		{
			// The boss root holds no Animator, so this finds the one on the Body child.
			return component.GetComponentInChildren<Animator>();
		}

		/// <summary>Animation events, as the animation playing on that Animator sends them.</summary>
		private static void Send(Component animated, params string[] events)
		{
			foreach (string lEvent in events)
			{
				// SendMessage reaches every script on the Animator's object, so the bridge next to
				// the Animator receives the event.
				Anim(animated).SendMessage(lEvent);
			}
		}

		private static string Log(Action action)
		{
			// Console output goes to a StringWriter while the action runs and is restored in
			// finally, even if the action throws, so the returned text is only what was written
			// meanwhile.
			TextWriter lOut = Console.Out;
			var lLog = new StringWriter();
			Console.SetOut(lLog);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(lOut);
			}
			return lLog.ToString();
		}

		private static bool Near(Vector3 a, Vector3 b)
		{
			// A tolerance of 0.1 units, enough for positions reached by interpolation in float.
			return (a - b).magnitude < 0.1f;
		}

		private static MainCharacter Player(Vector3 position)
		{
			// The game is booted and an AreaManager initialised at its current spawn point before
			// the main character exists.
			Boot();
			new GameObject("AreaManager").AddComponent<AreaManager>().InitializeInCurrentSpawnPoint();
			return Make<MainCharacter>("MainCharacter", position);
		}

		private static ShamanBoss Shaman()
		{
			// The boss starts at the origin; its AI is built in a separate inactive object, so its
			// boss and both curves are assigned before it wakes.
			var lBoss = Make<ShamanBoss>("ShamanBoss", Vector3.zero, b => b.AddComponent<ShamanBossAnimationBridge>());
			var lObject = new GameObject("ShamanBossAI");
			lObject.SetActive(false);
			var lAI = lObject.AddComponent<ShamanBossAI>();
			Set(lAI, "_shamanBoss", lBoss);
			foreach (string lField in new[] { "_quadrantTravelCurve", "_multiplicationTravelCurve" })
			{
				var lCurve = new CustomCurve();
				// Each travel curve runs from (0,0) to (1,1) with a tangent of 1 at both ends,
				// which makes it the straight line value = time, so half the travel time covers
				// half the distance.
				Set(lCurve, "_curve", new AnimationCurve { keys = new[] { new Keyframe { outTangent = 1 }, new Keyframe { time = 1, value = 1, inTangent = 1 } } });
				Set(lAI, lField, lCurve);
			}
			lObject.SetActive(true);
			return lBoss;
		}

		/// <summary>The clock places of the Shaman's configuration, around the centre (the AI's position).</summary>
		private static Vector3 Place(int index)
		{
			// Index 0 to 3 give 45°, 135°, 225° and 315° on a circle of radius 300 in the XZ
			// plane: index 0 is about (212.13, 0, 212.13), index 1 about (-212.13, 0, 212.13).
			float lAngle = (0.25f + 0.5f * index) * Mathf.PI;
			return new Vector3(300 * Mathf.Cos(lAngle), 0, 300 * Mathf.Sin(lAngle));
		}

		/// <summary>Sends the events of the animation that a shaman's animator plays; gives that animation.</summary>
		private static string Act(ShamanBoss boss)
		{
			// The state is read before the events are sent, and that state is what is returned;
			// states such as Idle get no events, which leaves the boss to move on by itself.
			string lState = Anim(boss).CurrentState;
			Send(boss, lState == "RangedAttack" ? new[] { "OnFireProjectile", "OnEndFiringProjectile" }
				: lState == "Conjuring" ? new[] { "OnStartConjuring", "OnConjurationEffect", "OnEndConjuring" }
				: lState == "Multiplying" ? new[] { "OnEndMultiplying" } : lState == "Disappearing" ? new[] { "OnEndDisappearing" } : new string[0]);
			return lState;
		}

		/// <summary>Runs the fight, playing the bosses' animations, until the active bosses are as asked.</summary>
		private static ShamanBoss[] FightUntil(Func<ShamanBoss[], bool> condition, List<string> seen = null)
		{
			// At most 400 steps of Run(0.25f); after each step the condition is checked on the
			// bosses found, before their animations are acted out, so the bosses returned are
			// still in the states that met it.
			for (int i = 0; i < 400; i++)
			{
				Run(0.25f);
				ShamanBoss[] lBosses = Object.FindObjectsOfType<ShamanBoss>();
				if (condition(lBosses))
				{
					return lBosses;
				}
				List<string> lStates = lBosses.Select(Act).ToList();
				// States are only collected for steps that did not end the loop.
				seen?.AddRange(lStates);
			}
			throw new Xunit.Sdk.XunitException("the fight never came there");
		}

		private static bool Acting(ShamanBoss boss)
		{
			// Only the two attack states count, so a condition such as b.All(Acting) waits for a
			// step where every boss attacks at once.
			return new[] { "RangedAttack", "Conjuring" }.Contains(Anim(boss).CurrentState);
		}

		[Fact]
		public void BossIsFrozenPresentedFoughtAndReportsItsBeatWhenItDies()
		{
			// The player stands 200 units along negative x from the boss at the origin, which is
			// why the boss is expected to face West once the fight starts.
			Player(new Vector3(-200, 0, 0));
			SocialNetwork.Authenticate(null);
			// Progress is cleared after authenticating, so only this fight's reports remain to be
			// checked.
			Social.ReportedProgress.Clear();
			var lBoss = Make<BlowfishBoss>("BlowfishBoss", Vector3.zero, b => b.AddComponent<BaseBossAnimationBridge>());
			string lEvents = "";
			lBoss.FightStarted += b => lEvents += "fight ";
			lBoss.FinishedFirstPresentation += b => lEvents += "first ";
			lBoss.FinishedSecondPresentation += b => lEvents += "second ";
			lBoss.FinishedDyingAnimation += b => lEvents += "dying";
			Assert.Equal((8, 8), (lBoss.CurrentLife, lBoss.MaxLife));

			// A frozen boss has its script and both colliders off and its first presentation held
			// at speed 0 until PlayFirstPresentation.
			lBoss.Freeze();
			Run(0.1f);
			Assert.False(lBoss.enabled || lBoss.SceneColliderContainer.Collider.enabled || lBoss.CombatColliderContainer.Collider.enabled);
			Assert.Equal(("FirstPresentation", 0f), (Anim(lBoss).CurrentState, Anim(lBoss).speed));
			lBoss.PlayFirstPresentation();
			Assert.Equal(1f, Anim(lBoss).speed);
			Send(lBoss, "OnFinishedFirstPresentation");
			lBoss.PlaySecondPresentation();
			Assert.Equal("SecondPresentation", Anim(lBoss).CurrentState);
			Send(lBoss, "OnFinishedSecondPresentation");

			lBoss.StartFight();
			Run(0.1f);
			Assert.True(lBoss.IsFightStarted && lBoss.enabled && lBoss.CombatColliderContainer.Collider.enabled);
			Assert.Equal(("Idle", Direction.West), (Anim(lBoss).CurrentState, lBoss.CurrentLookingDirection));

			// A hit of 8 equals the boss's full life of 8, so this one hit kills it.
			lBoss.OnCharacterHit(MainCharacter.Instance.transform, null, 8);
			Assert.Equal((true, "Dying"), (lBoss.IsDead, Anim(lBoss).CurrentState));
			Send(lBoss, "OnEndDying");
			Assert.Equal("first second fight dying", lEvents);
			// The keys are sorted, so the order in which the two were reported does not matter.
			Assert.Equal(new[] { "achievement_04", "achievement_07" }, Social.ReportedProgress.Keys.OrderBy(k => k));
		}

		[Fact]
		public void ShamanAIMovesTheBossChoosesActionsMultipliesDropsVanishedCopiesAndEndsWithIt()
		{
			// The player stands 100 units along negative z from the arena centre at the origin.
			MainCharacter lPlayer = Player(new Vector3(0, 0, -100));
			ShamanBoss lBoss = Shaman();
			Run(0.1f);
			Assert.True(Near(Place(0), lBoss.Position));
			lBoss.StartFight();
			// Three quarters of a second into the fight the boss is on the 300-unit circle but at
			// none of the four places, so it is between places.
			Run(0.75f);
			Assert.Equal(300f, lBoss.Position.magnitude, 1);
			Assert.DoesNotContain(Enumerable.Range(0, 4), i => Near(Place(i), lBoss.Position));

			// Alone it attacks, then multiplies; the four take the four places and attack together.
			var lSeen = new List<string>();
			ShamanBoss[] lBosses = FightUntil(b => b.Length == 4 && b.All(Acting), lSeen);
			Assert.Contains("Multiplying", lSeen);
			Assert.Equal(new[] { "Conjuring", "RangedAttack" }, lBosses.Select(b => Anim(b).CurrentState).Distinct().OrderBy(s => s));
			Assert.All(Enumerable.Range(0, 4), i => Assert.Contains(lBosses, b => Near(Place(i), b.Position)));
			// New shots are counted against this snapshot, so only those fired by the Act calls
			// below count.
			Object[] lShots = Object.FindObjectsOfType<BaseProjectile>();
			int lLife = lPlayer.CurrentLife;
			lBosses.Select(Act).ToList();
			Assert.Equal((3, lLife - 1), (Object.FindObjectsOfType<BaseProjectile>().Except(lShots).Count(), lPlayer.CurrentLife));

			// Two copies hit vanish; the two left share the next attacks (two shots for a ranged attack).
			ShamanBoss[] lCopies = lBosses.Where(b => b.IsCopy).ToArray();
			// Hits of 1 on the copies leave their life at 10 while they play Disappearing, so a
			// hit removes a copy without costing it life.
			lCopies[0].OnCharacterHit(lPlayer.transform, null, 1);
			lCopies[1].OnCharacterHit(lPlayer.transform, null, 1);
			Assert.Equal(("Disappearing", 10), (Anim(lCopies[0]).CurrentState, lCopies[0].CurrentLife));
			lBosses = FightUntil(b => b.Length == 2 && b.All(Acting));
			ShamanBoss lShooter = lBosses.Single(b => Anim(b).CurrentState == "RangedAttack");
			lShots = Object.FindObjectsOfType<BaseProjectile>();
			// Act is repeated on the same shooter three times; between them only two new
			// projectiles may appear.
			Enumerable.Range(0, 3).Select(i => Act(lShooter)).ToList();
			Assert.Equal(2, Object.FindObjectsOfType<BaseProjectile>().Except(lShots).Count());

			// The boss's death ends the fight: the last copy vanishes and nothing moves on.
			lBosses.Select(Act).ToList();
			Run(0.5f);
			lBoss.OnCharacterHit(lPlayer.transform, null, 10);
			Assert.Equal(("Dying", "Disappearing"), (Anim(lBoss).CurrentState, Anim(lCopies[2]).CurrentState));
			Vector3 lPosition = lBoss.Position;
			// Once the last copy has disappeared and three seconds pass, the boss must still be
			// Dying and unmoved, so its AI no longer drives it.
			Act(lCopies[2]);
			Run(3);
			Assert.Equal((lPosition, "Dying", false), (lBoss.Position, Anim(lBoss).CurrentState, lCopies[2].gameObject.activeSelf));
		}

		[Fact]
		public void ShamanAreaAttackPursuesTheMainCharacterAndHitsItWhenItExplodes()
		{
			MainCharacter lPlayer = Player(new Vector3(0, 0, -100));
			ShamanBoss lBoss = Shaman();
			Run(0.1f);
			lBoss.StartFight();
			ShamanBoss lConjurer = FightUntil(b => b.Any(s => Anim(s).CurrentState == "Conjuring")).First(s => Anim(s).CurrentState == "Conjuring");
			// OnStartConjuring alone creates the area attack, which appears at the player's place,
			// 2 units up.
			Send(lConjurer, "OnStartConjuring");
			ShamanBossAreaAttack lAttack = Object.FindObjectsOfType<ShamanBossAreaAttack>().Single();
			Assert.True(Near(new Vector3(0, 2, -100), lAttack.transform.position));
			// The player moves 300 units along x; one second later the attack is halfway, at x
			// 150, and two seconds after that still short of 300, at 290 to 295.
			lPlayer.Position = new Vector3(300, 0, -100);
			Run(1);
			Assert.Equal(150f, lAttack.transform.position.x, 0);
			Run(2);
			Assert.InRange(lAttack.transform.position.x, 290f, 295f);
			Send(lConjurer, "OnConjurationEffect");
			Assert.Equal((4, false), (lPlayer.CurrentLife, lAttack.gameObject.activeSelf));
		}

		private static CydevexTrapGroup Traps(string name)
		{
			// Built inactive, so the group wakes with both traps in place, each with a box
			// collider, a Spikes child holding its Animator, and the trap scripts.
			var lGroup = new GameObject(name);
			lGroup.SetActive(false);
			for (int i = 0; i < 2; i++)
			{
				GameObject lTrap = Child(lGroup, "SpikedTrap", typeof(BoxCollider));
				Child(lTrap, "Spikes", typeof(Animator));
				lTrap.AddComponent<AreaObjectLifetimeController>();
				lTrap.AddComponent<CydevexSpikedTrap>();
			}
			var lTraps = lGroup.AddComponent<CydevexTrapGroup>();
			lGroup.SetActive(true);
			return lTraps;
		}

		private static string Spikes(CydevexTrapGroup group)
		{
			// Joins the states of both spike Animators: "," means neither has a state yet,
			// "Pop,Pop" that both are raised.
			return string.Join(",", group.GetComponentsInChildren<Animator>().Select(a => a.CurrentState));
		}

		private static CydevexBoss Cydevex(out Transform ray)
		{
			// The boss is 300 units along z from the origin; its death ray, shadow and three trap
			// groups are separate objects assigned to its fields, the central group apart from the
			// two others.
			var lBoss = Make<CydevexBoss>("CydevexBoss", new Vector3(0, 0, 300), b => b.AddComponent<CydevexBossAnimationBridge>());
			ray = new GameObject("DeathRay").transform;
			// The ray starts hidden.
			ray.gameObject.SetActive(false);
			ray.gameObject.AddComponent<ColliderProjector>();
			Set(lBoss, "_deathRay", ray.gameObject.AddComponent<CydevexDeathRay>());
			Set(lBoss, "_shadow", new GameObject("Shadow", typeof(Animator), typeof(CydevexShadow)).GetComponent<CydevexShadow>());
			Set(lBoss, "_centralTrapGroup", Traps("CentralTraps"));
			Set(lBoss, "_trapGroups", new[] { Traps("Traps0"), Traps("Traps1") });
			return lBoss;
		}

		[Fact]
		public void CydevexBossDrivesItsDeathRayTrapGroupsAndShadowThroughItsAnimationEvents()
		{
			MainCharacter lPlayer = Player(new Vector3(0, 0, -300));
			CydevexBoss lBoss = Cydevex(out Transform lRay);
			var lGroups = Object.FindObjectsOfType<CydevexTrapGroup>();
			Animator lShadow = Object.FindObjectsOfType<CydevexShadow>().Single().GetComponent<Animator>();
			Run(0.1f);
			lBoss.StartFight();
			// StartFight plays one of the attack states, which are named like the
			// CydevexBossAttackType values.
			Assert.Contains(Anim(lBoss).CurrentState, Enum.GetNames(typeof(CydevexBossAttackType)));

			Send(lBoss, "OnIntroActivateCentralTrapGroup", "OnActivateTrapGroup");
			// Ordered by their Spikes text, the untouched group sorts first as ","; two groups are
			// raised, and OnDeactivateTrapGroup then lowers one of them to Push while the other
			// stays up.
			Assert.Equal(new[] { ",", "Pop,Pop", "Pop,Pop" }, lGroups.Select(Spikes).OrderBy(s => s));
			Send(lBoss, "OnDeactivateTrapGroup");
			Assert.Equal(new[] { ",", "Pop,Pop", "Push,Push" }, lGroups.Select(Spikes).OrderBy(s => s));

			// Half a second after the startup ends the ray shows at full y scale, and its
			// projected collider touching the player leaves the player at 3 life.
			Send(lBoss, "OnSuperRayStartupEnd");
			Run(0.5f);
			Assert.True(lRay.gameObject.activeSelf);
			Assert.Equal(1f, lRay.localScale.y, 3);
			lRay.GetComponent<ColliderProjector>().CreatedCollider.SendMessage("OnTriggerEnter", lPlayer.CombatColliderContainer.Collider);
			Assert.Equal(3, lPlayer.CurrentLife);
			// Physics is paused around a Run step here and again below, and the ray's scale must
			// not change across either pause.
			PhysicsPauseManager.Instance.Pause();
			Run(0.5f);
			PhysicsPauseManager.Instance.Resume();
			Assert.Equal(1f, lRay.localScale.y, 3);
			Run(1.6f);
			Assert.Equal("DeathRayRecovery", Anim(lBoss).CurrentState);
			Vector3 lShrinking = lRay.localScale;
			Assert.InRange(lShrinking.x, 0.1f, 0.9f);
			PhysicsPauseManager.Instance.Pause();
			Run(0.5f);
			PhysicsPauseManager.Instance.Resume();
			Assert.Equal((lShrinking, true), (lRay.localScale, lRay.gameObject.activeSelf));
			// Only 0.3 more finishes the shrink and hides the ray, so the paused half second did
			// not count toward it.
			Run(0.3f);
			Assert.False(lRay.gameObject.activeSelf);
			// shot again while it shrinks, it shoots on past the end of that shrink
			var lDeathRay = lRay.GetComponent<CydevexDeathRay>();
			lDeathRay.Begin();
			lDeathRay.End();
			Run(0.1f);
			lDeathRay.Begin();
			Run(1f);
			Assert.Equal((1f, true), (lRay.localScale.x, lRay.gameObject.activeSelf));

			string lStates = "";
			foreach (string lEvent in new[] { "OnPingPongFallStart", "OnPingPongRiseStart", "OnPingPongRiseEnd" })
			{
				Send(lBoss, lEvent);
				lStates += lShadow.CurrentState + " ";
			}
			Assert.Equal("Fall Rising Idle ", lStates);
		}

		[Fact]
		public void BossBridgesPassAnimationEventsToTheBossesWhichPlayTheirSounds()
		{
			Player(Vector3.zero);
			var lBlowfish = Make<BlowfishBoss>("BlowfishBoss", new Vector3(0, 0, 300), b => b.AddComponent<SoundBlowfishBossAnimationBridge>());
			var lShaman = Make<ShamanBoss>("ShamanBoss", new Vector3(300, 0, 300), b => b.AddComponent<ShamanBossAnimationBridge>());
			// This boss's bridge sits on a Wings child of the body with its own Animator, so Send
			// would reach the body's Animator instead; the wings are therefore messaged directly
			// below.
			var lCydevex = Make<CydevexBoss>("CydevexBoss", new Vector3(-300, 0, 300), b => Child(b, "Wings", typeof(Animator)).AddComponent<WingsAnimationBridge>());
			var lWings = lCydevex.GetComponentInChildren<WingsAnimationBridge>();
			string lPresented = null;
			lCydevex.FinishedFirstPresentation += b => lPresented = b.name;
			var lSounds = new List<string>();
			SoundManager.PlayedSound lBefore = null;
			string lLog = Log(() =>
			{
				foreach ((BaseBoss lBoss, string lEvent) in new[] { (lBlowfish, "OnIdle"), (lBlowfish, "OnAtk02Strike"), (lBlowfish, "OnWalk"),
					((BaseBoss)lShaman, "OnIntroBegin"), (lShaman, "OnRanged2"), (lShaman, "OnDisapear") })
				{
					Send(lBoss, lEvent);
					// Each event is recorded as the name of the last sound played and whether it
					// was played at the boss's position.
					lSounds.Add(SoundManager.LastPlayedSound.Name + (SoundManager.LastPlayedSound.Position == lBoss.Position ? " at " : " not at ") + lBoss.name);
				}
				// The last sound before the wing messages is kept: the first-presentation message
				// must raise the boss's event, and with the boss not yet active, a wing flap must
				// play no new sound.
				lBefore = SoundManager.LastPlayedSound;
				lWings.SendMessage("OnFinishedFirstPresentation");
				lWings.SendMessage("onWingsFlap");
			});
			Assert.Equal(("CydevexBoss", lBefore), (lPresented, SoundManager.LastPlayedSound));
			Assert.Equal(new[] { "BlwIdle at BlowfishBoss", "BlwAttack02Strike at BlowfishBoss", "BlwWalk at BlowfishBoss",
				"IntroBegin at ShamanBoss", "Ranged2 at ShamanBoss", "Disapear at ShamanBoss" }, lSounds);
			// Nothing may be written to the console while these events are handled.
			Assert.Equal("", lLog);

			// Once IsBossActive is set, a flap plays SkyWingFlap at the wings' own position.
			lWings.IsBossActive = true;
			lWings.SendMessage("onWingsFlap");
			Assert.Equal(("SkyWingFlap", (Vector3?)lWings.transform.position), (SoundManager.LastPlayedSound.Name, SoundManager.LastPlayedSound.Position));
		}

		[Fact]
		public void LifeBarFollowsTheSingleBossAndShowsAfterItsSecondPresentation()
		{
			Player(Vector3.zero);
			var lBoss = Make<BlowfishBoss>("BlowfishBoss", new Vector3(0, 0, 300), b => b.AddComponent<BaseBossAnimationBridge>());
			var lHud = new GameObject("BossLifeBar");
			lHud.SetActive(false);
			GameObject[] lParts = { Child(lHud, "Bar", typeof(RectTransform)), Child(lHud, "Frame"), Child(lHud, "Bg") };
			// The bar's starting x scale of 2 is its full length; all three parts start hidden.
			lParts[0].transform.localScale = new Vector3(2, 1, 1);
			Array.ForEach(lParts, p => p.SetActive(false));
			var lLifeBar = lHud.AddComponent<BossLifeBar>();
			Set(lLifeBar, "_bar", lParts[0]);
			Set(lLifeBar, "_frame", lParts[1]);
			Set(lLifeBar, "_bg", lParts[2]);
			lHud.SetActive(true);

			// A hit of 2 on the blowfish's 8 life leaves 6 of 8, so the bar becomes 2 × 6/8 = 1.5
			// at once, while the parts stay hidden until the second presentation ends.
			lBoss.OnCharacterHit(MainCharacter.Instance.transform, null, 2);
			Assert.Equal(1.5f, lParts[0].transform.localScale.x, 3);
			Assert.DoesNotContain(lParts, p => p.activeSelf);
			Send(lBoss, "OnFinishedSecondPresentation");
			Assert.All(lParts, p => Assert.True(p.activeSelf));
		}

		// Rules the jobs rest on.

		[Fact]
		public void BossBeatenWithOtherEquipmentReportsOnlyItsBeat()
		{
			Player(Vector3.zero);
			SocialNetwork.Authenticate(null);
			Social.ReportedProgress.Clear();
			// A hook skin other than the default is selected before the fight.
			InventoryManager.Datasource.SelectedHookSkin = HookSkins.Range;
			var lBoss = Make<ShamanBoss>("ShamanBoss", new Vector3(0, 0, 300));
			// 10 is the shaman's full life, so this hit beats it.
			lBoss.OnCharacterHit(MainCharacter.Instance.transform, null, 10);
			Assert.Equal(new[] { "achievement_05" }, Social.ReportedProgress.Keys);
		}

		[Fact]
		public void BossShotsHitOnlyTheMainCharacterUntilSlashedBackAndGoWhenTheyLeaveTheArea()
		{
			MainCharacter lPlayer = Player(new Vector3(0, 0, -300));
			// The current area becomes one centred on the origin, 1000 units wide in x and z, so
			// it ends at z = -500.
			Set(AreaManager.Instance, "mCurrentArea", new Area(new AreaIdentification(1, 2, 1, 2), new Bounds(Vector3.zero, new Vector3(1000, 0, 1000)), new SpawnPoint[0], new AreaObjectLifetimeController[0]));
			CydevexBoss lBoss = Cydevex(out _);
			// The slash collider is on the allied weapon layer, the layer that sends an orb back.
			var lSlash = new GameObject("Slash") { layer = Constants.LayerNumbers.ALLIED_WEAPON }.AddComponent<BoxCollider>();
			Collider lBossCollider = lBoss.CombatColliderContainer.Collider, lPlayerCollider = lPlayer.CombatColliderContainer.Collider;
			Func<CydevexBossPingPongProjectile> lCast = () =>
			{
				Send(lBoss, "OnPingPongProjectileCast");
				return Object.FindObjectsOfType<CydevexBossPingPongProjectile>().Single();
			};

			CydevexBossPingPongProjectile lOrb = lCast();
			// A fresh orb moves toward the player, 350 along negative z.
			Assert.Equal(new Vector3(0, 0, -350), lOrb.Velocity);
			// Touching the boss that cast it does nothing, and two touches on the player cost only
			// one life.
			lOrb.SendMessage("OnTriggerEnter", lBossCollider);
			lOrb.SendMessage("OnTriggerEnter", lPlayerCollider);
			lOrb.SendMessage("OnTriggerEnter", lPlayerCollider);
			Run(0.1f);
			Assert.Equal((4, 15, "PingPongSuccess", false), (lPlayer.CurrentLife, lBoss.CurrentLife, Anim(lBoss).CurrentState, lOrb != null));

			lOrb = lCast();
			// After the slash the velocity is reversed and touching the player no longer hurts;
			// the returned orb then costs the boss one life.
			lOrb.SendMessage("OnTriggerEnter", lSlash);
			lOrb.SendMessage("OnTriggerEnter", lPlayerCollider);
			Assert.Equal(new Vector3(0, 0, 350), lOrb.Velocity);
			lOrb.SendMessage("OnTriggerEnter", lBossCollider);
			Run(0.1f);
			Assert.Equal((4, 14, "PingPongFail", false), (lPlayer.CurrentLife, lBoss.CurrentLife, Anim(lBoss).CurrentState, lOrb != null));

			lOrb = lCast();
			// Left alone, the orb is past z = -350 after two seconds and destroyed within half a
			// second more; the null checks rely on Unity's equality for destroyed objects.
			Run(2);
			Assert.True(lOrb != null && lOrb.transform.position.z < -350);
			Run(0.5f);
			Assert.True(lOrb == null);
		}

		[Fact]
		public void CydevexBossEndsOnlyItsCurrentAttackAlternatesTrapGroupsAndStopsItsRayWhenItDies()
		{
			MainCharacter lPlayer = Player(new Vector3(0, 0, -300));
			CydevexBoss lBoss = Cydevex(out Transform lRay);
			CydevexTrapGroup[] lGroups = Object.FindObjectsOfType<CydevexTrapGroup>().Where(g => g.name != "CentralTraps").ToArray();
			Run(0.1f);
			lBoss.StartFight();
			// Each attack state paired with the event that ends it.
			var lEnds = new[] { ("TrapManagement", "OnTrapManagementEnd"), ("ExplosiveOrb", "OnExplosiveOrbsAttackEnd"), ("DeathRay", "OnSuperRayRecoveryEnd"), ("PingPong", "OnPingPongRiseEnd") };
			string lAttack = Anim(lBoss).CurrentState;
			// With the Animator moved off its attack state, the end events of the three other
			// attacks are ignored, so the state stays Attacking.
			Anim(lBoss).Play("Attacking");
			Send(lBoss, lEnds.Where(e => e.Item1 != lAttack).Select(e => e.Item2).ToArray());
			Assert.Equal("Attacking", Anim(lBoss).CurrentState);
			Send(lBoss, lEnds.Single(e => e.Item1 == lAttack).Item2);
			Assert.Contains(Anim(lBoss).CurrentState, lEnds.Select(e => e.Item1));
			for (int i = 0; i < 100; i++) // an attack chosen twice in a row plays again from its start
			{
				// Starts counts how often a state was started; it must rise by one even when the
				// next attack is the same as the last.
				int lStarts = Anim(lBoss).Starts;
				Send(lBoss, lEnds.Single(e => e.Item1 == Anim(lBoss).CurrentState).Item2);
				Assert.Equal(lStarts + 1, Anim(lBoss).Starts);
			}

			string lRaised = "";
			for (int i = 0; i < 3; i++)
			{
				// Three rounds of deactivate then activate must raise the two groups in turn,
				// giving indexes 0,1,0 or 1,0,1.
				Send(lBoss, "OnDeactivateTrapGroup", "OnActivateTrapGroup");
				lRaised += Array.FindIndex(lGroups, g => Spikes(g) == "Pop,Pop");
			}
			Assert.Contains(lRaised, new[] { "010", "101" });

			Send(lBoss, "OnSuperRayStartupEnd");
			Run(0.2f);
			// The ray's collider touching the boss itself leaves its life at 15.
			lRay.GetComponent<ColliderProjector>().CreatedCollider.SendMessage("OnTriggerEnter", lBoss.CombatColliderContainer.Collider);
			Assert.Equal(15, lBoss.CurrentLife);
			// A hit of 15 kills the boss, and 0.4 later the ray is hidden while the boss plays
			// Dying.
			lBoss.OnCharacterHit(lPlayer.transform, null, 15);
			Run(0.4f);
			Assert.Equal((false, "Dying"), (lRay.gameObject.activeSelf, Anim(lBoss).CurrentState));
		}
	}
}
