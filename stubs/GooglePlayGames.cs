// Stand-in for Google Play Games, which needs the service and a signed-in device: a local player
// signs in, the best score is kept per leaderboard id and the progress per achievement id (percent,
// and steps for incremental ones); the screens print what they show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; }
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> percents = new Dictionary<string, double>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		bool authenticated;

		public static void Activate() { Instance = new PlayGamesPlatform(); }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(authenticated);
		}

		public bool IsAuthenticated() { return authenticated; }

		public void ReportScore(long score, string leaderboardId, Action<bool> callback)
		{
			scores[leaderboardId] = Math.Max(score, scores.GetValueOrDefault(leaderboardId));
			callback(true);
		}

		/// <summary>Progress never goes back, and 100 percent unlocks.</summary>
		public void ReportProgress(string achievementId, double percent, Action<bool> callback)
		{
			percents[achievementId] = Math.Max(Math.Min(percent, 100), percents.GetValueOrDefault(achievementId));
			callback(true);
		}

		public void IncrementAchievement(string achievementId, int stepsToIncrement, Action<bool> callback)
		{
			steps[achievementId] = steps.GetValueOrDefault(achievementId) + stepsToIncrement;
			callback(true);
		}

		public void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> score in scores) Debug.Log("[leaderboard] " + score.Key + ": " + score.Value);
		}

		public void ShowAchievementsUI()
		{
			foreach (KeyValuePair<string, double> percent in percents) Debug.Log("[achievement] " + percent.Key + ": " + percent.Value + "%");
			foreach (KeyValuePair<string, int> step in steps) Debug.Log("[achievement] " + step.Key + ": " + step.Value + " steps");
		}
	}
}
