// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms. The platform is a local one:
// its user authenticates at once, reported progress is kept by achievement id, and the achievements
// screen is only logged.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
	}

	internal class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null)
			{
				callback(true);
			}
		}
	}

	internal class Local : ISocialPlatform
	{
		private readonly LocalUser mLocalUser = new LocalUser();

		public ILocalUser localUser { get { return mLocalUser; } }

		public void ShowAchievementsUI()
		{
			Debug.Log("ShowAchievementsUI: " + Social.ReportedProgress.Count + " achievement(s) reported");
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static ISocialPlatform sActive;

		// Host API: progress reported so far, by achievement id.
		public static readonly Dictionary<string, double> ReportedProgress = new Dictionary<string, double>();

		public static ISocialPlatform Active
		{
			get
			{
				if (sActive == null)
				{
					sActive = new Local();
				}
				return sActive;
			}
			set { sActive = value; }
		}

		public static ILocalUser localUser { get { return Active.localUser; } }

		// Kept only for an authenticated user (Unity's local platform refuses the others).
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool lAccepted = localUser.authenticated;
			if (lAccepted)
			{
				ReportedProgress[achievementID] = progress;
			}
			else
			{
				Debug.Log("ReportProgress " + achievementID + " refused: the local user is not authenticated");
			}
			if (callback != null)
			{
				callback(lAccepted);
			}
		}
	}
}
