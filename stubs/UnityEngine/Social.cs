// Stand-in for Unity's social platform API (leaderboards and achievements): a local sign-in that succeeds; achievement progress is kept in memory; reports are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    /// <summary>
    /// Sign-in and each report hand true to their callback at once, so no failure or delay is ever
    /// seen; ShowDefaultAchievementCompletionBanner does nothing, where Game Center would show
    /// banners on completion.
    /// </summary>
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();
        internal static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("[leaderboard] " + board + " " + score);
            if (callback != null) callback(true);
        }

        // Progress in percent; it never goes down.
        public static void ReportProgress(string achievementID, double progressDone, Action<bool> callback)
        {
            progress.TryGetValue(achievementID, out var kept);
            progress[achievementID] = Math.Max(kept, progressDone);
            Console.WriteLine("[achievement] " + achievementID + " " + progressDone.ToString("0.##", CultureInfo.InvariantCulture));
            if (callback != null) callback(true);
        }

        // The achievements reported so far, with their kept progress.
        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            var list = progress.Select(p => (IAchievement)new Achievement(p.Key, p.Value)).ToArray();
            if (callback != null) callback(list);
        }
    }

    namespace SocialPlatforms
    {
        public interface ILocalUser
        {
            bool authenticated { get; }
            void Authenticate(Action<bool> callback);
        }

        public interface IAchievement
        {
            string id { get; }
            double percentCompleted { get; }
            bool completed { get; }
        }

        namespace Impl
        {
            public class LocalUser : ILocalUser
            {
                public bool authenticated { get; private set; }
                public void Authenticate(Action<bool> callback) { authenticated = true; if (callback != null) callback(true); }
            }

            public class Achievement : IAchievement
            {
                public Achievement(string id, double percentCompleted) { this.id = id; this.percentCompleted = percentCompleted; }

                public string id { get; private set; }
                public double percentCompleted { get; private set; }
                public bool completed { get { return percentCompleted >= 100.0; } }
            }
        }

        namespace GameCenter
        {
            public class GameCenterPlatform
            {
                public static void ResetAllAchievements(Action<bool> callback)
                {
                    Social.progress.Clear();
                    Console.WriteLine("[achievement] reset all");
                    if (callback != null) callback(true);
                }

                public static void ShowDefaultAchievementCompletionBanner(bool value) { }
            }
        }
    }
}
