/*
 * The bridge between the game's saved values and the device storage: every value is kept in
 * PlayerPrefs under its key, so that a later start of the game reads what an earlier one wrote.
 */
using UnityEngine;

namespace peldador.Cydevex.Persistence.PersistenceBridge
{
	public static class PersistenceManager
	{
		public static int GetInt32(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt32(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static float GetSingle(string key, float defaultValue)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetSingle(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		/// <summary>The saved text, or defaultValue when nothing was saved under the key.</summary>
		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}
	}
}
