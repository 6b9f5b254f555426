/*
 * Declares a stats API whose loadPlayerStats takes an API client and a bool and returns a pending
 * result, plus a Result subtype that exposes PlayerStats.
 */
using Com.Google.Android.Gms.Common.Api;
namespace Com.Google.Android.Gms.Games.Stats
{
  // Java interface: com/google/android/gms/games/stats/Stats
 public interface Stats 
	{
		Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
		{
			global::Com.Google.Android.Gms.Games.PlayerStats getPlayerStats();
		}
}
