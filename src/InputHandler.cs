using UnityEngine;

/// <summary>
/// A finger on the right half of the screen speeds the environment up, one on the left half slows it
/// down.
/// </summary>
public class InputHandler : Singleton<InputHandler> 
{
	public enum InputState
	{
		None,
		Slower,
		Faster
	}

	public InputState state;

	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount == 0)
		{
			state = InputState.None;
		}
		else if(Input.GetTouch(0).position.x > Screen.width / 2f)
		{
			state = InputState.Faster;
		}
		else
		{
			state = InputState.Slower;
		}
	}
}
