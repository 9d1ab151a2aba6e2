// The core jobs as the start scene joins them (Boot): the start's version rule, the loading view, the
// saved inventory and its stats, the items' texts and the achievements; then the rules they rest on.
using System;
using System.Collections.Generic;
using peldador.Cydevex;
using peldador.Cydevex.Characters;
using peldador.Cydevex.Characters.Enemies;
using peldador.Cydevex.Configurations;
using peldador.Cydevex.Controllers;
using peldador.Cydevex.GamingSocialNetwork;
using peldador.Cydevex.Inventory;
using peldador.Cydevex.LevelManagement;
using peldador.Cydevex.Objects;
using peldador.Cydevex.Traps;
using peldador.Cydevex.Views.Loading;
using peldador.Cydevex.Weapons;
using peldador.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
	public class CoreTests : GameTest
	{
		[Fact]
		public void ANewVersionResetsTheTouchControlUnlessLevel1_3IsBeatenAndIsSaved()
		{
			SaveManager.SetCurrentTouchMovementControllerType(TouchMovementControllerTypes.Dynamic);
			SaveManager.SetLastVersionPlayed("1.0.4");
			Boot();
			Assert.Equal(TouchMovementControllerTypes.Fixed, SaveManager.GetCurrentTouchMovementControllerType());
			Assert.Equal("1.0.5", SaveManager.GetLastVersionPlayed());

			SaveManager.SetCurrentTouchMovementControllerType(TouchMovementControllerTypes.Dynamic);
			Restart();
			Assert.Equal(TouchMovementControllerTypes.Dynamic, SaveManager.GetCurrentTouchMovementControllerType());

			SaveManager.SetLastVersionPlayed("1.0.4");
			PlayerPrefs.SetInt("IsLevel_1_3_Beaten", 1);
			Restart();
			Assert.Equal(TouchMovementControllerTypes.Dynamic, SaveManager.GetCurrentTouchMovementControllerType());
		}

		[Fact]
		public void TheLoadingViewStaysTwoSecondsAndWhileSoundBanksLoad()
		{
			Boot();
			GameObject lBanks = Array.Find(UnityEngine.Object.FindObjectsOfType<GameObject>(), o => o.name == "SoundManager");
			lBanks.SetActive(false); // banks that take long to load
			SoundManager.LoadAllBanks();
			bool lLoaded = false;
			LoadingManager.LoadAnotherScene("MainMenu", () => lLoaded = true);
			Run(3f);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<LoadingView>());
			Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
			lBanks.SetActive(true);
			Run(0.2f);
			Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
			Assert.True(lLoaded);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<LoadingView>());

			LoadingManager.LoadAnotherScene("Level_1_1");
			Run(1.9f);
			Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
			Run(0.2f);
			Assert.Equal("Level_1_1", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void TheSavedInventoryChangesTheStatsAtTheStart()
		{
			SavedInventory.Instance.SelectedMainCharacterSkin = MainCharacterSkins.Armor;
			SavedInventory.Instance.SelectedHookSkin = HookSkins.Range;
			int lChanges = 0;
			Action lOnChanged = () => lChanges++;
			InventoryManager.EquipChanged += lOnChanged;
			try
			{
				Boot();
			}
			finally
			{
				InventoryManager.EquipChanged -= lOnChanged;
			}
			Assert.Equal(1, lChanges);
			Assert.Equal(1, StatChanger.Instance.MainCharLifeIncrement);
			Assert.Equal(1.5f, StatChanger.Instance.HookDistanceMultiplier);
			Assert.Equal(1f, StatChanger.Instance.MainCharVelocityMultiplier);
			Assert.Equal(1, PlayerPrefs.GetInt("IsItemUnlocked_HookSkins_Range", 0));
		}

		[Fact]
		public void EveryItemHasItsTitleAndDescription()
		{
			Boot();
			foreach (MainCharacterSkins lSkin in Enum.GetValues(typeof(MainCharacterSkins)))
			{
				AssertTexts(ItemMetadataRetriever.MainCharacterSkinsItemDataRetriever, lSkin);
			}
			foreach (HookSkins lSkin in Enum.GetValues(typeof(HookSkins)))
			{
				AssertTexts(ItemMetadataRetriever.HookSkinsItemDataRetriever, lSkin);
			}
			foreach (FishingRodSkins lSkin in Enum.GetValues(typeof(FishingRodSkins)))
			{
				AssertTexts(ItemMetadataRetriever.FishingRodSkinsItemDataRetriever, lSkin);
			}
		}

		[Fact]
		public void AchievementsAreReportedOnceWhenTheirCountIsReached()
		{
			SaveManager.SetNumberOfHookPulls(99);
			SaveManager.SetNumberOfHatchTravels(99);
			SaveManager.SetNumberOfTrapKills(29);
			SaveManager.SetNumberOfKilledEnemiesInCampaign(2, 0, 20);
			SaveManager.SetNumberOfKilledEnemiesInCampaign(2, 1, 20);
			SaveManager.SetNumberOfKilledEnemiesInCampaign(2, 2, 19);
			var lUnharmed = new LevelIdentification[14];
			for (int i = 0; i < lUnharmed.Length; i++)
			{
				lUnharmed[i] = new LevelIdentification(1 + i / 5, 1 + i % 5);
			}
			SaveManager.SetLevelsFinishedUnharmed(lUnharmed);
			Boot();
			Social.ReportedProgress.Clear();
			Social.Active = null;
			SocialNetwork.Authenticate(null);

			var lHook = new GameObject("Hook").AddComponent<Hook>();
			var lPlayer = MakeCharacter<MainCharacter>("Player");
			var lAnchor = new GameObject("Anchor").AddComponent<Anchor>();
			lAnchor.transform.position = new Vector3(10, 0, 0);
			var lTrap = new GameObject("Trap");
			lTrap.AddComponent<DefaultObjectLifetimeController>();
			lTrap.AddComponent<RotatoryTrap>();
			Run(0.1f);

			// Each pull and travel reports its first-time achievement (12, 14); the counted ones come once.
			string[][] lReported = { new[] { "12", "13", "14", "15", "18", "20", "21" }, new[] { "12", "14" } };
			for (int i = 0; i < 2; i++)
			{
				var lEnemy = MakeCharacter<SimpleFishEnemy>("Enemy");
				lPlayer.Position = Vector3.zero;
				Run(0.1f);
				Assert.True(lHook.Pull(lEnemy));
				lHook.Travel(lPlayer, lAnchor);
				Run(0.5f);
				lTrap.SendMessage("OnTriggerEnter", lEnemy.SceneColliderContainer.Collider);
				Assert.True(lEnemy.IsDead);
				EnemiesKillsAccounter.Account(2, 2);
				UnharmedLevelFinishAccounter.TryRegisterLevel(new LevelIdentification(1, 1));
				Assert.DoesNotContain("achievement_21", Social.ReportedProgress.Keys);
				UnharmedLevelFinishAccounter.TryRegisterLevel(new LevelIdentification(3, 5));
				var lKeys = new List<string>(Social.ReportedProgress.Keys);
				lKeys.Sort();
				Assert.Equal(Array.ConvertAll(lReported[i], n => "achievement_" + n), lKeys);
				Social.ReportedProgress.Clear();
			}
			Assert.Equal(100, SaveManager.GetNumberOfHatchTravels());
		}

		// Rules the jobs rest on.

		[Fact]
		public void ACheckpointSurvivesOnlyAReloadOfItsSceneAndALoadDuringALoadIsIgnored()
		{
			Boot();
			LoadingManager.Checkpoint = 2;
			LoadingManager.LoadAnotherScene("Level_1_1");
			Run(1f);
			LoadingManager.LoadAnotherScene("MainMenu");
			Run(1.5f);
			Assert.Equal("Level_1_1", SceneManager.GetActiveScene().name);
			Assert.Null(LoadingManager.Checkpoint);

			LoadingManager.Checkpoint = 2;
			LoadingManager.LoadAnotherScene("Level_1_1");
			Run(2.5f);
			Assert.Equal(2, LoadingManager.Checkpoint);
			Assert.Equal("CHECKPOINT2", LoadingManager.GetCheckpointName(LoadingManager.Checkpoint));
			Assert.Null(LoadingManager.GetCheckpointName(null));
		}

		[Fact]
		public void OnlyCheckpointAliasesGiveACheckpointNumber()
		{
			Assert.True(LoadingManager.TryGetCheckpointNumber("CHECKPOINT12", out int lNumber));
			Assert.Equal(12, lNumber);
			foreach (string lAlias in new[] { "MAIN", "CHECKPOINT", "CHECKPOINT-1", "CHECKPOINT 1", "checkpoint1", null })
			{
				Assert.False(LoadingManager.TryGetCheckpointNumber(lAlias, out lNumber), lAlias);
			}
		}

		[Fact]
		public void OnlyLevelScenesNameALevelAndTheOthersQuitToTheMainMenu()
		{
			var lLevel = LevelNameManager.GetLevelIdentificationFromSceneName("Level_2_10");
			Assert.Equal(new LevelIdentification(2, 10), lLevel);
			Assert.NotEqual(new LevelIdentification(10, 2), lLevel);
			Assert.Single(new HashSet<LevelIdentification> { lLevel, new LevelIdentification(2, 10) });
			foreach (string lScene in new[] { "LevelSelect_2", "MainMenu", "Level_2", "Level_x_1", "Level_1_2_3", "Level_-1_2", null })
			{
				Assert.Null(LevelNameManager.GetLevelIdentificationFromSceneName(lScene));
			}
			Assert.Equal("MainMenu", LevelNameManager.GetLevelSelectSceneName(null));
		}

		private static T MakeCharacter<T>(string name) where T : Character
		{
			var lCharacter = new GameObject(name);
			lCharacter.SetActive(false);
			// Off: no area here to activate an enemy in.
			lCharacter.AddComponent<DefaultObjectLifetimeController>().enabled = false;
			foreach (string lChild in new[] { "SceneCollider", "CombatCollider", "Body" })
			{
				var lObject = new GameObject(lChild);
				lObject.transform.parent = lCharacter.transform;
				lObject.AddComponent<BoxCollider>();
				lObject.AddComponent<ColliderContainer>();
			}
			lCharacter.transform.GetChild(2).gameObject.AddComponent<Animator>();
			T lComponent = lCharacter.AddComponent<T>();
			lCharacter.SetActive(true);
			return lComponent;
		}

		/// <summary>A later start of the game: a new engine on the same preferences.</summary>
		private static void Restart()
		{
			EngineLoop.Reset();
			Boot();
		}

		private static void AssertTexts<T>(CategoryItemDataRetriever<T> retriever, T item)
		{
			foreach (string lKey in new[] { retriever.GetCategoryLocalizedNameKey(), retriever.GetLocalizedNameKey(item), retriever.GetLocalizedDescriptionKey(item) })
			{
				Assert.True(LocalizationManager.ContainsKey(LocalizationReferences.Sessions.ITEMS, lKey), lKey);
			}
		}
	}
}
