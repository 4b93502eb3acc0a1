// Stand-in for Google Play Games (GooglePlayGames.PlayGamesPlatform): no server; sign-in succeeds unless a test
// refuses it, and each board keeps the best score reported to it while the scene lasts.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public sealed class PlayGamesPlatform : ISocialPlatform
    {
        internal static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;

        /// <summary>Set by a test to have the next sign-ins refused.</summary>
        public static bool RefuseSignIn;

        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        readonly User user = new User();

        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                best[board] = Math.Max(score, Best(board));
                Debug.Log("[play games] " + board + ": " + score + " posted");
            }
            callback(user.authenticated);
        }

        long Best(string board) { return best.TryGetValue(board, out long v) ? v : 0; }

        public ILeaderboard CreateLeaderboard() { return new Board { platform = this }; }

        public void ShowAchievementsUI() { Debug.Log("[play games] achievements shown"); }

        public void ShowLeaderboardUI(string board) { Debug.Log("[play games] leaderboard " + board + " shown, best " + Best(board)); }

        sealed class User : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !RefuseSignIn;
                Debug.Log(authenticated ? "[play games] signed in" : "[play games] sign-in refused");
                callback(authenticated);
            }
        }

        sealed class Board : ILeaderboard
        {
            internal PlayGamesPlatform platform;
            public string id { get; set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            public void LoadScores(Action<bool> callback)
            {
                scores = platform.best.ContainsKey(id) ? new IScore[] { new Score { value = platform.best[id] } } : new IScore[0];
                callback(true);
            }
        }

        sealed class Score : IScore
        {
            public long value { get; set; }
        }
    }
}
