// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms): calls go to Social.Active.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        ILeaderboard CreateLeaderboard();
        void ShowAchievementsUI();
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Here Active starts as null, so each member below throws a NullReferenceException until a
        /// test assigns a platform; in Unity, Social.Active falls back to a built-in local platform
        /// when none has been set.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}
