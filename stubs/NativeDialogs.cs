// Stand-in for the native dialogs plug-in: a dialog stays on screen until the host presses one of
// its buttons, which raises OnComplete with that button.
using System;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED, YES, NO }

public enum IOSDialogResult { YES, NO }

public class AndroidDialog
{
	/// <summary>The dialog on screen, or null.</summary>
	public static AndroidDialog shown;
	public string title;
	public AndroidDialogResult[] buttons = { AndroidDialogResult.YES, AndroidDialogResult.NO };
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create(string title, string message)
	{
		return Show(new AndroidDialog(), title, message);
	}

	protected static T Show<T>(T dialog, string title, string message) where T : AndroidDialog
	{
		dialog.title = title;
		shown = dialog;
		Debug.Log("[dialog] " + title + " - " + message + " [" + string.Join("] [", dialog.buttons) + "]");
		return dialog;
	}

	public void Press(AndroidDialogResult button)
	{
		if (Array.IndexOf(buttons, button) < 0) return;
		shown = null;
		OnComplete?.Invoke(button);
	}
}

public class AndroidRateUsPopUp : AndroidDialog
{
	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		AndroidRateUsPopUp popUp = new AndroidRateUsPopUp();
		popUp.buttons = new[] { AndroidDialogResult.RATED, AndroidDialogResult.REMIND, AndroidDialogResult.DECLINED };
		return Show(popUp, title, message + " (" + url + ")");
	}
}
