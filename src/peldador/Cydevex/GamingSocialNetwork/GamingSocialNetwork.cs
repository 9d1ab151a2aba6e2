/*
 * Tracks achievement progress and reports it through Unity's Social API. EnemiesKillsAccounter and
 * UnharmedLevelFinishAccounter load saved progress in Initialize, save updates through
 * SaveManager, and call SocialNetwork.ReportAchievement when a goal is met; both need Initialize
 * before any other call. SocialNetwork wraps authentication with a scheduled timeout and looks up
 * each achievement's id from its AchievementIdAttribute.
 */
using peldador.Cydevex.LevelManagement;
using peldador.Utils;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace peldador.Cydevex.GamingSocialNetwork {
    public class AchievementIdAttribute : Attribute {
        private string _mId;

        public AchievementIdAttribute(string id) {
            _mId = id;
        }

        public string Id {
            get {
                return _mId;
            }
        }
    }

    public static class EnemiesKillsAccounter {
        private class ChapterAccounter {

            private int mCampaignId;
            private int mNumberOfKills;

            private Dictionary<int, int> mEnemiesCounts = new Dictionary<int, int>();

            /// <summary>
            /// Seeds a count for every enemy id from 0 to Enemies.Total - 1 from saved values, and
            /// keeps the target each count must reach.
            /// </summary>
            public ChapterAccounter(int campaignId, int numberOfKills) {
                mCampaignId = campaignId;
                mNumberOfKills = numberOfKills;

                for (int i = 0; i < (int)Enemies.Total; i++) {
                    mEnemiesCounts.Add(i, SaveManager.GetNumberOfKilledEnemiesInCampaign(campaignId, i));
                }
            }

            /// <summary>
            /// Counts stop at the target, so true is returned only by the increment that brings the
            /// last count below target up to it. Example with target 3: counts {3, 2}, enemy 1 is
            /// killed, counts become {3, 3} and the call returns true; later calls return false. An
            /// unknown enemy id throws.
            /// </summary>
            public bool IncrementCount(int enemyId) {
                var currentEnemyCount = mEnemiesCounts[enemyId];
                if (currentEnemyCount < mNumberOfKills) {
                    var newValue = currentEnemyCount + 1;
                    mEnemiesCounts[enemyId] = newValue;
                    SaveManager.SetNumberOfKilledEnemiesInCampaign(mCampaignId, enemyId, newValue);
                    return mEnemiesCounts.Values.TrueForAll((int count) => count >= mNumberOfKills);
                }
                return false;
            }
        }
        private static Dictionary<int, ChapterAccounter> sChapters = new Dictionary<int, ChapterAccounter>();

        public static void Initialize() {
            foreach (var campaingId in Constants.ACHIEVEMENT_CAMPAIGN_KILLS.Keys) {
                ChapterAccounter chapterAccounter = new ChapterAccounter(campaingId, Constants.ACHIEVEMENT_CAMPAIGN_KILLS[campaingId]);
                sChapters[campaingId] = chapterAccounter;
            }
        }

        public static void Account(int campaignId, int enemyId) {
            // Throws for a campaign that Initialize did not set up.
            ChapterAccounter chapterAccounter = sChapters[campaignId];
            if (chapterAccounter.IncrementCount(enemyId)) {
                var achievement = Constants.ACHIEVEMENT_CAMPAIGN_KILLS_IDS[campaignId];
                SocialNetwork.ReportAchievement(achievement);
            }
        }
    }

    public static class SocialNetwork {
        private const float AUTHENTICATION_TIME_OUT = 10;

        private static Action<bool> mAuthenticationResult;

        private static SchedulePayload sAuthenticationTimeoutPayload;

        public static bool Autenticated {
            get {
                return UnityEngine.Social.Active.localUser.authenticated;
            }
        }

        public static void Initialize() {
        }

        /// <summary>
        /// The callback is cleared on its first call, so whichever comes first decides the result:
        /// the timeout reporting false, or the platform reply, which also stops the timeout.
        /// </summary>
        public static void Authenticate(Action<bool> result) {
            mAuthenticationResult = result;

            sAuthenticationTimeoutPayload = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => {
                TryCallAuthenticationResult(false);
            }, 1, AUTHENTICATION_TIME_OUT);

            if (!Autenticated) {
                UnityEngine.Social.localUser.Authenticate((bool success) => {
                    if (sAuthenticationTimeoutPayload != null) {
                        sAuthenticationTimeoutPayload.Stop();
                    }

                    TryCallAuthenticationResult(success);
                });
			}
        }

        public static void ShowAchievementsDialog() {

            Action action = () => UnityEngine.Social.Active.ShowAchievementsUI();
            DoWhenLogged(action);

        }

        public static void ReportAchievement(Achievements achievement) {
            var attribute = achievement.GetAttribute<AchievementIdAttribute>();
            var id = attribute.Id;
            if (Autenticated) {
                // Progress 100 marks the achievement complete; when the user is not authenticated
                // the report is dropped.
                UnityEngine.Social.ReportProgress(id, 100, null);
            }
        }

        private static void TryCallAuthenticationResult(bool success) {
            if (mAuthenticationResult != null) {
                mAuthenticationResult(success);
                mAuthenticationResult = null;
            }
        }

        /// <summary>
        /// Runs the action at once if authenticated; otherwise it runs only if authentication
        /// succeeds, so a failure or timeout drops it.
        /// </summary>
        private static void DoWhenLogged(Action action) {

            if (Autenticated) {
                action();
            } else {
                Authenticate((bool success) => {
                    if (success) {
                        action();
                    }
                });
			}
        }
	}

    public static class UnharmedLevelFinishAccounter {
        private static HashSet<LevelIdentification> sPassedLevels;

        public static void Initialize() {
            sPassedLevels = new HashSet<LevelIdentification>(SaveManager.GetLevelsFinishedUnharmed());
        }

        public static void TryRegisterLevel(LevelIdentification levelIdentification) {
            // Only new levels are counted, since HashSet.Add returns false for duplicates, and
            // only while below the quantity. Example with quantity 5: with four stored, a new
            // level makes five, which is saved and reported; any later level is ignored.
            if (sPassedLevels.Count < Constants.ACHIEVEMENT_UNHARMED_LEVEL_FINISH_QUANTITY && sPassedLevels.Add(levelIdentification)) {
                SaveManager.SetLevelsFinishedUnharmed(sPassedLevels.ToArray());
                if (sPassedLevels.Count >= Constants.ACHIEVEMENT_UNHARMED_LEVEL_FINISH_QUANTITY) {
                    SocialNetwork.ReportAchievement(Achievements.Achievement21);
                }
            }
        }
    }
}
