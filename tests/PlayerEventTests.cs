/*
 * Climbs the level from a fresh start and touches its triggers to check each player event: the
 * checkpoint, the tutorial, the start segment, the obstacle that kills, and the finish. Started
 * plays a fresh start, steps its first frame and taps start. ClimbTo then steps up to thirty
 * seconds of frames until the named segment holds the player. StageText is the tutorial text area
 * where stage and tutorial texts appear.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerEventTests
{
	static Text StageText { get { return TutorialController.Instance.textArea.GetComponent<Text>(); } }

	static void Started()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		Level.Tap("start");
	}

	[Fact]
	public void CheckpointSavesTheLevelAndReportsIt()
	{
		Started();
		// At level 3 the checkpoint saves 3, reports 3 to the leaderboard and swaps background0
		// for background1. The stage text hides again after four seconds.
		Play.ClimbTo("level3_0");
		Level.Touch("savePoint");
		Assert.Contains("(sound: checkpoint)", Play.Log.ToString());
		Assert.True(GameObject.Find("checkpoint").GetComponentInChildren<Animator>().GetBool("playAnimation"));
		Assert.Null(GameObject.Find("background0"));
		Assert.NotNull(GameObject.Find("background1"));
		Assert.Equal(3, PlayerPrefs.GetInt(KeyHolder.Instance.savedLevel));
		Assert.Equal("Stage 3", StageText.text);
		Assert.True(StageText.gameObject.activeSelf);
		// Level 3 fills the first achievement and gives 40 percent to the next.
		Assert.Equal(3, PlayGamesPlatform.Instance.scores["YOUR_LEADERBOARD_ID_LEVEL_REACHED"]);
		Assert.Equal(100, PlayGamesPlatform.Instance.percents["YOUR_ACHIEVEMENT_ID_JUST_THE_BEGINNING"]);
		Assert.Equal(40, PlayGamesPlatform.Instance.percents["YOUR_ACHIEVEMENT_ID_ITS_GETTING_SERIOUS"], 5);
		Engine.Step(4.1f);
		Assert.False(StageText.gameObject.activeSelf);
	}

	[Fact]
	public void TutorialShowsItsTextsUntilALevelAboveZeroIsEntered()
	{
		Started();
		TutorialController tc = TutorialController.Instance;
		Level.Touch("tutorial");
		// Each tutorial touch shows the next text in order.
		Assert.Equal(tc.texts[0], StageText.text);
		Level.Touch("tutorial");
		Assert.Equal(tc.texts[1], StageText.text);
		Play.ClimbTo("level1_0");
		// Once level 1 is entered, displayNextText shows the stage instead of another tutorial
		// text.
		Level.Touch("startsegment");
		tc.displayNextText();
		Assert.Equal("Stage 1", StageText.text);
	}

	[Fact]
	public void StartSegmentShowsTheStageAboveLevelZero()
	{
		Started();
		// Level 0's start segment shows no stage text; level 2's does.
		Level.Touch("startsegment");
		Assert.False(StageText.gameObject.activeSelf);
		Play.ClimbTo("level2_0");
		Level.Touch("startsegment");
		Assert.True(StageText.gameObject.activeSelf);
		Assert.Equal("Stage 2", StageText.text);
	}

	[Fact]
	public void ObstacleKillsAndTheLevelReloadsWithThePlayerAtItsStart()
	{
		Started();
		Engine.Step(2);
		// With the player paused an obstacle does not kill, and the second pausePlayer toggles the
		// pause back off.
		GameplayController.Instance.pausePlayer();
		Level.Touch("obstacle");
		Assert.Equal(0, PlayerScript.CurrentDeaths);
		GameplayController.Instance.pausePlayer();

		// The player and camera holder are kept before the death because the reload replaces the
		// player.
		GameObject player = Play.Player;
		GameObject cameraHolder = GameObject.Find("CameraHolder");
		Level.Touch("obstacle");
		// One death is counted, plays its sound, hides the sprite, shows the dead parts and adds a
		// step to the 50-deaths id. The camera holder shakes for less than 0.6 seconds.
		Assert.Equal(1, PlayerScript.CurrentDeaths);
		Assert.Contains("(sound: death)", Play.Log.ToString());
		Assert.False(player.GetComponent<SpriteRenderer>().enabled);
		Assert.True(player.transform.FindChild("deadPart0").gameObject.activeSelf);
		Assert.Equal(1, PlayGamesPlatform.Instance.steps["YOUR_ACHIEVEMENT_ID_50_DEATHS"]);
		Engine.Step(0.2f);
		Assert.NotEqual(0, cameraHolder.transform.position.y);
		Engine.Step(0.4f);
		Assert.Equal(0, cameraHolder.transform.position.y);

		// By 1.1 seconds after the death the old player is destroyed and a new one stands at the
		// starting height, then climbs within two seconds.
		Engine.Step(0.5f);
		Assert.False(player);
		Assert.Equal(GameSettings.Instance.playerStartingHeight, Play.Player.transform.position.y);
		Engine.Step(2);
		Assert.True(Play.Player.transform.position.y > GameSettings.Instance.playerStartingHeight);
	}

	[Fact]
	public void FinishShowsTheEndPanelAndPauses()
	{
		Play.Fresh();
		// The level is saved before the first frame so the climb starts there; Levels minus 1 is
		// level 3, as ClimbTo level3_1 shows.
		PlayerPrefs.SetInt(KeyHolder.Instance.savedLevel, Level.Levels - 1);
		Engine.Step(Play.Frame);
		Level.Tap("start");
		Play.ClimbTo("level3_1");
		Level.Touch("finishTrigger");
		Assert.True(UIController.Instance.endGamePanel.activeSelf);
		Assert.True(GameplayController.Instance.GamePaused);
		Assert.Equal(100, PlayGamesPlatform.Instance.percents["YOUR_ACHIEVEMENT_ID_FINISH_IT"]);
	}
}
