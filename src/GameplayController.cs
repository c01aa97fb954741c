/*
 * Runs each frame's timing. It turns the faster or slower input into a 0–1 control value, maps
 * that value through a power curve onto GameSettings' minimum and maximum environment time scale,
 * and publishes environmentDeltaTime for other objects to use. Start builds the terrain, spawns
 * the player and places the camera. Update then moves the player through
 * PlayerScript.UpdateMovement, which runs only while neither pause flag is set. Both pause flags
 * are static, so they keep their values across scene reloads. gamePaused starts true, which holds
 * currentTimeScale at 0 until pauseGame switches it.
 */
using UnityEngine;
using System.Collections;

public class GameplayController : Singleton<GameplayController> 
{
	//<summary>
	//Current environment timescale - all enviro/obstacles will be multiplied by it
	//</summary>
	[Tooltip("Current environment timescale - all enviro/obstacles will be multiplied by it")]
	public float environmentTimeScale;
	
	//<summary>
	//Current timescale - ALL objects & actions will be multiplied by it
	//</summary>
	[Tooltip("Current timescale - ALL objects & actions will be multiplied by it")]
	public float currentTimeScale;
	
	//<summary>
	//Current player timescale - player speed will be multiplied by it
	//</summary>
	[Tooltip("Current player timescale - player speed will be multiplied by it")]
	public float playerTimeScale;

	public float environmentTimeScaleLerp;

	[SerializeField]
	private GameObject playerPrefab;
	private PlayerScript playerScript;

	private SoundController sc;

	[HideInInspector]
	public GameObject player;
	private GameObject parallax;

	private float deathTimer;

	private static bool gamePaused = true;
	private static bool playerPaused;

	public bool freshStart;
	public float DeathTimer
	{get{return deathTimer;} set{deathTimer = value;}}
	public bool GamePaused{get{return gamePaused;}}
	public bool PlayerPaused{get{return playerPaused;}}
	public bool ShouldParallaxMove{get{return shouldParallaxMove;} set{shouldParallaxMove = value;}}

	private InputHandler input;

	private TerrainSpawner spawner;

	public float environmentDeltaTime;
	public float environmentTimeMultiplier;

	private GameSettings gs;

	public Camera mCamera;

	private bool rightFingerWasReleased;
	private bool leftFingerWasReleased;
	public bool LerpCamera;
	public float startingAlphaMultiplier;
	public float startingAlphaTimer = -0.75f;
	public bool gameplayWasStarted;

	//FOR SCREENSHOT SCENE
	public bool screenshotScene;
	public float screenshotTimer;

	//hard mode - for kinda obstacles
	public bool hardMode;
	public float allTimeScaleMP;
	public float enviroTimeScaleMP;

	private bool shouldParallaxMove = true;

