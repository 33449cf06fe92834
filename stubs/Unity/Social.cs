// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms); not the real one: the default platform is local and its user signs in when asked.
using System;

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
        void ShowLeaderboardUI();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public class Local : ISocialPlatform
    {
        class User : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        readonly User user = new User();

        public ILocalUser localUser => user;

        public void ShowAchievementsUI() => Debug.Log("ShowAchievementsUI not implemented");

        public void ShowLeaderboardUI() => Debug.Log("ShowLeaderboardUI not implemented");

        /// <summary>
        /// Progress and scores are dropped, and only the sign-in state goes back; Unity's local
        /// platform keeps them in memory.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback?.Invoke(user.authenticated);

        public void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(user.authenticated);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active;

        // A stand-in platform (Play Games) replaces it when activated; null puts the local one back.
        public static ISocialPlatform Active
        {
            get => active ?? (active = new Local());
            set => active = value;
        }

        public static ILocalUser localUser => Active.localUser;

        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}
