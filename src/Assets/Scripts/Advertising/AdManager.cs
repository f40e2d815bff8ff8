/*
 * Keeps a count of game tickets in PlayerPrefs and lets the player refill it by watching a Unity
 * Ads video. Awake loads the count, or seeds 5 on the first run, shows it in ticketText and
 * initializes ads. ShowAd plays an ad if one is ready, and its result callback grants tickets or
 * shows a warning. SetGameTicket changes the count, and ShowWarning shows a message for 5 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class AdManager : MonoBehaviour {

	private int gameTickets;
	[SerializeField]
	private string gameID = "YOUR_GAME_ID";
	private int isFirstTime;
	public Text warningText;
	public Text ticketText;
	void Awake(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means the "FirstTime" flag has not
		// been set yet.
		isFirstTime = PlayerPrefs.GetInt ("FirstTime");
		if (isFirstTime == 0) {
			gameTickets = 5;
			PlayerPrefs.SetInt ("GameTickets", 5);
		} else {
			gameTickets = PlayerPrefs.GetInt ("GameTickets");
		}
		PlayerPrefs.SetInt ("FirstTime", 1);
		ticketText.text = gameTickets + "";
		Debug.Log ("GameTickets " + isFirstTime);
		Advertisement.Initialize (gameID);
	}
	public void ShowAd(string zone = ""){
		// An empty zone becomes null so isReady and Show use the default placement.
		if (string.Equals(zone, ""))
			zone = null;
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhandler;

		if (Advertisement.isReady (zone)) {
			Advertisement.Show (zone, options);
		}
	}


	void AdCallbackhandler(ShowResult result){
		switch(result){
		case ShowResult.Finished:
			{
				// A finished ad rewards only an empty balance and sets the count to 5 rather than
				// adding: with 2 tickets nothing changes, with 0 the count becomes 5.
				if (gameTickets > 0) {
					ShowWarning ("You must have 0 ticket to earn 5 game tickets");
				} else {
					ShowWarning ("You have earned 5 game tickets. Use it well");
					gameTickets = 5;
					PlayerPrefs.SetInt ("GameTickets", gameTickets);
					ticketText.text = gameTickets + "";
				}
				break;
			}
		case ShowResult.Skipped:
			{
				ShowWarning ("Ads skipped. You earned nothing");
				break;
			}
		case ShowResult.Failed:
			{
				ShowWarning ("There was a problem in ads. Try again later");
				break;
			}
		}
	}

	/// <summary>
	/// Sets timeScale to 0 while an ad plays, yields one frame before polling isShowing, then
	/// restores the saved scale.
	/// </summary>
	IEnumerator WaitForAd (){
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;

		yield return null;

		while (Advertisement.isShowing)
			yield return null;

		Time.timeScale = currentTimeScale;
	}

	public int GetGameTicket(){
		return gameTickets;
	}
	public void SetGameTicket(int settedTicket){
		// Adds a delta, so a negative argument spends tickets: 3 plus -1 stores 2.
		gameTickets += settedTicket;
		PlayerPrefs.SetInt ("GameTickets", gameTickets);
		ticketText.text = gameTickets + "";
	}
	public void ShowWarning(string warningMessage){
		warningText.enabled = true;
		warningText.text = warningMessage;
		Invoke("CloseWarning",5f);
	}

	public void CloseWarning(){
		warningText.enabled = false;
	}
}
