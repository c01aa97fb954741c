/*
 * Registers achievements and leaderboards, each tied to a HighScoreEvent, and forwards game events
 * to the score handler. A call goes to every entry whose event matches, so a single deaths event
 * reaches all three death achievements. Every forwarding method does nothing when no handler
 * exists. Start fills the lists before it fetches the handler, and DontDestroyOnLoad keeps this
 * object and its lists alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoreManager : Singleton<HighScoreManager> 
{
	//achievements
	private const string achievement_50_deaths = "YOUR_ACHIEVEMENT_ID_50_DEATHS";
	private const string achievement_300_deaths = "YOUR_ACHIEVEMENT_ID_300_DEATHS";
	private const string achievement_1000_deaths = "YOUR_ACHIEVEMENT_ID_1000_DEATHS";
	private const string achievement_just_the_beginning = "YOUR_ACHIEVEMENT_ID_JUST_THE_BEGINNING";
	private const string achievement_its_getting_serious = "YOUR_ACHIEVEMENT_ID_ITS_GETTING_SERIOUS";
	private const string achievement_halfway_there = "YOUR_ACHIEVEMENT_ID_HALFWAY_THERE";
	private const string achievement_pretty_crazy_here = "YOUR_ACHIEVEMENT_ID_PRETTY_CRAZY_HERE";
	private const string achievement_almost_there = "YOUR_ACHIEVEMENT_ID_ALMOST_THERE";
	private const string achievement_finish_it = "YOUR_ACHIEVEMENT_ID_FINISH_IT";

	//leaderboards
	private const string leaderboard_level_reached = "YOUR_LEADERBOARD_ID_LEVEL_REACHED";

	/// <summary>
	/// Entries are added in Start after any assigned in the inspector.
	/// </summary>
	public List <GCAchievement> achievements;
	public List <Leaderboard> leaderboards;

	public static bool authenticationPending = true;

	public bool bla;

	private HighScoreHandler hsHandler;

	void Start () {

		DontDestroyOnLoad(gameObject);

		loadAchievements();
		loadLeaderboards();

		hsHandler = GooglePlaySupport.Instance;
		if(hsHandler != null)
		{
			hsHandler.intialize();
		}
	}

	public void reportScore(HighScoreEvent _event, int score)
	{
		// Only the leaderboard registered for the level event matches, so level reports reach a
		// single board.
		if(hsHandler == null) return;

		foreach(Leaderboard l in leaderboards)
		{
			if(l.highScoreEvent == _event)
			{
				hsHandler.reportScore(l,score);
			}
		}
	}

	public void setAchievementProgress(HighScoreEvent _event, int eventCounter)
	{
		if(hsHandler == null) return;

		foreach(GCAchievement a in achievements)
		{
			if(a.highScoreEvent == _event)
			{
				// This passes an absolute value, unlike increaseAchievementProgress, which passes
				// an amount to add.
				hsHandler.setAchievementProgress(a, eventCounter);
			}
		}
	}

	public void increaseAchievementProgress(HighScoreEvent _event, int eventCounter)
	{
		if(hsHandler == null) return;

		foreach(GCAchievement a in achievements)
		{
			if(a.highScoreEvent == _event)
			{
				hsHandler.increaseAchievementProgress(a, eventCounter);
			}
		}
	}

	private void loadAchievements()
	{
		if(achievements == null)
			achievements = new List <GCAchievement>();
		// The last argument is each achievement's target. Deaths use 50, 300 and 1000, levels use
		// 2, 5, 10, 15 and 20, and finishing the game uses 1.
		achievements.Add(new GCAchievement(HighScoreEvent.deaths, "Deaths 1", "com.jalleren.gca.deaths1", achievement_50_deaths, 50));
		achievements.Add(new GCAchievement(HighScoreEvent.deaths, "Deaths 2", "com.jalleren.gca.deaths2", achievement_300_deaths, 300));
		achievements.Add(new GCAchievement(HighScoreEvent.deaths, "Deaths 3", "com.jalleren.gca.deaths3", achievement_1000_deaths, 1000));
		achievements.Add(new GCAchievement(HighScoreEvent.level, "Level 1", "com.jalleren.gca.level1", achievement_just_the_beginning, 2));
		achievements.Add(new GCAchievement(HighScoreEvent.level, "Level 2", "com.jalleren.gca.level2", achievement_its_getting_serious, 5));
		achievements.Add(new GCAchievement(HighScoreEvent.level, "Level 3", "com.jalleren.gca.level3", achievement_halfway_there, 10));
		achievements.Add(new GCAchievement(HighScoreEvent.level, "Level 4", "com.jalleren.gca.level4", achievement_pretty_crazy_here, 15));
		achievements.Add(new GCAchievement(HighScoreEvent.level, "Level 5", "com.jalleren.gca.level5", achievement_almost_there, 20));
		achievements.Add(new GCAchievement(HighScoreEvent.game_finished, "Game Finished", "com.jalleren.gca.finished", achievement_finish_it, 1));
	}

	private void loadLeaderboards()
	{
		if(leaderboards == null)
			leaderboards = new List <Leaderboard>();
		leaderboards.Add(new Leaderboard(HighScoreEvent.level, "Highest Level", "com.jalleren.gcl.highestlevel", leaderboard_level_reached));
	}

	public void showLeaderboards()
	{
		Debug.Log("showLeaderboards");
		if(hsHandler != null)
		{
			hsHandler.showLeaderboards();
		}
	}

	public void showAchievements()
	{
		Debug.Log("showAchievements");
		if(hsHandler != null)
		{
			hsHandler.showAchievements();
		}
	}

	/// <summary>
	/// With no handler this reports false.
	/// </summary>
	public bool isAuthenticated()
	{
		if(hsHandler != null)
		{
			return hsHandler.isAuthenticated();
		}

		return false;
	}

	//callbacks

	public void authenticationSuccesful()
	{

	}
	
	public void authenticationFailed()
	{

	}
}
