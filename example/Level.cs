// The host's part: the level as its scene would hold it, with blank placeholders for art and sound,
// and the buttons and triggers that a player's fingers reach.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the level scene entirely in code and gives the host three ways in: Tap calls the handler
/// a button would, Touch delivers a trigger to the player, and Finger sets the touches that
/// InputHandler reads each frame.
/// </summary>
public static class Level
{
	public const string Name = "level";
	/// <summary>
	/// Segments makes two segments per level, so 4 levels give 8 segment prefabs, level0_0 through
	/// level3_1.
	/// </summary>
	public const int Levels = 4;
	/// <summary>
	/// Local y of each segment's borderTop above its bottom border, which sits at the segment's
	/// origin.
	/// </summary>
	public const float SegmentHeight = 10;

	/// <summary>A phone's screen; the first scene: the services, made once, then the level.</summary>
	public static void Boot()
	{
		(Screen.width, Screen.height, Screen.dpi) = (1080, 1920, 400);
		// Engine.Load, and any later load of the same name, looks the builder up here, so this
		// must be registered before the Load below.
		Engine.scenes[Name] = Build;
		// Made before Load, so these services are built only once; Load destroys every object not
		// marked persistent, so they outlast it only if their Awake, sent as each component is
		// added here, marks them DontDestroyOnLoad.
		GameObject services = new GameObject("Services");
		services.AddComponent<KeyHolder>();
		services.AddComponent<HighScoreManager>();
		services.AddComponent<GooglePlaySupport>();
		// Destroys the leftovers, runs Build with Awake held back, then wakes the whole new scene
		// in one pass.
		Engine.Load(Name);
	}

	static void Build()
	{
		// The holder stays at the origin; the MainCamera tag is what Camera.main searches for.
		GameObject camera = Child(new GameObject("CameraHolder"), "Main Camera", 0);
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		Camera mainCamera = camera.AddComponent<Camera>();
		mainCamera.orthographicSize = 5;
		new GameObject("Parallax");
		Child(new GameObject("checkpoint"), "flag", 0).AddComponent<Animator>();

		GameObject ui = new GameObject("UI");
		GameObject textArea = Child(ui, "textArea", 0);
		textArea.AddComponent<Text>();
		// Hidden until TutorialController.displayNextText shows it.
		textArea.SetActive(false);
		GameObject endGamePanel = Child(ui, "endGamePanel", 0);
		endGamePanel.AddComponent<RateGame>();
		// Hidden until UIController.EndGameHandle shows it and pauses.
		endGamePanel.SetActive(false);
		Child(ui, "leaderboardsButton", 0).AddComponent<LeaderboardsButton>();
		Child(ui, "resetButton", 0).AddComponent<ResetManager>();
		GameObject[] backgrounds = { Child(ui, "background0", 0), Child(ui, "background1", 0) };
		// Only background0 starts visible, which matches BackgroundManager starting its index at
		// 0: the first swap hides 0 and shows 1, the next goes back to 0.
		backgrounds[1].SetActive(false);

		GameObject controllers = new GameObject("Controllers");
		controllers.AddComponent<GameSettings>();
		controllers.AddComponent<InputHandler>();
		controllers.AddComponent<AudioSource>();
		SoundController sound = controllers.AddComponent<SoundController>();
		// Empty clips carry only a name, which AudioSource.PlayOneShot prints when one plays.
		sound.warningSound = new AudioClip { name = "warning" };
		sound.checkpointSound = new AudioClip { name = "checkpoint" };
		sound.deathSound = new AudioClip { name = "death" };
		// The segments are prefabs outside the scene; TerrainSpawner.Initialize instantiates the
		// ones it needs.
		controllers.AddComponent<TerrainSpawner>().segments = Segments();
		controllers.AddComponent<UIController>().endGamePanel = endGamePanel;
		controllers.AddComponent<TutorialController>().textArea = textArea;
		controllers.AddComponent<BackgroundManager>().backgrounds = backgrounds;
		DebugInfoController debug = controllers.AddComponent<DebugInfoController>();
		debug.currentSpeed = Child(ui, "speed", 0).AddComponent<Text>();
		controllers.AddComponent<CheckForTablet>();
		GameplayController gameplay = controllers.AddComponent<GameplayController>();
		gameplay.mCamera = mainCamera;
		gameplay.playerTimeScale = 1;
		gameplay.allTimeScaleMP = 1;
		gameplay.enviroTimeScaleMP = 1.5f;
		// playerPrefab is a private field, so it is set through reflection, as the inspector would
		// set it.
		Inspect(gameplay, "playerPrefab", Player());
	}

