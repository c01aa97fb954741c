/*
 * Checks how HighScoreManager passes scores and achievements to the PlayGamesPlatform instance,
 * whose scores, percents and steps dictionaries record each call. Sign-in is pending after
 * Play.Fresh and done by the first frame. Without the game's boot, every call is dropped and
 * sign-in stays pending.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class HighScoreTests
{
	[Fact]
	public void SignsInAtStart()
	{
		Play.Fresh();
		Assert.True(HighScoreManager.authenticationPending);
		Engine.Step(Play.Frame);
		Assert.False(HighScoreManager.authenticationPending);
		Assert.True(HighScoreManager.Instance.isAuthenticated());
	}

	[Fact]
	public void ScoresAndProgressGoToTheEventsEntriesOnly()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		HighScoreManager hs = HighScoreManager.Instance;
		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		hs.reportScore(HighScoreEvent.level, 7);
		hs.reportScore(HighScoreEvent.deaths, 9);
		// Only the level score reaches a leaderboard; the deaths score records nothing.
		Assert.Equal(7, Assert.Single(games.scores).Value);

		// Level 4 gives 100 to the first level achievement and 80 and 40 to the next two, while
		// the death achievements get no percent.
		hs.setAchievementProgress(HighScoreEvent.level, 4);
		Assert.Equal(100, games.percents["YOUR_ACHIEVEMENT_ID_JUST_THE_BEGINNING"]);
		Assert.Equal(80, games.percents["YOUR_ACHIEVEMENT_ID_ITS_GETTING_SERIOUS"], 5);
		Assert.Equal(40, games.percents["YOUR_ACHIEVEMENT_ID_HALFWAY_THERE"], 5);
		Assert.False(games.percents.ContainsKey("YOUR_ACHIEVEMENT_ID_50_DEATHS"));

		hs.increaseAchievementProgress(HighScoreEvent.deaths, 1);
		hs.increaseAchievementProgress(HighScoreEvent.deaths, 1);
		// Two increases of 1 give the 300-deaths id 2 steps, and steps holds three ids in all.
		Assert.Equal(2, games.steps["YOUR_ACHIEVEMENT_ID_300_DEATHS"]);
		Assert.Equal(3, games.steps.Count);
	}

	[Fact]
	public void CallsAreDroppedWithoutAHandler()
	{
		// Play.Reset without Level.Boot leaves an empty scene, so the manager sits on a bare
		// object.
		Play.Reset();
		HighScoreManager hs = new GameObject("HighScores").AddComponent<HighScoreManager>();
		Engine.Step(Play.Frame);
		hs.reportScore(HighScoreEvent.level, 1);
		hs.setAchievementProgress(HighScoreEvent.level, 1);
		hs.increaseAchievementProgress(HighScoreEvent.deaths, 1);
		hs.showLeaderboards();
		Assert.False(hs.isAuthenticated());
		Assert.True(HighScoreManager.authenticationPending);
	}

	[Fact]
	public void ScreensShowTheBestLevelAndTheProgress()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		// The leaderboard screen shows the best of 2 and 1, and level 1 shows as 50% of the first
		// achievement.
		HighScoreManager.Instance.reportScore(HighScoreEvent.level, 2);
		HighScoreManager.Instance.reportScore(HighScoreEvent.level, 1);
		HighScoreManager.Instance.setAchievementProgress(HighScoreEvent.level, 1);
		Level.Tap("leaderboards");
		Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID_LEVEL_REACHED: 2", Play.Log.ToString());
		Level.Tap("achievements");
		Assert.Contains("[achievement] YOUR_ACHIEVEMENT_ID_JUST_THE_BEGINNING: 50%", Play.Log.ToString());
	}
}
