/*
 * Asks for confirmation when clicked. On yes it deletes the saved level, clears UIController's
 * static death and menu flags, and reloads the scene. Each handler overload logs the button and
 * resets only on yes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ResetManager : MonoBehaviour, IPointerClickHandler 
{
	public void OnPointerClick (PointerEventData data) 
	{
		AndroidDialog dialog = AndroidDialog.Create("Reset", "Are you sure? This will reset ALL progress");
		dialog.OnComplete += onDialogClose;
	}
	
	void onDialogClose (IOSDialogResult result) {
		
		switch(result) {
			
		case IOSDialogResult.YES:
			Debug.Log ("Yes button pressed");
			hardReset();
			break;
		case IOSDialogResult.NO:
			Debug.Log ("No button pressed");
			break;
		}
	}
	
	void onDialogClose(AndroidDialogResult result) {
		
		switch(result) {
			
		case AndroidDialogResult.YES:
			Debug.Log ("Yes button pressed");
			hardReset();
			break;
		case AndroidDialogResult.NO:
			Debug.Log ("No button pressed");
			break;
		}
	}

	private void hardReset()
	{
		Debug.Log ("HARD RESET!");
		PlayerPrefs.DeleteKey(KeyHolder.Instance.savedLevel);
		// These flags are static and survive the reload, so they must be cleared here for the next
		// start to behave like a fresh one.
		UIController.died = false;
		UIController.returnedToMenu = false;
		Application.LoadLevel(Application.loadedLevelName);
	}
}
