/*
 * Moves the player upward when GameplayController calls UpdateMovement, and handles trigger
 * contacts by tag. A save point stores the level, swaps backgrounds and reports progress. A
 * tutorial trigger shows the next text, the start segment announces the stage, and the finish
 * trigger ends the game. Any other tag counts as a death, which shakes the camera, breaks the
 * sprite into pieces and starts the UI death handling. CurrentDeaths is static, so it keeps
 * counting across scene reloads.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {

	private Animator anim;
	private Animation playerAnim;
	private GameplayController gc;
	private TutorialController tc;
	private SoundController sc;
	private TerrainSpawner ts;
	
	[SerializeField]
	private GameObject[] dead;

	[SerializeField]
	public static int CurrentDeaths = 0;

	private float currTime;

	private SpriteRenderer rend;
	
	private Vector3 originalCameraPosition;
	private float shakeAmt;
	private GameObject cameraHolder;
	
	private UIController uic;

	public Vector3 vel = new Vector3(0f , 0.1f, 0f);

	public GameObject textArea;
	private UnityEngine.UI.Text text;

	private PolygonCollider2D player;

    private float timeToStart = 1.3f;

    private float animTimer;

	public float hideTimer = 4f;


	void Start () 
	{
		Time.timeScale = 1;
		// The first shine plays after a random 4–10 s.
		animTimer = Random.Range(4f,10f);
		sc = SoundController.Instance;
		player = gameObject.GetComponent<PolygonCollider2D>();
		playerAnim = GetComponent<Animation>();

		if(!gc)
		{
			gc = GameplayController.Instance;
		}
		uic = UIController.Instance;

		cameraHolder = Camera.main.transform.parent.gameObject;

		tc = TutorialController.Instance;
		rend = gameObject.GetComponent<SpriteRenderer>();

		textArea = tc.textArea;
		text = textArea.GetComponent<UnityEngine.UI.Text>();

		ts = TerrainSpawner.Instance;
	}

	public void UpdateMovement () 
	{
		currTime += Time.deltaTime;

		// The player stays still for the first 1.3 s.
		if(currTime < timeToStart) return;

        // The shine resets currTime to timeToStart rather than to 0, so the start delay is not
        // repeated. The next shine comes after a new random gap.
        if (currTime > animTimer) shineAnimation();

		// 60 × deltaTime is 1 for a 1/60 s frame. At both scales 1 the player then rises 0.1 per
		// frame, which is 6 units per second.
		Vector3 newPos = transform.position + 60 * Time.deltaTime * gc.currentTimeScale * gc.playerTimeScale * vel;
		transform.position = newPos;
	}

	void Update () 
	{
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if(!gc) gc = GameplayController.Instance;
		// Contacts are ignored while the player is paused.
		if (gc.PlayerPaused) return;

		GameObject colObj = other.gameObject;
		if(colObj.tag == "savePoint")
		{ 
			sc.PlayCheckpointSound();
			anim = GameObject.Find("checkpoint").GetComponentInChildren<Animator>();
			anim.SetBool("playAnimation", true);
			
			GameObject parentOfcolObj = colObj.transform.parent.gameObject;
			Debug.Log("SAVE HERE - SEGMENT : " + parentOfcolObj.name.ToString());
			SegmentScript script = parentOfcolObj.GetComponent<SegmentScript>();

			BackgroundManager.Instance.swapBackgrounds();

			if(script)
			{
				Debug.Log("SAVE HERE - CURR INDEX : " + script.currLevelIndex);
				// The reached level index is saved under the key from KeyHolder.
				PlayerPrefs.SetInt(KeyHolder.Instance.savedLevel, script.currLevelIndex);
			}



			NewLevelEntered();

			HighScoreManager.Instance.reportScore(HighScoreEvent.level, ts.currentLevelIndex);
			// Achievement progress is sent as the stage index minus one. Reaching stage 3 sends 2.
			HighScoreManager.Instance.setAchievementProgress(HighScoreEvent.level, ts.currentLevelIndex - 1);
		}
		else if(colObj.tag == "segmentCollider")
		{
		}
		else if(colObj.tag == "tutorial")
		{ 
			tc.displayNextText();
		}
		else if(colObj.tag == "startsegment")
		{
			NewLevelEntered();
		}
		else 
		{
			// Every tag not matched above, untagged objects included, is treated as a death unless
			// it is the finish trigger.
			if(colObj.tag == "finishTrigger")
			{
				uic.EndGameHandle();
				HighScoreManager.Instance.setAchievementProgress(HighScoreEvent.game_finished, 1);
			}
			else
			{
				Debug.Log ("ENTER TAG : " + colObj.tag.ToString());
				CurrentDeaths ++;
				shakeAmt = 0.1f;
				// CameraShake runs every 0.05 s until StopShaking cancels it at 0.5 s, giving
				// about ten nudges.
				InvokeRepeating("CameraShake", 0, 0.05f);
				Invoke("StopShaking", 0.5f);

				deathAnim();
				sc.PlayDeathSound();

				StartCoroutine(uic.deathHandle());

				HighScoreManager.Instance.increaseAchievementProgress(HighScoreEvent.deaths, 1);
			}
		}
	}

	private void NewLevelEntered()
	{
		// Stage 0 shows no stage text.
		if(ts.currentLevelIndex != 0)
		{
			TutorialController.Instance.tutorialCompleted = true;
			try{
				textArea.SetActive(true);
			}catch(System.NullReferenceException e)
			{
				// If the cached text area is null, it is fetched again from TutorialController.
				textArea = tc.textArea;
				text = textArea.GetComponent<UnityEngine.UI.Text>();
				textArea.SetActive(true);
			}
			
			if(ts.currentLevelIndex != 0 || !gc.freshStart)
			{
				text.text = "Stage " + ts.currentLevelIndex;
			}
			
			// The stage text is hidden again after hideTimer seconds, 4 by default.
			StartCoroutine(disableTextArea());
		}
	}

    private void shineAnimation()
    {
        playerAnim.PlayQueued("idlePlayer");  
        currTime = timeToStart;
        animTimer = Random.Range(4f, 10f);
    
                  
    }

    private void CameraShake()
    {
        if(!cameraHolder) return;

        if (shakeAmt > 0) 
        {
            // Each nudge adds a random offset between -0.1 and 0.1 to y. The nudges build on one
            // another until StopShaking.
            float quakeAmt = Random.value*shakeAmt*2 - shakeAmt;
            Vector3 pp = cameraHolder.transform.position;
            pp.y+= quakeAmt; // can also add to x and/or z
            cameraHolder.transform.position = pp;        
        }
    }

    private void StopShaking()
    {
        CancelInvoke("CameraShake");
        // The holder is reset to the world origin, so it must rest there when not shaking.
        cameraHolder.transform.position = Vector3.zero;
    }

	private IEnumerator disableTextArea()
	{
		yield return new WaitForSeconds(hideTimer);
		textArea.SetActive(false);
	}

	public IEnumerator playerAnimation()
	{
		playerAnim.wrapMode = WrapMode.Once;
		playerAnim.Play();

		while(playerAnim.isPlaying)
		{
			yield return null;
		}
		// Camera following starts only once the animation has finished.
		gc.LerpCamera = true;
	}

	private void deathAnim()
	{
		// The whole sprite is hidden and each broken piece is shown in its place.
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		foreach(GameObject part in dead)
		{
			part.SetActive(true);
		}
	}
}
