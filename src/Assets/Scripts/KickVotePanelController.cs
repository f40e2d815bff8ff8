/*
 * Kick ballot that shows the targeted name and hides itself fifteen seconds after it first wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class KickVotePanelController : MonoBehaviour {

    public Text infoText;

    void Awake()
    {
        Invoke("ClosePanel", 15);
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }


	// Update is called once per frame
	void Update () {
		
	}

    public void WhoIsKicked(string playerName)
    {
        infoText.text = "KICK  " + playerName + " ?";
    }

}