	// Use this for initialization
	void Start () 
	{
		Application.targetFrameRate = 60;

		sc = SoundController.Instance;
		gs = GameSettings.Instance;

		EntryAnimation.AnimationPlayed = false;

		//start all stuff
		environmentTimeScale = gs.startingEnvTimeScale;
		// This is the inverse of a linear lerp between the minimum and maximum scale. With min
		// 0.2, max 2 and a start of 0.6 it gives 0.4 / 1.8 ≈ 0.222.
		environmentTimeScaleLerp = (environmentTimeScale - gs.minEnvironmentTimeScale)/(gs.maxEnvironmentTimeScale - gs.minEnvironmentTimeScale) ;

		//terrain spawner
		spawner = TerrainSpawner.Instance;
		spawner.Initialize();
		GameObject segment = spawner.currSegment;

		input = InputHandler.Instance;

		playerPaused = false;

		parallax = GameObject.Find("Parallax");
		parallax.SetActive(false);

        if (!screenshotScene)
        {
            GameObject bottomBorder = segment.transform.FindChild("borderBottom").gameObject;
            // After a death the player is placed straight at its start height, the entry animation
            // is marked as played, and the camera is allowed to follow.
            if (UIController.died)
            {
                player = Instantiate(playerPrefab, new Vector3(0, bottomBorder.transform.position.y + gs.playerStartingHeight, 0), Quaternion.identity) as GameObject;
				// An orthographic camera's bottom edge sits orthographicSize below its centre.
				// This puts the player playerHeightOnScreen units above the bottom of the view.
				mCamera.transform.position = new Vector3(0, player.transform.position.y + mCamera.orthographicSize - gs.playerHeightOnScreen, mCamera.transform.position.z);
                
				playerScript = player.GetComponent<PlayerScript>();
                EntryAnimation.AnimationPlayed = true;
				LerpCamera = true;
            }
            else {
                if (bottomBorder)
                {
                    player = Instantiate(playerPrefab, new Vector3(0, bottomBorder.transform.position.y + gs.playerStartingHeight, 0), Quaternion.identity) as GameObject;
					mCamera.transform.position = new Vector3(0, player.transform.position.y + mCamera.orthographicSize - gs.playerHeightOnScreen, mCamera.transform.position.z);
                 
					// The camera has already been placed for the start height. Only then is the
					// player moved down to a fixed y of -3.5.
					player.transform.position = new Vector3(0,-3.5f,0);
					playerScript = player.GetComponent<PlayerScript>();
                }
            }
        }

		if (screenshotScene)
		{
			StartCoroutine(ScreenshotDisabler(screenshotTimer));
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		try {DeathTimer += Time.deltaTime;}
		catch(System.Exception e)
		{
			deathTimer = 0;
		}

		if(!gameplayWasStarted && UIController.Instance.gameplayStarted)
		{
			Debug.Log("STARTED!");
			gameplayWasStarted=true;
		}

		// The timer starts at -0.75, so the multiplier stays at 0 for 0.75 s after play begins and
		// then rises to 1 over one second.
		if(startingAlphaMultiplier < 1 && gameplayWasStarted)
		{
			startingAlphaTimer += Time.deltaTime;
			startingAlphaMultiplier = Mathf.Clamp(startingAlphaTimer,0f,1f);
		}

		//SPEED UP - 200%
		if(input.state == InputHandler.InputState.Faster)
		{
			// With timeForFullChange = 1, holding faster for one second takes the value from 0 to
			// 1.
			environmentTimeScaleLerp += Time.deltaTime / gs.timeForFullChange;

			// The flag is set only when no finger touches the screen while the value is at 1.
			// Pressing faster again from there plays the warning once. Any press clears both
			// flags.
			if(rightFingerWasReleased) sc.PlayWarningSound();
			rightFingerWasReleased = false;
			leftFingerWasReleased = false;
		}
		//SLOW DOWN
		else if(input.state == InputHandler.InputState.Slower)
		{
			environmentTimeScaleLerp -= Time.deltaTime / gs.timeForFullChange;

			if(leftFingerWasReleased) sc.PlayWarningSound();
			leftFingerWasReleased = false;
			rightFingerWasReleased = false;
		}
		if(Input.touchCount == 0)
		{
			if(environmentTimeScaleLerp >= 1)
			{
				rightFingerWasReleased = true;
			}
			else if(environmentTimeScaleLerp <= 0)
			{
				leftFingerWasReleased = true;
			}
		}
		//NO CHANGE - DO NOTHING

		//SPEED CHANGE
		environmentTimeScaleLerp = Mathf.Clamp(environmentTimeScaleLerp,0f,1f);

		float lerpOffset = Mathf.Pow(environmentTimeScaleLerp-0.5f,2) * 2;
			
		if(environmentTimeScaleLerp < 0.5f)
		{
			lerpOffset = 0.5f - lerpOffset;
		}
		else if(environmentTimeScaleLerp >= 0.5f)
		{
			lerpOffset = (Mathf.Pow((environmentTimeScaleLerp-0.5f)*2,4) + 1)*0.5f;
		}

		// The 2.1 exponent keeps the low end slow. At a value of 0.5, 0.5^2.1 ≈ 0.233, which gives
		// 0.2 + 1.8 × 0.233 ≈ 0.62, while a value of 1 gives the full 2.
		environmentTimeScale = Mathf.Lerp(gs.minEnvironmentTimeScale,gs.maxEnvironmentTimeScale, Mathf.Pow(environmentTimeScaleLerp, 2.1f));


		// This is reassigned every frame from the pause flag.
		if (gamePaused) currentTimeScale = 0f;
		else currentTimeScale = 1f;


		if(hardMode)
		{
			environmentTimeScale*= enviroTimeScaleMP;
			currentTimeScale*= allTimeScaleMP;
		}


		// Environment objects multiply their motion by this rather than by Time.deltaTime, so
		// pausing stops them and speed changes scale them.
		environmentDeltaTime = Time.deltaTime * environmentTimeScale * currentTimeScale;
		// This is normalised to 60 fps. One frame of 1/60 s at scale 1 gives 1.
		environmentTimeMultiplier = 60*environmentDeltaTime; 


		//PLAYER MOVEMENT
		if(screenshotScene)
		{
			// In the screenshot scene no player exists, so movement is skipped.
			return;
		}

		if(!playerPaused && !gamePaused)
		{
			// This is the only place the player moves, so pausing either flag freezes it.
			playerScript.UpdateMovement();
		}
	}

	/// <summary>
	/// Update overwrites currentTimeScale each frame, so a value set here lasts only until the next
	/// Update.
	/// </summary>
	public void setTimeScale(float newScale)
	{
		currentTimeScale = Mathf.Clamp(newScale, -1f, 1f);
	}

	public void setPlayerTimeScale(float newScale)
	{
		playerTimeScale = Mathf.Clamp (newScale, -1f, 1f);
	}

	public void restart()
	{
		// Reloads the current scene. The static pause flags keep their present values through the
		// reload.
		Application.LoadLevel(Application.loadedLevelName);
		Debug.Log ("restarting");
	}
	
	public void pauseGame()
	{
		// Each call flips the pause state. The parallax is switched on either way, but it is told
		// to move only while the game is unpaused.
		gamePaused = !gamePaused;
		Debug.Log (gamePaused.ToString() +" Game");
		parallax.SetActive(true);
		shouldParallaxMove = !gamePaused;
	}
	
	public void pausePlayer()
	{
		// Each call flips the player pause. The parallax is visible only while the player is not
		// paused.
		playerPaused = !playerPaused;
		Debug.Log (playerPaused.ToString() + " Player");
        try
        {
            parallax.SetActive(!playerPaused);
        }
        catch (System.NullReferenceException e)
        {
            // If the cached parallax reference is null, the object is found again by name before
            // it is toggled.
            parallax = GameObject.Find("Parallax");
            parallax.SetActive(!playerPaused);
        }
	}

	/// <summary>
	/// Waits the given number of seconds in real frames and then flips the game pause once.
	/// </summary>
	private IEnumerator ScreenshotDisabler(float time)
	{
		float timer = Time.time;

		do
		{
			yield return null;
		}
		while(Mathf.Abs(timer - Time.time) < time);
		pauseGame();
	}
}
