using UnityEngine;

public class RateGame : MonoBehaviour 
{

	enum RateState
	{
		//rating not yet presented
		Never = 0,
		//user pressed rate (we dont care if he actually rated or not,
		//this would block this dialog from ever showing again, so it wont be annoying)
		Rated = 1,
		//user pressed remind me later
		Remind = 2,
		//user declined to rate
		Declined = 3
		
	}

	/// <summary>
	/// Reloaded from PlayerPrefs in Awake. Rated and Declined end the counting for good.
	/// </summary>
	private RateState rateState = RateState.Never;
	private int rateCnt = 0;
	private string rateKeyState = "RateState";
	private string rateKeyCounter = "RateCounter";
	public int firstRateAfter = 5;
	public int nextRateAfter = 10;

	public string appleId = "https://itunes.apple.com/app/idYOUR_APP_ID";
	public string apdroidAppUrl = "market://details?id=com.jalleren.timecube";

	void Awake () 
	{
		Debug.Log ("ANDROID! TODO! ADD NATIVE RATE DIALOG HERE");
		// The stored int is cast straight to the enum, so the numeric values of RateState must not
		// change.
		if (PlayerPrefs.HasKey (rateKeyState))
			rateState = (RateState)PlayerPrefs.GetInt (rateKeyState);
		
		//user already declined to rate, no need to go further
		if (rateState == RateState.Declined) {
			Debug.Log("RATE DECLINED");
			return;
		}
		
		//user already rated, no need to go further
		if (rateState == RateState.Rated) {
			Debug.Log("ALREADY RATED");
			return;
		}
		
		//read rate counter
		if (PlayerPrefs.HasKey (rateKeyCounter))
			rateCnt = PlayerPrefs.GetInt (rateKeyCounter);
		
		//increment the counter
		rateCnt++;

		// Saved on each Awake, so the counter goes up once per load of this component.
		PlayerPrefs.SetInt (rateKeyCounter, rateCnt);

		Debug.Log ("RATE COUNTER : " + rateCnt);
		// The check is for equality, not at least. A counter that passes the threshold without a
		// popup will never trigger one.
		if (rateState == RateState.Never && rateCnt == firstRateAfter) 
		{
			showRatePopup ();
		}
		else if (rateState == RateState.Remind && rateCnt == nextRateAfter) 
		{
			showRatePopup ();
		}
	}

	private void showRatePopup()
	{

		// Only pauses when not already paused, because pausePlayer toggles the state.
		if (!GameplayController.Instance.PlayerPaused) {GameplayController.Instance.pausePlayer();}

		// Reset before the dialog opens, so a Remind answer counts nextRateAfter loads from now.
		rateCnt = 0;
		PlayerPrefs.SetInt(rateKeyCounter, 0);

		AndroidRateUsPopUp rateDialog = AndroidRateUsPopUp.Create("Like our game?", "Please rate it!", apdroidAppUrl);
		rateDialog.OnComplete += onRatePopUpClose;
	}

	void onRatePopUpClose(AndroidDialogResult result) 
	{
		switch(result) {
		
		case AndroidDialogResult.RATED:
			Debug.Log ("Rate button pressed");
			PlayerPrefs.SetInt(rateKeyState, (int)RateState.Rated);
			break;
		case AndroidDialogResult.REMIND:
			Debug.Log ("Remind button pressed");
			PlayerPrefs.SetInt(rateKeyState, (int)RateState.Remind);
			break;
		case AndroidDialogResult.DECLINED:
			Debug.Log ("Decline button pressed");
			PlayerPrefs.SetInt(rateKeyState, (int)RateState.Declined);
			break;
		}
		
		// Toggles the pause back, on the assumption that the popup set it.
		if (GameplayController.Instance.PlayerPaused) {GameplayController.Instance.pausePlayer();}
	}
}
