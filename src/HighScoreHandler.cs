/// <summary>
/// A high score service as HighScoreManager drives it.
/// </summary>
public interface HighScoreHandler
{
	void intialize();
	void reportScore(Leaderboard leaderboard, int score);
	void setAchievementProgress(GCAchievement achievement, float progress);
	void increaseAchievementProgress(GCAchievement achievement, float progress);
	void showLeaderboards();
	void showAchievements();
	bool isAuthenticated();
}
