using UnityEngine;

/// <summary>
/// Tuning values read by GameplayController. Min must stay below max, or the lerp normalisation
/// divides by zero or flips sign.
/// </summary>
public class GameSettings : Singleton<GameSettings> {

	//<summary>
	//Minimum environment timescale - all enviro/obstacles will be multiplied by it
	//</summary>
	[Tooltip("Minimum environment timescale - all enviro/obstacles will be multiplied by it")]
	public float minEnvironmentTimeScale = 0.2f;
	
	//<summary>
	//Maximum environment timescale - all enviro/obstacles will be multiplied by it
	//</summary>
	[Tooltip("Minimum environment timescale - all enviro/obstacles will be multiplied by it")]
	public float maxEnvironmentTimeScale = 2f;
	
	//<summary>
	//Starting environment timescale
	//</summary>
	[Tooltip("Starting environment timescale")]
	public float startingEnvTimeScale = 0.6f;
	
	//<summary>
	//Position of player on the screen (camera Y offset) - in Unity units
	//</summary>
	[Tooltip("Position of player on the screen (camera Y offset) - in Unity units")]
	public float playerHeightOnScreen = 1f; //camera y offset
	//<summary>
	//Starting height of the player (counted from the bottom of the start segment) - in Unity units
	//</summary>
	[Tooltip("Starting height of the player (counted from the bottom of the start segment) - in Unity units")]
	public float playerStartingHeight = 1f;
	
	//<summary>
	//How much time it takes to go from slowest to fastest timescale (in seconds)
	//</summary>
	[Tooltip("How much time it takes to go from slowest to fastest timescale (in seconds)")]
	public float timeForFullChange = 1f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

}
