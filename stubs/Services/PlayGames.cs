// Stand-in for the Google Play Games plugin (GooglePlayGames and the Com.Google.Android.Gms types its vendored files name); not the real plugin. Sign-in always succeeds locally.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
        string defaultLeaderboard;

        static PlayGamesPlatform()
        {
            Engine.OnReset += Reset;
        }

        // Engine.Reset puts Social.Active back to the local platform itself.
        static void Reset()
        {
            instance = null;
            DebugLogEnabled = false;
        }

        /// <summary>
        /// The configuration is dropped here. The real plugin creates its instance with it, for
        /// Activate to use.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
        }

        public void SignOut()
        {
            user.SignOut();
        }

        /// <summary>
        /// This only prints, and no UI opens.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements shown");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboard shown: " + defaultLeaderboard);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (user.authenticated)
            {
                Debug.Log("Play Games progress reported: " + achievementID + " " + progress);
            }
            if (callback != null) callback(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                Debug.Log("Play Games score reported: " + score + " to " + board);
            }
            if (callback != null) callback(user.authenticated);
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        static int signIns;
        bool signedIn;

        static PlayGamesLocalUser()
        {
            Engine.OnReset += () => signIns = 0;
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        public void Authenticate(Action<bool> callback)
        {
            if (!signedIn)
            {
                signedIn = true;
                signIns++;
            }
            // Sign-in succeeds every time, with no account or network. The real plugin can report
            // false.
            if (callback != null) callback(true);
        }

        internal void SignOut()
        {
            signedIn = false;
        }

        public void GetStats(Action<CommonStatusCodes, PlayerStats> callback)
        {
            PlayerStats stats = new PlayerStats();
            // This counts sign-ins since the last Engine reset, shared by every local user because
            // the counter is static. The real stats come from the Play Games servers.
            stats.NumberOfSessions = signIns;
            if (callback != null) callback(CommonStatusCodes.Success, stats);
        }
    }

    // Named by src/GooglePlayGames/IClientImpl.cs only.
    public class PlatformConfiguration
    {
    }

    // Named by src/GooglePlayGames/IClientImpl.cs only.
    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public enum CommonStatusCodes
    {
        Success = 0
    }

    public class PlayerStats
    {
        public int NumberOfSessions { get; set; }
    }
}

// The next namespaces are only named in `using` lines of src/; each holds one empty type so that `using` compiles.
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public static class NamespaceMarker
    {
    }
}

namespace GooglePlayGames.Native
{
    public static class NamespaceMarker
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public static class NamespaceMarker
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class NamespaceMarker
    {
    }
}

// Types named by the vendored interfaces in src/Com; no members are called.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }

    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
