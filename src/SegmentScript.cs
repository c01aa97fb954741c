/*
 * Prepares a terrain segment. It reads the world heights of its top and bottom borders, hides both
 * borders, adds a trigger box spanning the distance between them and retags itself.
 */
using UnityEngine;
using System.Collections;

public class SegmentScript : MonoBehaviour
{
	public float topPos;
	public float bottomPos;
	public int currLevelIndex;
	public string levelName;
	private GameObject borderTop;
	private GameObject borderBottom;
	private Transform obstacles;

	// Use this for initialization
	void Awake () 
	{

	}
	
	public void SetupVariables ()
	{
		transform.FindChild("Obstacles").tag = "obstacles";

		borderTop = gameObject.transform.FindChild("borderTop").gameObject;
		borderBottom = gameObject.transform.FindChild("borderBottom").gameObject;

		borderTop.SetActive(false);
		borderBottom.SetActive(false);
		
		topPos = borderTop.transform.position.y;
		bottomPos = borderBottom.transform.position.y;

		
		BoxCollider2D box = transform.gameObject.AddComponent<BoxCollider2D>();
		// The box centre is offset half the height upward, so the box runs from the object's
		// origin to origin plus height. With top 10 and bottom 0 that is a 6 × 10 box centred at
		// (0, 5). This matches the borders only when the bottom border sits at the origin.
		box.center = new Vector2(0,0.5f*(topPos - bottomPos));
		box.size = new Vector2(6f, topPos-bottomPos);
		box.isTrigger = true;
		
		tag = "segmentCollider";
	}

	/// <summary>
	/// Enables the obstacles only once the entry animation flag is set, checking each frame.
	/// </summary>
	private IEnumerator WaitForAnimation()
	{
		do
		{
			yield return null;
		}
		while(!EntryAnimation.AnimationPlayed);

		obstacles.gameObject.SetActive(true);
	}
}
