/*
 * Plays the level from a fresh start and checks two debug features: the death log written to a
 * file under the persistent data path, and the tablet check, which follows screen size and dpi.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DebugTests
{
	[Fact]
	public void DeathsAreLoggedAndWrittenToAFile()
	{
		Play.Fresh();
		// The data path points to a new empty temporary folder, so Single and the newest-file
		// lookup below see only the files this test writes.
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Engine.Step(Play.Frame);
		Assert.Equal("0.22 - 0.28", DebugInfoController.Instance.currentSpeed.text);
		Level.Tap("start");
		Engine.Step(2);
		Level.Touch("obstacle");
		Engine.Step(1.1f);

		// Two seconds of play and one death produce the counts of 1 and the playtime starting with
		// 2 that are checked below.
		Level.Tap("log");
		string[] lines = File.ReadAllLines(Directory.GetFiles(Application.persistentDataPath).Single());
		Assert.Equal("Level: Level 0 Amount of Deaths = 1", lines[0]);
		Assert.Equal("Segment: level0_0 Amount of Deaths = 1", lines[1]);
		Assert.StartsWith("Level: Death no:0Level 0 Playtime before death = 2", lines[2]);
		Assert.StartsWith("Total time played: 2", lines[3]);

		// A second tap writes a new file whose only line reports zero play time, so the first
		// write emptied the counters.
		Level.Tap("log");
		string newest = Directory.GetFiles(Application.persistentDataPath).OrderBy(File.GetLastWriteTimeUtc).Last();
		Assert.Equal(new[] { "Total time played: 0" }, File.ReadAllLines(newest));
	}

	[Fact]
	public void TabletIsADiagonalOverFiveInches()
	{
		Play.Fresh();
		Engine.Step(Play.Frame);
		Level.Tap("tablet");
		Assert.Equal(1, CheckForTablet.IsTablet);

		(Screen.width, Screen.height, Screen.dpi) = (480, 800, 240);
		GameplayController.Instance.restart();
		Engine.Step(2 * Play.Frame);
		Level.Tap("tablet");
		Assert.Equal(0, CheckForTablet.IsTablet);
	}
}
