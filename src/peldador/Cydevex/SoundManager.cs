/*
 * The game's sound: banks of sounds loaded one after another (a frame each) by a loader object
 * kept across scenes, the music and sound effect volumes kept through the PersistenceManager
 * (PlayerPrefs), and the effects played at the sound effect volume. The engine here has no audio
 * output, so the sound last played is kept for whoever wants to know it.
 */
using System.Collections.Generic;
using peldador.Cydevex.Persistence.PersistenceBridge;
using UnityEngine;

namespace peldador.Cydevex
{
	public static class SoundManager
	{
		public enum eBankIDs
		{
			LevelSelect,
			SharedGameplay,
			Chapter1,
			Chapter2,
			Chapter3
		}

		/// <summary>A sound that was played: its name, where (null for the interface's sounds) and how loud.</summary>
		public class PlayedSound
		{
			public string Name { get; internal set; }
			public Vector3? Position { get; internal set; }
			public float Volume { get; internal set; }
		}

		private const string MUSIC_VOLUME_KEY = "MusicVolume";
		private const string SOUND_EFFECT_VOLUME_KEY = "SoundEffectVolume";
		private const float DEFAULT_VOLUME = 1f;

		private static readonly HashSet<eBankIDs> sLoadedBanks = new HashSet<eBankIDs>();
		private static readonly Queue<eBankIDs> sPendingBanks = new Queue<eBankIDs>();
		private static BankLoader sBankLoader;

		public static PlayedSound LastPlayedSound { get; private set; }

		#region Banks

		/// <summary>Starts the sound system with no bank loaded.</summary>
		public static void Initialize()
		{
			sLoadedBanks.Clear();
			sPendingBanks.Clear();
			EnsureBankLoader();
		}

		public static void LoadBank(eBankIDs bank)
		{
			if (!sLoadedBanks.Contains(bank) && !sPendingBanks.Contains(bank))
			{
				sPendingBanks.Enqueue(bank);
				EnsureBankLoader();
			}
		}

		public static void LoadAllBanks()
		{
			foreach (eBankIDs bank in System.Enum.GetValues(typeof(eBankIDs)))
			{
				LoadBank(bank);
			}
		}

		public static bool IsThereAnyLoadingPending()
		{
			return sPendingBanks.Count > 0;
		}

		private static void EnsureBankLoader()
		{
			if (sBankLoader == null)
			{
				var gameObject = new GameObject(typeof(SoundManager).Name);
				Object.DontDestroyOnLoad(gameObject);
				sBankLoader = gameObject.AddComponent<BankLoader>();
			}
		}

		// Finishes loading the first pending bank each frame.
		private class BankLoader : MonoBehaviour
		{
			private void Update()
			{
				if (sPendingBanks.Count > 0)
				{
					eBankIDs bank = sPendingBanks.Dequeue();
					sLoadedBanks.Add(bank);
					Debug.Log("Sound bank loaded: " + bank);
				}
			}
		}

		#endregion

		#region Volumes

		public static float MusicVolume
		{
			get { return PersistenceManager.GetSingle(MUSIC_VOLUME_KEY, DEFAULT_VOLUME); }
			set { PersistenceManager.SetSingle(MUSIC_VOLUME_KEY, Mathf.Clamp01(value)); }
		}

		public static float SoundEffectVolume
		{
			get { return PersistenceManager.GetSingle(SOUND_EFFECT_VOLUME_KEY, DEFAULT_VOLUME); }
			set { PersistenceManager.SetSingle(SOUND_EFFECT_VOLUME_KEY, Mathf.Clamp01(value)); }
		}

		#endregion

		#region Sound effects

		public static void PlayGenericButtonDown()
		{
			PlayEffect("GenericButtonDown", null);
		}

		public static void PlayGenericButtonUp()
		{
			PlayEffect("GenericButtonUp", null);
		}

		public static void PlaySettingsOpen()
		{
			PlayEffect("SettingsOpen", null);
		}

		public static void PlaySettingsClose()
		{
			PlayEffect("SettingsClose", null);
		}

		public static void PlayHeartCollected()
		{
			PlayEffect("HeartCollected", null);
		}

		public static void PlayStoneHit(Vector3 position)
		{
			PlayEffect("StoneHit", position);
		}

		public static void PlaySpikesUp(Vector3 position)
		{
			PlayEffect("SpikesUp", position);
		}

		public static void PlaySpikesDown(Vector3 position)
		{
			PlayEffect("SpikesDown", position);
		}

		public static void PlayFireballTurretShot(Vector3 position)
		{
			PlayEffect("FireballTurretShot", position);
		}

		public static void PlaySpikeTurretShot(Vector3 position)
		{
			PlayEffect("SpikeTurretShot", position);
		}

		public static void SkyWingFlap(Vector3 position)
		{
			PlayEffect("SkyWingFlap", position);
		}

		/// <summary>A sound that a boss's animation marks, by its cue, at the boss.</summary>
		public static void PlayBossSoundCue(string cue, Vector3 position)
		{
			PlayEffect(cue, position);
		}

		private static void PlayEffect(string soundName, Vector3? position)
		{
			LastPlayedSound = new PlayedSound { Name = soundName, Position = position, Volume = SoundEffectVolume };
		}

		#endregion
	}
}
