// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json under Application.persistentDataPath.
// The file is read on first use and written on each change, so a later start of the program sees the values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store sStore;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Store Data
		{
			get
			{
				if (sStore == null)
				{
					sStore = new Store();
					try
					{
						if (File.Exists(FilePath))
						{
							sStore = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) ?? sStore;
						}
					}
					catch (Exception e) when (e is IOException || e is JsonException || e is UnauthorizedAccessException)
					{
						Debug.LogWarning("PlayerPrefs: can't read " + FilePath + ": " + e.Message);
					}
				}
				return sStore;
			}
		}

		/// <summary>Drops what is in memory: the next use reads the file again.</summary>
		internal static void Reload()
		{
			sStore = null;
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Data.Ints.TryGetValue(key, out int lValue) ? lValue : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Data.Floats.TryGetValue(key, out float lValue) ? lValue : defaultValue;
		}

		public static string GetString(string key)
		{
			return Data.Strings.TryGetValue(key, out string lValue) ? lValue : "";
		}

		public static void SetInt(string key, int value)
		{
			Remove(key);
			Data.Ints[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Remove(key);
			Data.Floats[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Remove(key);
			Data.Strings[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key)
		{
			return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
		}

		/// <summary>A key holds one type of value: setting it drops a value of another type.</summary>
		private static void Remove(string key)
		{
			Data.Ints.Remove(key);
			Data.Floats.Remove(key);
			Data.Strings.Remove(key);
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}
	}
}