	static GameObject Player()
	{
		GameObject player = new GameObject("Player");
		player.AddComponent<PlayerScript>();
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<PolygonCollider2D>();
		player.AddComponent<Animation>();
		GameObject[] dead = { Child(player, "deadPart0", 0), Child(player, "deadPart1", 0) };
		// The dead parts start hidden under the player.
		foreach(GameObject part in dead) part.SetActive(false);
		Inspect(player.GetComponent<PlayerScript>(), "dead", dead);
		// Called during Build, so no Awake has run yet; Prefab then removes the player and its
		// children from the scene, leaving only instantiated copies live.
		return Engine.Prefab(player);
	}

	/// <summary>Two segments a level; a level's first one starts it and saves it, the last one finishes the game.</summary>
	static GameObject[] Segments()
	{
		List<GameObject> segments = new List<GameObject>();
		for(int level = 0; level < Levels; level++)
		{
			for(int part = 0; part < 2; part++)
			{
				// For example, level 2, part 1 gives "level2_1".
				GameObject segment = new GameObject("level" + level + "_" + part);
				SegmentScript script = segment.AddComponent<SegmentScript>();
				script.currLevelIndex = level;
				script.levelName = "Level " + level;
				Child(segment, "borderBottom", 0);
				Child(segment, "borderTop", SegmentHeight);
				// Every segment has an obstacle trigger at local y 7 under its Obstacles child.
				Trigger(Child(segment, "Obstacles", 0), "obstacle", 7);
				if(part == 0)
				{
					// Only part 0 of a level gets these: startsegment at 0.5 and, at 2, "tutorial"
					// in level 0 or "savePoint" in every later level.
					Trigger(segment, "startsegment", 0.5f);
					Trigger(segment, level == 0 ? "tutorial" : "savePoint", 2);
				}
				// Only level3_1, the very last segment, gets finishTrigger, at 9, just under its
				// top border at 10.
				if(level == Levels - 1 && part == 1) Trigger(segment, "finishTrigger", 9);
				segments.Add(Engine.Prefab(segment));
			}
		}
		return segments.ToArray();
	}

	static GameObject Child(GameObject parent, string name, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(0, y, 0);
		return child;
	}

	static void Trigger(GameObject parent, string tag, float y)
	{
		GameObject trigger = Child(parent, tag, y);
		trigger.tag = tag;
		// Each trigger's name and tag are the same; Touch finds it by tag and hands over this
		// collider.
		trigger.AddComponent<BoxCollider2D>().isTrigger = true;
	}

	/// <summary>Sets a private [SerializeField], as the inspector does.</summary>
	static void Inspect(object script, string field, object value)
	{
		// With Instance | NonPublic, only a non-public field declared on the script's own type is
		// found; a wrong name gives null, and SetValue then throws a NullReferenceException.
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
	}

	/// <summary>Taps a button of the scene's UI.</summary>
	public static void Tap(string button)
	{
		switch(button)
		{
		case "start": UIController.Instance.startGameplay(); break;
		case "pause": GameplayController.Instance.pauseGame(); break;
		case "restart": GameplayController.Instance.restart(); break;
		// FindObjectOfType finds only active objects; the click carries an empty event, as a tap
		// would.
		case "leaderboards": Object.FindObjectOfType<LeaderboardsButton>().OnPointerClick(new PointerEventData()); break;
		case "achievements": HighScoreManager.Instance.showAchievements(); break;
		case "reset": Object.FindObjectOfType<ResetManager>().OnPointerClick(new PointerEventData()); break;
		case "log": DebugInfoController.Instance.writeLogToFile(); break;
		case "tablet": Object.FindObjectOfType<CheckForTablet>().isTablet(); Debug.Log("IsTablet: " + CheckForTablet.IsTablet); break;
		default: Debug.Log("no button " + button); break;
		}
	}

	/// <summary>The player touches the trigger with this tag in the segment that holds the player.</summary>
	public static void Touch(string tag)
	{
		// Searches every descendant of the current segment in depth-first order and takes the
		// first one with the tag; when none matches, null tests false below.
		GameObject trigger = Below(TerrainSpawner.Instance.currSegment).FirstOrDefault(go => go.tag == tag);
		if(trigger) GameplayController.Instance.player.SendMessage("OnTriggerEnter2D", trigger.GetComponent<Collider2D>());
		else Debug.Log("no " + tag + " in " + TerrainSpawner.Instance.currSegment);
	}

	static IEnumerable<GameObject> Below(GameObject parent)
	{
		// Each child comes first, followed by all of its own descendants, before its next sibling.
		return parent.transform.Cast<Transform>().SelectMany(child => new[] { child.gameObject }.Concat(Below(child.gameObject)));
	}

	/// <summary>A finger on the left or right half of the screen, or none.</summary>
	public static void Finger(string side)
	{
		// With a width of 1080, "right" puts the finger at x 810 and any other word but "none" at
		// x 270, on either side of InputHandler's split at 540; y is 960.
		Input.touches = side == "none" ? new Touch[0] : new[] { new Touch { position = new Vector2(side == "right" ? Screen.width * 0.75f : Screen.width * 0.25f, Screen.height / 2f) } };
	}
}
