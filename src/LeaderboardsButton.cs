/*
 * A click on this UI element opens the leaderboards through HighScoreManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LeaderboardsButton : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick (PointerEventData data) 
	{
		HighScoreManager.Instance.showLeaderboards();
	}
}
