// Traps as a level holds them: an area manager over a tile map with two areas, traps and characters
// built as scene objects, frames run through the engine stand-in, trigger contacts sent by the host.
using System;
using System.Linq;
using System.Reflection;
using peldador.Cydevex;
using peldador.Cydevex.AreaManagement;
using peldador.Cydevex.Characters;
using peldador.Cydevex.Characters.Enemies;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Objects;
using peldador.Cydevex.Traps;
using peldador.Utils.Pause;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
	public class TrapTests : GameTest
	{
		/// <summary>
		/// World offset of the second area: objects placed at AREA_2 plus an offset belong to
		/// X(2:3).
		/// </summary>
		private static readonly Vector3 AREA_2 = new Vector3(1280, 0, 0);

		private static GameObject Child(GameObject parent, string name)
		{
			var lChild = new GameObject(name);
			lChild.transform.parent = parent.transform;
			return lChild;
		}

		/// <summary>A scene object (inactive while built, as a loading scene), woken at pos.</summary>
		private static T Place<T>(Vector3 pos, Action<GameObject> build, params object[] fields) where T : Component
		{
			// Built inactive so the components wake only at SetActive(true), after the private
			// fields and the position are set.
			var lObject = new GameObject(typeof(T).Name);
			lObject.SetActive(false);
			build(lObject);
			var lComponent = lObject.AddComponent<T>();
			// Fields come as name/value pairs; an odd count throws on fields[i + 1].
			for (int i = 0; i < fields.Length; i += 2)
			{
				Set(lComponent, (string)fields[i], fields[i + 1]);
			}
			lObject.transform.position = pos;
			lObject.SetActive(true);
			return lComponent;
		}

		private static T Trap<T>(Vector3 pos, params object[] fields) where T : Component
		{
			return Place<T>(pos, o =>
			{
				o.AddComponent<AreaObjectLifetimeController>();
				// Trap body is a 100×50×100 box; the Art child's Animator is what
				// GetComponentInChildren<Animator> finds for the spikes.
				o.AddComponent<BoxCollider>().size = new Vector3(100, 50, 100);
				var lArt = Child(o, "Art");
				lArt.AddComponent<SpriteRenderer>();
				lArt.AddComponent<Animator>();
			}, fields);
		}

		private static Component Turret(Type type)
		{
			// The theory gets the turret type at run time, so the generic Trap is made through
			// reflection: a turret at (400, 0, 200) facing north, 300 units along z from the hero
			// at (400, 0, 500).
			return (Component)typeof(TrapTests).GetMethod(nameof(Trap), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(type)
				.Invoke(null, new object[] { new Vector3(400, 0, 200), new object[] { "_facing", Facing.North } });
		}

		private static T Being<T>(Vector3 pos, params object[] fields) where T : Character
		{
			return Place<T>(pos, o =>
			{
				foreach (string lName in new[] { "SceneCollider", "CombatCollider" })
				{
					var lCollider = Child(o, lName);
					lCollider.AddComponent<BoxCollider>().size = new Vector3(40, 150, 40);
					lCollider.AddComponent<ColliderContainer>();
					// The scene collider's layer is one the traps ignore in the physics matrix.
					lCollider.layer = lName == "SceneCollider" ? Constants.LayerNumbers.MAIN_CHAR_SCENE : 0;
				}
				var lArt = Child(o, "Art");
				lArt.AddComponent<SpriteRenderer>();
				lArt.AddComponent<Animator>();
				o.AddComponent<KnockbackReceiver>();
				// Only characters deriving from CharacterWithLifetime get an area lifetime
				// controller.
				if (typeof(CharacterWithLifetime).IsAssignableFrom(typeof(T)))
				{
					o.AddComponent<AreaObjectLifetimeController>();
				}
			}, fields);
		}

		/// <summary>The level's start: areas X(1:2) (spawn point MAIN) and X(2:3) over the map.</summary>
		private static AreaManager Areas()
		{
			// Layer 0, which the traps use, stops colliding with the main character's scene layer.
			Physics.IgnoreLayerCollision(0, Constants.LayerNumbers.MAIN_CHAR_SCENE);
			var lSpawn = new SimpleSpawnPoint();
			Set(lSpawn, "_alias", "MAIN");
			var lManager = Place<AreaManager>(Vector3.zero, o => o.AddComponent<Tk2dAreaContainer>(), "_areaDefinitions", new[]
			{
				new AreaDefinition(new AreaIdentification(1, 2, 1, 2), new[] { lSpawn }, null),
				new AreaDefinition(new AreaIdentification(2, 3, 1, 2), new SimpleSpawnPoint[0], null)
			});
			Set(lManager, "_areaContainer", lManager.GetComponent<Tk2dAreaContainer>());
			// A null checkpoint makes the start use the spawn point MAIN.
			LoadingManager.Checkpoint = null;
			lManager.InitializeInCurrentSpawnPoint();
			return lManager;
		}

		/// <summary>Frames, with the host sending a trigger enter to each projectile for each collider it touches.</summary>
		private static void Fly(float seconds)
		{
			// Seconds become rounded 60 fps frames: 1/60 gives 1 frame, 1.4 gives 84.
			for (int i = 0; i < (int)Math.Round(seconds * 60f); i++)
			{
				EngineLoop.Frame(1f / 60f);
				foreach (var lProjectile in UnityEngine.Object.FindObjectsOfType<AbstractProjectile>())
				{
					var lBounds = lProjectile.GetComponent<Collider>().bounds;
					// Every collider overlapping the projectile's bounds, except its own, gets an
					// enter each frame, so a contact that lasts several frames is sent several
					// times.
					foreach (var lOther in Physics.OverlapBox(lBounds.center, lBounds.extents).Where(c => c.gameObject != lProjectile.gameObject))
					{
						lProjectile.SendMessage("OnTriggerEnter", lOther);
					}
				}
			}
		}

		private static AbstractProjectile Shot()
		{
			// Single throws if there is no projectile or more than one.
			return UnityEngine.Object.FindObjectsOfType<AbstractProjectile>().Single();
		}

		private static int Shots()
		{
			return UnityEngine.Object.FindObjectsOfType<AbstractProjectile>().Length;
		}

		[Fact]
		public void TimedSpikedTrapCyclesAndHurtsTheCharacterInsideWhenRising()
		{
			Boot();
			var lTrap = Trap<TimedSpikedTrap>(new Vector3(400, 0, 400), "_activatedTime", 1f, "_deactivatedTime", 1f, "_timeToBegin", 0.5f);
			var lHero = Being<MainCharacter>(new Vector3(430, 0, 400));
			Areas();
			var lSpikes = lTrap.GetComponentInChildren<Animator>();

			// _timeToBegin is 0.5 s: at 0.4 s the hero, at x 430 inside the trap's 100-wide box
			// around x 400, is unhurt; at 0.6 s the spikes pop and take one life.
			Run(0.4f);
			Assert.Equal(5, lHero.CurrentLife);
			Run(0.2f);
			Assert.Equal("Pop", lSpikes.CurrentState);
			Assert.Equal(4, lHero.CurrentLife);
			Run(1f);
			Assert.Equal("Push", lSpikes.CurrentState);
			// The next pop, 1 s down and 1 s up later, does not hurt again because the knockback
			// moved the hero past x 450.
			Run(1f);
			Assert.Equal("Pop", lSpikes.CurrentState);
			Assert.True(lHero.Position.x > 450, "knocked out of the trap");
			Assert.Equal(4, lHero.CurrentLife);
		}

		[Theory]
		[InlineData(typeof(TimedSpikeTurret))]
		[InlineData(typeof(TimedFireballShootingTrap))]
		public void TimedTurretFiresProjectilesThatHurtTheCharacterTheyHit(Type turret)
		{
			Boot();
			var lHero = Being<MainCharacter>(new Vector3(400, 0, 500));
			Turret(turret);
			Areas();

			// The first frame fires one shot; after 1.4 s more it has hit the hero (5 to 4) and is
			// gone, and about 2.1 s in the next one is fired.
			Fly(1f / 60f);
			Assert.Equal(1, Shots());
			Fly(1.4f);
			Assert.Equal(0, Shots());
			Assert.Equal(4, lHero.CurrentLife);
			Fly(0.7f);
			Assert.Equal(1, Shots());
		}

		[Theory]
		[InlineData(typeof(TimedSpikeTurret_Remote))]
		[InlineData(typeof(TimedFireballShootingTrap_Remote))]
		public void RemoteTurretFiresWhenItsLeverIsStruck(Type turret)
		{
			Boot();
			var lHero = Being<MainCharacter>(new Vector3(400, 0, 500));
			var lTurret = Turret(turret);
			var lLever = Place<LeverSwitch>(new Vector3(800, 0, 200), o => o.AddComponent<BoxCollider>(), "_listeners", new[] { lTurret.gameObject });
			var lWeapon = new GameObject("Weapon") { layer = Constants.LayerNumbers.ALLIED_WEAPON }.AddComponent<BoxCollider>();
			Areas();

			// A remote turret does not fire on its own in 3 s; a strike on the lever by an
			// ALLIED_WEAPON collider fires one shot at once.
			Fly(3f);
			Assert.Equal(0, Shots());
			lLever.SendMessage("OnTriggerEnter", lWeapon);
			Assert.Equal(1, Shots());
			Fly(1.5f);
			Assert.Equal(4, lHero.CurrentLife);
		}

		[Fact]
		public void EnemyKilledByATrapCountsTowardTheTrapKillAchievement()
		{
			Boot();
			Trap<TimedSpikedTrap>(new Vector3(400, 0, 400), "_activatedTime", 1f, "_deactivatedTime", 1f, "_timeToBegin", 0.2f);
			var lFish = Being<SimpleFishEnemy>(new Vector3(430, 0, 400), "_life", 1);
			var lHero = Being<MainCharacter>(new Vector3(370, 0, 400));
			lHero.CurrentLife = 1;
			Areas();

			// The spikes pop at 0.2 s and kill both the one-life fish and the one-life hero, but
			// only the fish adds to the trap-kill count.
			Run(0.5f);
			Assert.True(lFish.IsDead && lHero.IsDead);
			Assert.Equal(1, SaveManager.GetNumberOfTrapKills());
		}

		[Fact]
		public void ThirtiethTrapKillReportsTheAchievementAndTheCountStops()
		{
			Boot();
			SocialNetwork.Authenticate(null);
			Social.ReportedProgress.Clear();
			// Starting from 29, two fish die in the same pop, yet the count stops at 30 and only
			// the achievement's id is reported.
			SaveManager.SetNumberOfTrapKills(29);
			Trap<TimedSpikedTrap>(new Vector3(400, 0, 400), "_activatedTime", 1f, "_deactivatedTime", 1f, "_timeToBegin", 0.2f);
			Being<SimpleFishEnemy>(new Vector3(430, 0, 400), "_life", 1);
			Being<SimpleFishEnemy>(new Vector3(370, 0, 400), "_life", 1);
			Areas();

			Run(0.5f);
			Assert.Equal(30, SaveManager.GetNumberOfTrapKills());
			Assert.Equal(new[] { peldador.Utils.EnumExtensions.GetAttribute<AchievementIdAttribute>(Achievements.Achievement20).Id }, Social.ReportedProgress.Keys);
		}

		// Rules the jobs rest on: where a projectile ends, traps of a sleeping area, pausing.

		[Fact]
		public void ProjectileEndsOnLeavingItsAreaOrHittingAWallButNotItsTurret()
		{
			Boot();
			// At x 1100 facing east the shot has 180 units to the area's edge at 1280: hitting its
			// own turret does not end it, leaving the area after about 0.25 s does.
			var lTurret = Trap<TimedSpikeTurret>(new Vector3(1100, 0, 400), "_facing", Facing.East);
			var lWall = new GameObject("Wall").AddComponent<BoxCollider>();
			Areas();

			Fly(1f / 60f);
			Shot().SendMessage("OnCollisionEnter", new Collision(lTurret.GetComponent<Collider>()));
			Fly(0.1f);
			Assert.Equal(1, Shots());
			Fly(0.15f);
			Assert.Equal(0, Shots());
			// About 2 s in, the next shot is fired and ends within one frame of hitting the wall.
			Fly(1.75f);
			Shot().SendMessage("OnCollisionEnter", new Collision(lWall));
			Fly(1f / 60f);
			Assert.Equal(0, Shots());
		}

		[Fact]
		public void TrapsOfASleepingAreaDoNothing()
		{
			Boot();
			var lArea1 = new AreaIdentification(1, 2, 1, 2);
			var lArea2 = new AreaIdentification(2, 3, 1, 2);
			Trap<TimedSpikeTurret>(AREA_2 + new Vector3(400, 0, 200), "_facing", Facing.North);
			var lSpikes = Trap<TimedSpikedTrap>(AREA_2 + new Vector3(800, 0, 400), "_activatedTime", 1f, "_deactivatedTime", 1f).GetComponentInChildren<Animator>();
			var lRemote = Trap<TimedSpikeTurret_Remote>(AREA_2 + new Vector3(200, 0, 200), "_facing", Facing.North);
			var lLever = Place<LeverSwitch>(AREA_2, o => { }, "_listeners", new[] { lRemote.gameObject });
			var lAreas = Areas();

			// While area 1 is current, the area-2 traps neither fire nor pop, even when their
			// lever is pressed.
			Fly(3f);
			lLever.Press();
			Assert.Equal(0, Shots());
			Assert.Equal("GroundSpikeInitialStateAnim", lSpikes.CurrentState);
			// Making area 2 current wakes them within a frame; going back and putting area 2 to
			// sleep returns the spikes to their initial state and stops the firing.
			lAreas.SetCurrentArea(lArea2, true);
			Fly(1f / 60f);
			Assert.Equal(1, Shots());
			Assert.Equal("Pop", lSpikes.CurrentState);
			lAreas.SetCurrentArea(lArea1, true);
			lAreas[lArea2].SleepObjects(lAreas.CurrentArea);
			Assert.Equal("GroundSpikeInitialStateAnim", lSpikes.CurrentState);
			Fly(3f);
			Assert.Equal(0, Shots());
			Assert.Equal("GroundSpikeInitialStateAnim", lSpikes.CurrentState);
		}

		[Fact]
		public void PauseHoldsTurretsProjectilesAndSpikes()
		{
			Boot();
			Trap<TimedSpikeTurret>(new Vector3(400, 0, 200), "_facing", Facing.North);
			var lSpikes = Trap<TimedSpikedTrap>(new Vector3(800, 0, 400), "_activatedTime", 1f, "_deactivatedTime", 1f).GetComponentInChildren<Animator>();
			Areas();

			Fly(1f / 60f);
			var lShot = Shot().transform;
			Vector3 lWhere = lShot.position;
			// During the 3 s pause the shot keeps its position and the spikes stay popped; 1.2 s
			// after resuming the spikes have gone down and the shot is gone.
			PhysicsPauseManager.Instance.Pause();
			Fly(3f);
			PhysicsPauseManager.Instance.Resume();
			Assert.Equal(lWhere, lShot.position);
			Assert.Equal(1, Shots());
			Assert.Equal("Pop", lSpikes.CurrentState);
			Fly(1.2f);
			Assert.Equal("Push", lSpikes.CurrentState);
			Assert.Equal(0, Shots());
		}
	}
}
