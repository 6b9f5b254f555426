// Stand-in for the Play Games plugin. Sign-in and the leaderboard are a service, not rebuilt: the
// platform signs in a local player, keeps the scores reported in this run and its leaderboard UI
// prints them, best first. The other types are declarations only: no job calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		private static PlayGamesPlatform instance;
		private readonly List<long> scores = new List<long>();

		public static void Activate() {
			if (instance == null) {
				instance = new PlayGamesPlatform();
			}
			Social.Active = instance;
		}

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback) {
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			scores.Add(score);
			callback(true);
		}

		public void ShowLeaderboardUI() {
			Debug.Log("leaderboard");
			int rank = 1;
			foreach (long score in scores.OrderByDescending(s => s)) {
				Debug.Log(rank++ + ". local player " + score);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>Holds the namespace that Master imports.</summary>
	internal static class SavedGames { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public class EndpointDetails { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public interface PendingResult<R> { }
	public class GoogleApiClient { }
	public class Status { }
}

namespace Com.Google.Android.Gms.Games
{
	public class PlayerStats { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
