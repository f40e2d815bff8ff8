/*
 * Same ticket scheme as the five-ticket ad handler, but it seeds and refills 3 tickets and
 * initializes Unity Ads in Start rather than in Awake. ShowAd always uses the default placement.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
public class AdvertisementHandler : MonoBehaviour {


	private int gameTickets;
	private string gameID = "YOUR_GAME_ID";
	private int isFirstTime;
	public Text warningText;
	public Text ticketText;
	void Awake(){
		isFirstTime = PlayerPrefs.GetInt ("FirstTime");
		if (isFirstTime == 0) {
			gameTickets = 3;
			PlayerPrefs.SetInt ("GameTickets", 3);
		} else {
			gameTickets = PlayerPrefs.GetInt ("GameTickets");
		}
		PlayerPrefs.SetInt ("FirstTime", 1);
		ticketText.text = gameTickets + "";
		Debug.Log ("GameTickets " + isFirstTime);
	}
	void Start () {
		// The second argument enables Unity Ads test mode.
		Advertisement.Initialize (gameID, true);
	}
	public void ShowAd(){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackhandler;

		if (Advertisement.IsReady ()) {
			Advertisement.Show (null, options);
		}
	}


	void AdCallbackhandler(ShowResult result){
		switch(result){
		case ShowResult.Finished:
			{
				// The count is reset to 3 only from 0: with 1 ticket a finished ad grants nothing.
				if (gameTickets > 0) {
					ShowWarning ("You must have 0 ticket to earn 3 game tickets");
				} else {
					ShowWarning ("You have earned 3 game tickets. Use it well");
					gameTickets = 3;
					PlayerPrefs.SetInt ("GameTickets", 3);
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

	public int GetGameTicket(){
		return gameTickets;
	}
	/// <summary>
	/// The argument is added to the count and the new total is saved.
	/// </summary>
	public void SetGameTicket(int settedTicket){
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
