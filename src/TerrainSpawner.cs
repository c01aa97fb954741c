using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns the segments from the saved level on, each stacked on the previous one's top, and follows
/// the segment that holds the player.
/// </summary>
public class TerrainSpawner : Singleton<TerrainSpawner> 
{
	/// <summary>
	/// Segment prefabs in climbing order. Each one's origin sits at its bottom border.
	/// </summary>
	public GameObject[] segments;

	[HideInInspector]
	public GameObject currSegment;
	[HideInInspector]
	public int currentLevelIndex;
	[HideInInspector]
	public string currentLevel;

	private List<SegmentScript> spawned = new List<SegmentScript>();

	public void Initialize()
	{
		int savedLevel = PlayerPrefs.GetInt(KeyHolder.Instance.savedLevel, 0);
		float bottom = 0;

		foreach(GameObject prefab in segments)
		{
			if(prefab.GetComponent<SegmentScript>().currLevelIndex < savedLevel) continue;

			GameObject segment = Instantiate(prefab, new Vector3(0, bottom, 0), Quaternion.identity) as GameObject;
			SegmentScript script = segment.GetComponent<SegmentScript>();
			script.SetupVariables();
			bottom = script.topPos;
			spawned.Add(script);
		}

		setCurrent(spawned[0]);
	}

	// Update is called once per frame
	void Update () 
	{
		GameObject player = GameplayController.Instance.player;
		if(!player) return;

		float y = player.transform.position.y;
		foreach(SegmentScript script in spawned)
		{
			if(y >= script.bottomPos && y < script.topPos)
			{
				setCurrent(script);
			}
		}
	}

	private void setCurrent(SegmentScript script)
	{
		currSegment = script.gameObject;
		currentLevelIndex = script.currLevelIndex;
		currentLevel = script.levelName;
	}
}
