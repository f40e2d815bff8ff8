/*
 * Posts the name, email and message fields as a web form, then waits for the reply in a coroutine.
 * It shows either the server's text or the error for 4 seconds and hides the report panel in both
 * cases.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BugReport : MonoBehaviour {
	public InputField nameField;
	public InputField eMailField;
	public InputField messageField;
	public Text warningText;
	public void CloseBugReport(){
		this.gameObject.SetActive (false);
	}
	public void AddMessage(string name, string email, string message){
		WWWForm form = new WWWForm ();
		form.AddField ("name", name);
		form.AddField ("email", email);
		form.AddField ("message", message);
		WWW w = new WWW ("http://www.game.example/BugReport.php", form);
		StartCoroutine (SendBugReportFunc (w));
	}
	public IEnumerator SendBugReportFunc(WWW w){
		// Yielding the WWW suspends the coroutine until the request completes.
		yield return w;
		if (w.error == null) {
			ShowMessage (w.text);
			this.gameObject.SetActive (false);
		} else {
			ShowMessage ("Error: " + w.error);
			this.gameObject.SetActive (false);
		}
	}
	public void SendMessageButton(){
		AddMessage(nameField.text, eMailField.text, messageField.text);
	}
	public void ShowMessage(string messageText){
		warningText.enabled = true;
		warningText.text = messageText;
		Invoke("CloseMessage",4f);
	}

	public void CloseMessage(){
		warningText.enabled = false;
	}
}
