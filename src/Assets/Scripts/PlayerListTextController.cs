/*
 * Puts a player's name on the label set in playerNameText.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerListTextController : MonoBehaviour {

    public Text playerNameText;

    public void SetText(string playerName)
    {
        playerNameText.text = playerName;
    }
}
