/// <summary>
/// Serializable leaderboard data linking a HighScoreEvent and a name to Game Center and Google Play
/// IDs, all set unchecked by the constructor.
/// </summary>
[System.Serializable]
public class Leaderboard
{
	public HighScoreEvent highScoreEvent;
	public string name;
	public string gameCenterId;
	public string googlePlayId;

	public Leaderboard(HighScoreEvent highScoreEvent, string name, string gameCenterId, string googlePlayId)
	{
		this.highScoreEvent = highScoreEvent;
		this.name = name;
		this.gameCenterId = gameCenterId;
		this.googlePlayId = googlePlayId;
	}
}
