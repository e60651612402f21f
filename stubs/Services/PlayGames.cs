// Stand-in for Google Play Games (sign-in, achievements, leaderboards). The player accepts the
// sign-in unless a test's own call says otherwise; reports are recorded here and shown from here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    /// <summary>
    /// Activate keeps one shared platform and sets it as Social.Active; its user authenticates at
    /// once with SignInAnswer. Progress keeps the last value per achievement, scores the highest
    /// per board, each call answering true, and both UI calls print these tables.
    /// </summary>
    public class PlayGamesPlatform : ISocialPlatform
    {
        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = SignInAnswer;
                Debug.Log("[play games] sign-in " + (authenticated ? "accepted" : "declined"));
                callback(authenticated);
            }
        }

        static PlayGamesPlatform instance;
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly LocalUser user = new LocalUser();

        // What the player answers to the sign-in: only a test's own call changes it.
        public static bool SignInAnswer = true;

        public static bool DebugLogEnabled { get; set; }

        internal static void Reset()
        {
            instance = null;
            SignInAnswer = true;
            achievements.Clear();
            bestScores.Clear();
        }

        public static PlayGamesPlatform Activate()
        {
            if (instance == null) instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Debug.Log("[play games] achievement " + achievementID + " at " + progress);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
            Debug.Log("[play games] score " + score + " posted to " + board);
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("[play games] leaderboards:" + (bestScores.Count == 0 ? " no scores yet" : ""));
            foreach (KeyValuePair<string, long> pair in bestScores) Debug.Log("[play games]   " + pair.Key + ": " + pair.Value);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("[play games] achievements:" + (achievements.Count == 0 ? " none unlocked yet" : ""));
            foreach (KeyValuePair<string, double> pair in achievements) Debug.Log("[play games]   " + pair.Key + ": " + pair.Value + "%");
        }
    }
}
