/*
 * Saves the chosen skin number in PlayerPrefs under "skin" and gives the sprite for a team and
 * number. Choosing a skin hides the skin panel and shows the lobby again.
 */
using UnityEngine;

public class SkinSelection : MonoBehaviour {

    public Sprite[] terroristSkins;
    public Sprite[] counterSkins;

    public GameObject skinSelectionPanel;
    public GameObject lobbyPanel;

    public Sprite GetSelectedSkin(int color, int number)
    {
        // Team 1 takes the terrorist list and any other value takes the counter list.
        if (color == 1)
        {
            return terroristSkins[number];
        }
        return counterSkins[number];
    }

    public int GetSkinNumber()
    {
        return PlayerPrefs.GetInt("skin");
    }

    public void SelectSkin(int number)
    {
        PlayerPrefs.SetInt("skin", number);
        skinSelectionPanel.SetActive(false);
        lobbyPanel.SetActive(true);
    }
}
