/*
 * Shows one room's entry in a list: its name as given and its player count over a fixed eight,
 * such as "3/8".
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomListTextController : MonoBehaviour {

    public Text roomNameText;
    public Text numberOfPlayersText;

    public void SetRoomName(string roomName)
    {
        roomNameText.text = roomName;
    }

    public void SetNumberOfPlayersInRoom(int numberOfPlayers)
    {
        numberOfPlayersText.text = numberOfPlayers + "/8";
    }
}
