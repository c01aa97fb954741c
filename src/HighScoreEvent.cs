/// <summary>
/// What a leaderboard or an achievement counts.
/// </summary>
public enum HighScoreEvent
{
	level,
	deaths,
	game_finished
}
