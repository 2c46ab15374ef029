/*
 * Wraps Google Play Games for sign-in, leaderboard reporting and display, achievement unlocks and
 * loading top scores with their players' names. Init configures and activates the platform, makes
 * it Social.Active, then signs in; the sign-in callback loads the top three Score_Total entries.
 * LoadScores fills the public Scores list in a callback, then chains into LoadScoreUsers, which
 * fills Users with player IDs mapped to names, and each step notifies its delegate. Report and
 * show calls are silently dropped when not signed in or when a type has no ID.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

// GameService

public delegate void OnGameScoreLoaded();
public delegate void OnGameUserLoaded();

public class GameService : MonoBehaviour
{
	//--------------------------------------------------------

	public void Init()
	{
		// config
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.Build();

		// init
		PlayGamesPlatform.InitializeInstance(config);

		// debug.
		PlayGamesPlatform.DebugLogEnabled = true;

		// do
		PlayGamesPlatform.Activate();

		// set
		Social.Active = PlayGamesPlatform.Instance;

		//---
		// SignIn

		SignIn();
	}

	public void SignIn()
	{
		// The callback loads scores whether or not authentication succeeded, passing checkSign
		// false so the signed-in check is skipped, and with no delegates.
		Social.localUser.Authenticate((bool success) =>
		{
			Debug.Log("Authenticate : " + success);

			// load leaderboard and set
			LoadScores(eScoreType.Score_Total, 3, null, null, false);
		});
	}

	public void Shutdown()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	public bool IsSigned()
	{
		// 인증여부.
		return Social.localUser.authenticated;
	}

	//--------------------------------------------------------

	public void ReportTurn(int turn)
	{
		ReportLeaderboard(eScoreType.Turn, turn);
	}

	public void ReportScore(int score)
	{
		// 전체 스코어 갱신.
		ReportLeaderboard(eScoreType.Score_Total, score);
	}

	public void ReportGold(int gold)
	{
		ReportLeaderboard(eScoreType.Gold, gold);
	}

	public void ReportAll(StageProps props)
	{
		// Turn, score and gold go to their own boards, then the score is sent again to the current
		// hero's board.
		ReportTurn(props.Turn);
		ReportScore(props.Score);
		ReportGold(props.Gold);

		// 캐릭터별 스코어 갱신.
		int offset = (int)eScoreType.Score_Character1;
		// Hero IDs start at 1, so hero 1 maps to Score_Character1 and hero 5 to Score_Character5,
		// assuming that enum order.
		var characterType = (eScoreType)(offset + GVar.Game.HeroID - 1);
		ReportLeaderboard(characterType, props.Score);
	}

	public void ReportLeaderboard(eScoreType type, int value)
	{
		var id = GetScoreID(type);
		// An empty ID from GetScoreID means the type has no board.
		if (!IsSigned() || id.Length == 0)
		{
			return;
		}

		// leaderboard에 score 갱신 보고.
		Social.ReportScore(value, id, (bool success) =>
		{
			Debug.Log("ReportScore : " + success);
		});
	}

	public void UnlockAchievement(eAchievementType type)
	{
		if(!IsSigned())
		{
			return;
		}

		var id = GetAchievementID(type);
		if (id.Length == 0)
		{
			return;
		}

		// Reporting 100 percent progress unlocks the achievement; no completion callback is given.
		Social.ReportProgress(id, 100.0, null);
	}

	/// <summary>
	/// count caps both the request size and the number of entries kept in the callback.
	/// </summary>
	public void LoadScores(eScoreType type, int count, OnGameScoreLoaded onScoreLoaded, OnGameUserLoaded onUserLoaded, bool checkSign = true)
	{
		Debug.Log("LoadScores Begin");
		// Scores is cleared before the sign-in and ID checks, so an early return leaves it empty.
		Scores.Clear();

		if (checkSign && !IsSigned())
		{
			// 로그인 안된 상태.
			return;
		}

		var id = GetScoreID(type);
		if (id.Length == 0)
		{
			return;
		}

		//---
		// get social top score.

		PlayGamesPlatform.Instance.LoadScores(id, LeaderboardStart.TopScores, count, LeaderboardCollection.Public, LeaderboardTimeSpan.Daily, (LeaderboardScoreData data) =>
		{
			foreach (var score in data.Scores)
			{
				// Post-decrement: with count 3, entries are added while count reads 3, 2 and 1,
				// and the fourth sees 0 and stops.
				if (count-- <= 0)
				{
					break;
				}

				Scores.Add(score);
			}

			// also load users.
			LoadScoreUsers(onUserLoaded, false);

			// notify.
			if (onScoreLoaded != null)
			{
				onScoreLoaded();
			}
		});

		// The load callback may run after this line, so reaching it does not mean Scores is
		// filled.
		Debug.Log("LoadScores End");
	}

	void LoadScoreUsers(OnGameUserLoaded callback, bool checkSign = true)
	{
		Debug.Log("LoadScoreUsers Begin");
		// Users is cleared here and refilled only inside the profiles callback.
		Users.Clear();

		if (checkSign && !IsSigned())
		{
			// 로그인 안된 상태.
			return;
		}

		//---
		// get user list.

		var ids = new List<string>();
		foreach (var score in Scores)
		{
			Debug.Log("LoadScoreUsers : ID " + score.userID);
			ids.Add(score.userID);
		}

		// One request covers the user IDs of every entry in Scores.
		Social.LoadUsers(ids.ToArray(), (IUserProfile[] profiles) =>
		{
			Debug.Log("LoadScoreUsers : Profiles " + profiles.Length);

			foreach (var profile in profiles)
			{
				Debug.LogFormat("LoadScoreUsers : {0} - {1} ", profile.id, profile.userName);
				// Dictionary.Add throws ArgumentException if the same id appears twice in
				// profiles.
				Users.Add(profile.id, profile.userName);
			}

			if (callback != null)
			{
				callback();
			}
		});

		Debug.Log("LoadScoreUsers End");
	}

	public void ShowLeaderboard()
	{
		ShowLeaderboard(eScoreType.Score_Total);
	}

	public void ShowLeaderboard(eScoreType type)
	{
		var id = GetScoreID(type);
		if (id.Length == 0 || !IsSigned())
		{
			return;
		}

		// PlayGamesPlatform
		PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
	}

	//--------------------------------------------------------

	string GetScoreID(eScoreType type)
	{
		// Maps each score type to its leaderboard ID; any other value falls through to
		// string.Empty, which callers treat as no board.
		switch (type)
		{
			// Score Total.
			case eScoreType.Score_Total: return "YOUR_LEADERBOARD_ID_SCORE_TOTAL";
			// Score Character.
			case eScoreType.Score_Character1: return "YOUR_LEADERBOARD_ID_SCORE_CHARACTER1";
			case eScoreType.Score_Character2: return "YOUR_LEADERBOARD_ID_SCORE_CHARACTER2";
			case eScoreType.Score_Character3: return "YOUR_LEADERBOARD_ID_SCORE_CHARACTER3";
			case eScoreType.Score_Character4: return "YOUR_LEADERBOARD_ID_SCORE_CHARACTER4";
			case eScoreType.Score_Character5: return "YOUR_LEADERBOARD_ID_SCORE_CHARACTER5";
			// Turn.
			case eScoreType.Turn: return "YOUR_LEADERBOARD_ID_TURN";
			// Gold.
			case eScoreType.Gold: return "YOUR_LEADERBOARD_ID_GOLD";
		}

		return string.Empty;
	}

	string GetAchievementID(eAchievementType type)
	{
		switch(type)
		{
			case eAchievementType.FirstMove: return "YOUR_ACHIEVEMENT_ID_FIRST_MOVE";
			case eAchievementType.FirstStageClear: return "YOUR_ACHIEVEMENT_ID_FIRST_STAGE_CLEAR";
		}

		return string.Empty;
	}

	//--------------------------------------------------------

	public List<IScore> Scores = new List<IScore>();
	/// <summary>
	/// Keyed by the player ID taken from Scores, holding that player's display name.
	/// </summary>
	public Dictionary<string, string> Users = new Dictionary<string, string>();
}
