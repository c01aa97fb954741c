/*
 * Drives two Android dialogs: the rate prompt that EndGameHandle raises by load count, and the
 * reset confirmation. Load shows the end-game panel and keeps the dialog that appeared. It then
 * restarts and steps two frames so the reload finishes before the next count. AndroidDialog.shown
 * holds the dialog on screen, and Press answers it.
 */
using UnityEngine;
using Xunit;

public class DialogTests
{
	/// <summary>Shows the end-game panel, which loads RateGame, then reloads the level.</summary>
	static AndroidDialog Load()
	{
		UIController.Instance.EndGameHandle();
		AndroidDialog shown = AndroidDialog.shown;
		GameplayController.Instance.restart();
		Engine.Step(2 * Play.Frame);
		return shown;
	}

	[Fact]
	public void RatePromptComesOnTheFifthLoadAndAfterRemindTenLater()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		// Loads one to four show no prompt. The fifth EndGameHandle below shows it and keeps the
		// player paused until it is answered.
		for(int load = 1; load < 5; load++) Assert.Null(Load());
		UIController.Instance.EndGameHandle();
		Assert.Equal("Like our game?", AndroidDialog.shown.title);
		Assert.True(GameplayController.Instance.PlayerPaused);
		// REMIND closes the dialog and unpauses the player. After this restart, nine more loads
		// give no prompt and the tenth does.
		AndroidDialog.shown.Press(AndroidDialogResult.REMIND);
		Assert.False(GameplayController.Instance.PlayerPaused);
		Assert.Null(AndroidDialog.shown);

		GameplayController.Instance.restart();
		Engine.Step(2 * Play.Frame);
		for(int load = 1; load < 10; load++) Assert.Null(Load());
		Load().Press(AndroidDialogResult.RATED);
		// After RATED, no later load prompts, and the log notes the already-rated state.
		Assert.Null(Load());
		Assert.Contains("ALREADY RATED", Play.Log.ToString());
	}

	[Fact]
	public void ResetDeletesTheSavedLevelOnYesOnly()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		PlayerPrefs.SetInt(KeyHolder.Instance.savedLevel, 2);
		// died is set so the test can see NO leave it and YES clear it.
		UIController.died = true;
		Level.Tap("reset");
		Assert.Equal("Reset", AndroidDialog.shown.title);
		AndroidDialog.shown.Press(AndroidDialogResult.NO);
		Assert.Equal(2, PlayerPrefs.GetInt(KeyHolder.Instance.savedLevel));
		Assert.True(UIController.died);

		Level.Tap("reset");
		// Only YES removes the saved level key and clears died. Two frames later the level is back
		// at level0_0 with the player at -3.5.
		AndroidDialog.shown.Press(AndroidDialogResult.YES);
		Assert.False(PlayerPrefs.HasKey(KeyHolder.Instance.savedLevel));
		Assert.False(UIController.died);
		Engine.Step(2 * Play.Frame);
		Assert.Equal("level0_0", TerrainSpawner.Instance.currSegment.name);
		Assert.Equal(-3.5f, Play.Player.transform.position.y);
	}
}
