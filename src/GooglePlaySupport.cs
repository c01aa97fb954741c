using UnityEngine;
using GooglePlayGames;

/// <summary>
/// HighScoreManager's handler on Google Play Games.
/// </summary>
public class GooglePlaySupport : Singleton<GooglePlaySupport>, HighScoreHandler
{
	public void intialize()
	{
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			HighScoreManager.authenticationPending = false;
			if(success) HighScoreManager.Instance.authenticationSuccesful();
			else HighScoreManager.Instance.authenticationFailed();
		});
	}

	public void reportScore(Leaderboard leaderboard, int score)
	{
		PlayGamesPlatform.Instance.ReportScore(score, leaderboard.googlePlayId, reported);
	}

	/// <summary>
	/// The service takes progress as a percentage of the achievement's target.
	/// </summary>
	public void setAchievementProgress(GCAchievement achievement, float progress)
	{
		PlayGamesPlatform.Instance.ReportProgress(achievement.googlePlayId, 100.0 * progress / achievement.targetCount, reported);
	}

	/// <summary>
	/// Adds the progress as steps of an incremental achievement.
	/// </summary>
	public void increaseAchievementProgress(GCAchievement achievement, float progress)
	{
		PlayGamesPlatform.Instance.IncrementAchievement(achievement.googlePlayId, (int)progress, reported);
	}

	public void showLeaderboards()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public void showAchievements()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public bool isAuthenticated()
	{
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	private void reported(bool success)
	{
		if(!success) Debug.Log("Google Play Games did not take the report");
	}
}
