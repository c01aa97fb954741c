/*
 * Counts deaths per level and per segment, records the play time before each death, writes those
 * figures to a text file, and shows the current speed on screen. The three dictionaries are
 * static, so figures from every instance and every scene reload pile up until writeLogToFile
 * writes them and clears them. LogDeathArea reads the level and segment from TerrainSpawner and
 * the elapsed time from GameplayController.DeathTimer, so Start must have run before it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine.UI;

public class DebugInfoController : Singleton<DebugInfoController> 
{
	public Text currentSpeed;
	public Text currentLevel;
	public Text currentSegment;
	public Text currentDeaths;

	private GameplayController gc;
	 
	static Dictionary<string, int>amountsOfDeathsPerLevel = new Dictionary<string, int>();
	static Dictionary<string, int>amountsOfDeathsPerSegment = new Dictionary<string, int>();
	static Dictionary<string, float>timeBeforeDeath = new Dictionary<string, float>();
	private string filePath;
	private TerrainSpawner ts;

	void Awake()
	{
	}

	void Start()
	{
		gc = GameplayController.Instance;
		ts = TerrainSpawner.Instance;
	}

	public void LogDeathArea()
	{
		// The first death in a level makes the increment throw on the missing key; the catch then
		// adds that key with a count of 1. A second death in level 3 finds "3" and raises it to 2.
		try
		{amountsOfDeathsPerLevel[ts.currentLevel.ToString()]++;
		}catch(Exception eception0) 
		{
			amountsOfDeathsPerLevel.Add(ts.currentLevel.ToString(),1);
		}
		try
		{amountsOfDeathsPerSegment[ts.currSegment.ToString()]++;
		}catch(Exception eception1) 
		{
			amountsOfDeathsPerSegment.Add(ts.currSegment.ToString(),1);
		}
		// The key joins the number of deaths logged so far with the level, so each death gets its
		// own entry.
		timeBeforeDeath.Add("Death no:"+timeBeforeDeath.Keys.Count+ts.currentLevel.ToString(),gc.DeathTimer);
		
	}
	public void writeLogToFile()
	{ 
		int index = 0;
		
		// The file name is built from the current day, the hour and the zero-padded minute, so
		// hour 9 and minute 5 give "TIME905.txt". A second write within the same minute overwrites
		// the first file.
		filePath = Application.persistentDataPath + "/DAY"+ 
		DateTime.Now.Day+"TIME"+
		DateTime.Now.Hour+DateTime.Now.Minute.ToString("00")+".txt";
		
		List<string> fileLines = new List<string>();
		
		foreach(KeyValuePair<string,int> item in amountsOfDeathsPerLevel)
		{
			
			fileLines.Add("Level: "+item.Key+" Amount of Deaths = "+item.Value);
		}
		foreach(KeyValuePair<string,int> item in amountsOfDeathsPerSegment)
		{
			
			fileLines.Add("Segment: "+item.Key+" Amount of Deaths = "+item.Value);
		}
		float totalTime = 0;
		
		foreach(KeyValuePair<string,float> item in timeBeforeDeath)
		{
			totalTime += item.Value;
			fileLines.Add("Level: "+item.Key+" Playtime before death = "+item.Value);
		}
		fileLines.Add("Total time played: "+totalTime);
		
		
		string[] lines = new string[fileLines.Count];
		foreach(string line in fileLines)
		{
			lines[index]=fileLines[index];
			index++;
			
		}   
		
		// The dictionaries are cleared only after the write, so each file holds only the deaths
		// logged since the one before it.
		File.WriteAllLines(filePath,lines);
		amountsOfDeathsPerLevel.Clear();
		amountsOfDeathsPerSegment.Clear();
		timeBeforeDeath.Clear();
		
	}    
	
	void LateUpdate () {
		string format = "F2";
		// Shows the 0–1 control value and the resulting environment time scale, each to two
		// decimals.
		currentSpeed.text = gc.environmentTimeScaleLerp.ToString(format) + " - " + gc.environmentTimeScale.ToString(format);
	}
}
