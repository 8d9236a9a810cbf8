// Stand-in for Google Play games services (GooglePlayGames) and Unity's Social API
// (UnityEngine.Social, UnityEngine.SocialPlatforms), the sign-in service: the local player signs
// in, scores and achievement progress are kept, and the boards print what they would show.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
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
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowAchievementsUI();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds at once, inside Authenticate; the real sign-in can show a
            // dialog and report false.
            authenticated = true;
            UnityEngine.Debug.Log("Play games: player signed in");
            callback(true);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance { get; private set; }
        public ILocalUser localUser => user;

        public static PlayGamesPlatform Activate()
        {
            Instance = Instance ?? new PlayGamesPlatform();
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                // The latest score replaces the stored one; Play games leaderboards keep the
                // player's best score and ignore one that is not better.
                scores[board] = score;
            }
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                this.progress[achievementID] = progress;
            }
            callback?.Invoke(user.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            foreach (string board in scores.Keys)
            {
                ShowLeaderboardUI(board);
            }
        }

        public void ShowLeaderboardUI(string board)
        {
            if (user.authenticated)
            {
                UnityEngine.Debug.Log("Play games: leaderboard " + board + ": " + (scores.TryGetValue(board, out long s) ? s.ToString() : "no score"));
            }
        }

        public void ShowAchievementsUI()
        {
            if (user.authenticated)
            {
                UnityEngine.Debug.Log("Play games: achievements: " + string.Join(", ", progress));
            }
        }

        public void SignOut()
        {
            user.authenticated = false;
            UnityEngine.Debug.Log("Play games: player signed out");
        }
    }
}
