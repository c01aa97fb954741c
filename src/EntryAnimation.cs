using UnityEngine;

public class EntryAnimation : MonoBehaviour 
{
	/// <summary>
	/// Static, so it survives reloads. GameplayController clears it at start and sets it after a death.
	/// </summary>
	public static bool AnimationPlayed;
}
