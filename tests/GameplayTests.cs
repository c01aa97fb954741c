/*
 * Checks the gameplay controller from a fresh start: which segment the level starts from, the
 * start tap and pause toggles, how fingers steer environment time, when the player climbs, the
 * screenshot scene, and each segment's trigger box. Each test begins with Play.Fresh and moves
 * time only through Engine.Step, so every timing counts from that start.
 */
using UnityEngine;
using Xunit;

public class GameplayTests
{
	[Fact]
	public void LevelStartsFromTheSavedLevelAndWaitsPaused()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		TerrainSpawner ts = TerrainSpawner.Instance;
		Assert.Equal("level0_0", ts.currSegment.name);
		Assert.Equal(0, ts.currSegment.GetComponent<SegmentScript>().bottomPos);
		Assert.Equal(-3.5f, Play.Player.transform.position.y);
		Assert.Equal(5f, Camera.main.transform.position.y);
		// Two seconds without the start tap leave the game paused and the player unmoved at -3.5.
		Engine.Step(2);
		Assert.True(GameplayController.Instance.GamePaused);
		Assert.Equal(-3.5f, Play.Player.transform.position.y);

		// With level 2 saved and died set, a restart builds level2_0 and places the player at the
		// settings' starting height. The start tap then plays no entry animation, unlike the first
		// start in the next test.
		PlayerPrefs.SetInt(KeyHolder.Instance.savedLevel, 2);
		UIController.died = true;
		GameplayController.Instance.restart();
		Engine.Step(2 * Play.Frame);
		Assert.Equal("level2_0", TerrainSpawner.Instance.currSegment.name);
		Assert.Equal(0, TerrainSpawner.Instance.currSegment.GetComponent<SegmentScript>().bottomPos);
		Assert.Equal(GameSettings.Instance.playerStartingHeight, Play.Player.transform.position.y);
		Level.Tap("start");
		Assert.False(Play.Player.GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void StartUnpausesAndPlaysTheEntryAnimationPauseTogglesRestartReloads()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		GameplayController gc = GameplayController.Instance;
		Level.Tap("start");
		Assert.True(UIController.Instance.gameplayStarted);
		Assert.False(gc.GamePaused);
		Assert.True(Play.Player.GetComponent<Animation>().isPlaying);
		Engine.Step(1.1f);
		Assert.Contains("STARTED!", Play.Log.ToString());
		Assert.True(gc.LerpCamera);

		// Both pause calls are toggles: a second call undoes the first.
		gc.pauseGame();
		Assert.True(gc.GamePaused);
		gc.pauseGame();
		Assert.False(gc.GamePaused);
		gc.pausePlayer();
		Assert.True(gc.PlayerPaused);
		gc.pausePlayer();
		Assert.False(gc.PlayerPaused);

		Level.Tap("restart");
		Engine.Step(Play.Frame);
		// Unity's bool conversion is false for a destroyed object, so this shows the restart
		// replaced the controller with a new Instance.
		Assert.False(gc);
		Assert.True(GameplayController.Instance);
	}

	[Fact]
	public void FingersDriveTheEnvironmentTimeBetweenItsLimits()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		GameplayController gc = GameplayController.Instance;
		Assert.Equal(0, gc.environmentDeltaTime);
		Level.Tap("start");
		Level.Finger("right");
		Engine.Step(1);
		Assert.Equal(1, gc.environmentTimeScaleLerp);
		Assert.Equal(2, gc.environmentTimeScale);
		// With lerp at 1 the scale is 2, so one frame's environment delta time is twice the frame,
		// about 0.0333 seconds.
		Assert.Equal(2 * Play.Frame, gc.environmentDeltaTime, 5);
		Assert.DoesNotContain("(sound: warning)", Play.Log.ToString());

		// Lifting the finger and pressing right again within a few frames sounds the warning that
		// steady holding did not.
		Level.Finger("none");
		Engine.Step(Play.Frame);
		Level.Finger("right");
		Engine.Step(2 * Play.Frame);
		Assert.Contains("(sound: warning)", Play.Log.ToString());

		Level.Finger("left");
		Engine.Step(1.1f);
		// Holding left for 1.1 seconds drives the lerp to 0 and the scale to 0.2. Hard mode then
		// multiplies that by enviroTimeScaleMP.
		Assert.Equal(0, gc.environmentTimeScaleLerp);
		Assert.Equal(0.2f, gc.environmentTimeScale, 5);

		gc.hardMode = true;
		Engine.Step(Play.Frame);
		Assert.Equal(0.2f * gc.enviroTimeScaleMP, gc.environmentTimeScale, 5);
	}

	[Fact]
	public void PlayerClimbsAfterItsDelayAndNotWhilePaused()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		Level.Tap("start");
		// The player stays at -3.5 for 1.2 seconds after start, then climbs 0.1 per frame, about 6
		// per second.
		Engine.Step(1.2f);
		Assert.Equal(-3.5f, Play.Player.transform.position.y);
		Engine.Step(0.2f);
		float y = Play.Player.transform.position.y;
		Engine.Step(Play.Frame);
		Assert.Equal(y + 0.1f, Play.Player.transform.position.y, 4);

		GameplayController gc = GameplayController.Instance;
		y = Play.Player.transform.position.y;
		// A paused game and a paused player each stop the climb for their half second.
		gc.pauseGame();
		Engine.Step(0.5f);
		gc.pauseGame();
		gc.pausePlayer();
		Engine.Step(0.5f);
		Assert.Equal(y, Play.Player.transform.position.y);
	}

	[Fact]
	public void ScreenshotSceneSpawnsNoPlayerAndUnpausesItself()
	{
		Play.Fresh();
		GameplayController gc = GameplayController.Instance;
		// Both are set before the first frame, so no player spawns. The game unpauses when the
		// 1-second timer runs out, between the 0.9 and 1.1 second checks.
		gc.screenshotScene = true;
		gc.screenshotTimer = 1;
		Engine.Step(0.9f);
		Assert.Null(gc.player);
		Assert.True(gc.GamePaused);
		Engine.Step(0.2f);
		Assert.False(gc.GamePaused);
	}

	[Fact]
	public void EachSegmentGetsItsTriggerBoxAndStacksOnThePreviousOne()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		foreach(int part in new[] { 0, 1 })
		{
			GameObject segment = GameObject.Find("level0_" + part);
			BoxCollider2D box = segment.GetComponent<BoxCollider2D>();
			// Each segment is 10 high: its trigger box is 6 by 10, centred 5 above its origin, so
			// level0_1 has bottomPos 10 and sits on top of level0_0.
			Assert.Equal((6f, 10f, 0f, 5f), (box.size.x, box.size.y, box.center.x, box.center.y));
			Assert.True(box.isTrigger);
			Assert.Equal("segmentCollider", segment.tag);
			Assert.Equal("obstacles", segment.transform.FindChild("Obstacles").tag);
			Assert.False(segment.transform.FindChild("borderBottom").gameObject.activeSelf);
			Assert.False(segment.transform.FindChild("borderTop").gameObject.activeSelf);
			Assert.Equal(10 * part, segment.GetComponent<SegmentScript>().bottomPos);
		}
	}
}
