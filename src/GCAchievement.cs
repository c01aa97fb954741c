/// <summary>
/// Serializable achievement data: a HighScoreEvent, a name and Game Center and Google Play IDs,
/// copied field by field from the constructor.
/// </summary>
[System.Serializable]
public class GCAchievement
{
	public HighScoreEvent highScoreEvent;
	public string name;
	public string gameCenterId;
	public string googlePlayId;
	/// <summary>
	/// The count of events that unlocks the achievement.
	/// </summary>
	public int targetCount;

	public GCAchievement(HighScoreEvent highScoreEvent, string name, string gameCenterId, string googlePlayId, int targetCount)
	{
		this.highScoreEvent = highScoreEvent;
		this.name = name;
		this.gameCenterId = gameCenterId;
		this.googlePlayId = googlePlayId;
		// Stored unchecked, so zero or negative counts are kept as given.
		this.targetCount = targetCount;
	}
}
