/*
 * Declares a stats API whose loadPlayerStats takes an API client and a force-reload flag and
 * returns a pending result, plus a result type that exposes PlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;
using GooglePlayGames.Native;
using GooglePlayGames.Native.PInvoke;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
    }

    public interface Stats_LoadPlayerStatsResult : Result
    {
        PlayerStats getPlayerStats();
    }
}
