// Starts the level and plays it from standard input, one command a line (see README.md); after
// each command it prints a status line. With the argument "screenshot" the level is the screenshot scene.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Level.Boot();
		if(args.Length > 0 && args[0] == "screenshot")
		{
			GameplayController.Instance.screenshotScene = true;
			GameplayController.Instance.screenshotTimer = 1;
		}
		string line;
		while((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length < 2) continue;
			switch(words[0])
			{
			case "wait": Engine.Step(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			case "finger": Level.Finger(words[1]); break;
			case "tap": Level.Tap(words[1]); break;
			case "touch": Level.Touch(words[1]); break;
			case "press":
				if(AndroidDialog.shown != null) AndroidDialog.shown.Press(Enum.Parse<AndroidDialogResult>(words[1], true));
				break;
			default: Console.WriteLine("commands: wait SECONDS, finger left|right|none, tap BUTTON, touch TAG, press BUTTON"); break;
			}
			Status();
		}
	}

	static void Status()
	{
		GameplayController gc = GameplayController.Instance;
		TerrainSpawner ts = TerrainSpawner.Instance;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"> t {0:F2} | {1} ({2}) segment {3} | player y {4:F2} | lerp {5:F2} scale {6:F2} | paused game {7} player {8} | deaths {9} | saved {10}{11}",
			Time.time, ts.currentLevel, ts.currentLevelIndex, ts.currSegment, gc.player ? gc.player.transform.position.y : float.NaN,
			gc.environmentTimeScaleLerp, gc.environmentTimeScale, gc.GamePaused, gc.PlayerPaused, PlayerScript.CurrentDeaths,
			PlayerPrefs.GetInt(KeyHolder.Instance.savedLevel), Shown()));
	}

	/// <summary>What the screen shows over the level: the text area, the end-game panel, a dialog.</summary>
	static string Shown()
	{
		GameObject textArea = TutorialController.Instance.textArea;
		return (textArea.activeSelf ? " | text \"" + textArea.GetComponent<UnityEngine.UI.Text>().text + "\"" : "")
			+ (UIController.Instance.endGamePanel.activeSelf ? " | end-game panel" : "")
			+ (AndroidDialog.shown != null ? " | dialog " + AndroidDialog.shown.title : "");
	}
}
