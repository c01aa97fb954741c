using UnityEngine;

public class BackgroundManager : Singleton<BackgroundManager> 
{
	public GameObject[] backgrounds;

	private int current;

	/// <summary>
	/// Hides the background shown and shows the next one, back to the first after the last.
	/// </summary>
	public void swapBackgrounds()
	{
		backgrounds[current].SetActive(false);
		current = (current + 1) % backgrounds.Length;
		backgrounds[current].SetActive(true);
	}
}
