// Stand-in for Google Play Games (not its code): one local player whose sign-in succeeds, scores
// (best per user) and achievements kept in memory, leaderboards printed to stdout as plain lines.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart { TopScores }
	public enum LeaderboardCollection { Public }
	public enum LeaderboardTimeSpan { Daily }   // every score here is from this session, i.e. today

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
		}
	}

	public class LeaderboardScoreData
	{
		public IScore[] Scores { get; set; }
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class Profile : ILocalUser
		{
			public string id { get; set; }
			public string userName { get; set; }
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		class Score : IScore
		{
			public string userID { get; set; }
			public long value { get; set; }
		}

		public static PlayGamesPlatform Instance { get; private set; }
		public static bool DebugLogEnabled { get; set; }

		// A new platform (fresh, empty state) for this configuration; Singleton.Init calls it again after EngineHost.Reset.
		public static void InitializeInstance(PlayGamesClientConfiguration config) { Instance = new PlayGamesPlatform(); }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		// Kept state, open to tests: board id -> user id -> best score; achievement id -> progress.
		public readonly Dictionary<string, Dictionary<string, long>> Leaderboards = new Dictionary<string, Dictionary<string, long>>();
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

		readonly Profile m_local = new Profile { id = "local_player", userName = "Player" };

		public ILocalUser localUser => m_local;

		public void SignOut() { m_local.authenticated = false; Log("signed out"); }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (m_local.authenticated)
			{
				if (!Leaderboards.TryGetValue(board, out var users)) Leaderboards[board] = users = new Dictionary<string, long>();
				if (!users.TryGetValue(m_local.id, out var best) || score > best) users[m_local.id] = score;
				Log("score " + score + " on " + board);
			}
			callback?.Invoke(m_local.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (m_local.authenticated)
			{
				Achievements[achievementID] = Math.Max(progress, Achievements.GetValueOrDefault(achievementID));
				Log("achievement " + achievementID + " at " + progress);
			}
			callback?.Invoke(m_local.authenticated);
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			// The local player is the only user known here.
			callback(userIDs.Distinct().Where(id => id == m_local.id).Select(id => (IUserProfile)m_local).ToArray());
		}

		public void LoadScores(string board, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			var top = m_local.authenticated ? Top(board).Take(rowCount) : Enumerable.Empty<IScore>();
			callback(new LeaderboardScoreData { Scores = top.ToArray() });
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine("Leaderboard " + board);
			int rank = 1;
			foreach (var score in Top(board))
				Console.WriteLine(rank++ + ". " + m_local.userName + " " + score.value);
		}

		IEnumerable<IScore> Top(string board)
		{
			return Leaderboards.GetValueOrDefault(board, new Dictionary<string, long>())
				.OrderByDescending(p => p.Value).Select(p => (IScore)new Score { userID = p.Key, value = p.Value });
		}

		void Log(string text) { if (DebugLogEnabled) Debug.Log("[PlayGames] " + text); }
	}
}
