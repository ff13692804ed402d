// Stand-in for the Play Games sign-in and achievements service (GooglePlayGames) and Unity's social
// front (UnityEngine.Social, UnityEngine.SocialPlatforms), which can't be had here. Sign-in always
// succeeds; what is reported is kept per id and logged, nothing is sent.
using System;
using System.Collections.Generic;
using UnityEngine;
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
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Stays null until PlayGamesPlatform.Activate sets it, so any Social call before that
        /// throws a NullReferenceException; Unity supplies a default platform instead.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly PlayGamesLocalUser User = new PlayGamesLocalUser();

        /// <summary>Per achievement or leaderboard id: steps added, progress or score reported.</summary>
        public readonly Dictionary<string, double> Reported = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get; private set; }

        /// <summary>A new platform for this start, made Social's active one.</summary>
        public static PlayGamesPlatform Activate()
        {
            Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return User; } }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            double Before;
            Reported.TryGetValue(achievementID, out Before);
            Report(achievementID, Before + steps, callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report(achievementID, progress, callback);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Report(board, score, callback);
        }

        void Report(string id, double value, Action<bool> callback)
        {
            Reported[id] = value;
            Debug.Log("Play Games: " + id + " = " + value);
            // The callback runs before the report call returns; the real service answers later,
            // once the server has replied.
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Play Games: leaderboard " + leaderboardId + " shown");
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements shown");
        }
    }
}
