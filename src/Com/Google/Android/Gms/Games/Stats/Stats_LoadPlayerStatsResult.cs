/*
 * A Result that also gives access to the loaded PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{

		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
