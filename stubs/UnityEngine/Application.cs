// Stand-in for the Unity engine: Application (platform, language, data folder, quitting), SystemInfo and
// their enums. The host may set the platform and the data folder; Quit only records the request.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType
		{
			get
			{
				RuntimePlatform lPlatform = Application.platform;
				return lPlatform == RuntimePlatform.IPhonePlayer || lPlatform == RuntimePlatform.Android ? DeviceType.Handheld : DeviceType.Desktop;
			}
		}
	}

	public static class Application
	{
		private static string sPersistentDataPath;

		public static bool isPlaying
		{
			get { return true; }
		}

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Set by Quit; the host ends its loop on it.</summary>
		public static bool QuitRequested { get; set; }

		/// <summary>Where PlayerPrefs keeps its file: set by the host, else UNITY_PERSISTENT_DATA_PATH, else a temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				return sPersistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
					?? Path.Combine(Path.GetTempPath(), "program-prefs");
			}
			set
			{
				sPersistentDataPath = value;
				PlayerPrefs.Reload();
			}
		}

		/// <summary>The language of the user's culture (English for the invariant culture).</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo lCulture = CultureInfo.CurrentUICulture;
				if (lCulture.TwoLetterISOLanguageName == "zh")
				{
					bool lTraditional = lCulture.Name.Contains("Hant") || lCulture.Name.EndsWith("TW") || lCulture.Name.EndsWith("HK");
					return lTraditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				}
				while (!lCulture.IsNeutralCulture && !Equals(lCulture.Parent, CultureInfo.InvariantCulture))
				{
					lCulture = lCulture.Parent;
				}
				if (Equals(lCulture, CultureInfo.InvariantCulture))
				{
					return SystemLanguage.English;
				}
				string lName = lCulture.EnglishName.Split(' ', '(')[0];
				return Enum.TryParse(lName, out SystemLanguage lLanguage) ? lLanguage : SystemLanguage.Unknown;
			}
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			QuitRequested = true;
		}
	}
}
