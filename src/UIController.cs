using UnityEngine;
using System.Collections;

/// <summary>
/// The menu's start button, the end-game panel and the death handling. The two flags are static, so
/// they survive the reload after a death; ResetManager clears them.
/// </summary>
public class UIController : Singleton<UIController> 
{
	public static bool died;
	public static bool returnedToMenu;

	public bool gameplayStarted;

	public GameObject endGamePanel;

	//<summary>
	//Time between a death and the reload (in seconds)
	//</summary>
	[Tooltip("Time between a death and the reload (in seconds)")]
	public float deathDelay = 1f;

	/// <summary>
	/// The start button. The game starts paused, so this unpauses it. Only a fresh run plays the
	/// player's entry animation.
	/// </summary>
	public void startGameplay()
	{
		gameplayStarted = true;
		GameplayController.Instance.pauseGame();

		if(!died)
		{
			StartCoroutine(GameplayController.Instance.player.GetComponent<PlayerScript>().playerAnimation());
		}
	}

	public void EndGameHandle()
	{
		endGamePanel.SetActive(true);
		GameplayController.Instance.pauseGame();
	}

	public IEnumerator deathHandle()
	{
		died = true;
		GameplayController.Instance.pausePlayer();

		if(DebugInfoController.Instance)
		{
			DebugInfoController.Instance.LogDeathArea();
		}

		yield return new WaitForSeconds(deathDelay);
		GameplayController.Instance.restart();
	}
}
