using UnityEngine;

public class TutorialController : Singleton<TutorialController> 
{
	public GameObject textArea;
	public bool tutorialCompleted;

	public string[] texts = 
	{
		"Touch the right side to speed time up",
		"Touch the left side to slow time down",
		"Don't touch the obstacles!"
	};

	private int nextText;

	/// <summary>
	/// Shows the next tutorial text. Nothing is shown once the tutorial is completed or its texts run out.
	/// </summary>
	public void displayNextText()
	{
		if(tutorialCompleted || nextText >= texts.Length) return;

		textArea.SetActive(true);
		textArea.GetComponent<UnityEngine.UI.Text>().text = texts[nextText];
		nextText++;
	}
}
