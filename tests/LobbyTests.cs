/*
 * Drives the lobby through GameTest's text commands: each test sets up rooms with remote commands
 * or seeds PlayerPrefs, then clicks and types by object name and checks the resulting texts,
 * panels and network state. Seeded prefs only take effect once Start() rebuilds the game, so those
 * tests call Start() again before acting. Rooms made with "remote room" show up in the list and
 * can be selected, joined or picked at random, and every way into a room is gated on the saved
 * ticket count.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void ConnectShowsLobbyWithSavedNickAndPlayerCount()
    {
        // The nick is saved before Start() so that the rebuilt lobby reads it back into NickField.
        PlayerPrefs.SetString("nick", "zoe");
        Start();
        Assert.True(Shown("LobbyPanel"));
        Assert.False(Find("ConnectingText").GetComponent<Text>().enabled);
        Assert.Equal("zoe", Find("NickField").GetComponent<InputField>().text);
        Assert.Equal("Players In Lobby: 1", Text("TotalPlayerText"));
        // Blanking the count and waiting five seconds shows that the text is written again later,
        // not only once at connect.
        Find("TotalPlayerText").GetComponent<Text>().text = "";
        Do("wait 5");
        Assert.Equal("Players In Lobby: 1", Text("TotalPlayerText"));
    }

    [Fact]
    public void RoomListMakesOneButtonPerRoomAndSelectsTheClickedOne()
    {
        Do("remote room roomA 1", "remote room roomB 3");
        // Each room button shows its name and its player count out of eight, so roomB with 3
        // players reads 3/8.
        Assert.Contains("RoomName: roomB\nRoomPlayers: 3/8", Game.Show());
        Do("click roomB");
        GameObject[] buttons = Engine.Objects.Where(go => go.name == "RoomButton(Clone)").ToArray();
        Assert.Equal(2, buttons.Length);
        // The buttons follow the order the rooms were added, so the clicked roomB is the second
        // one and is the only green one.
        Assert.Equal(Color.gray, buttons[0].GetComponent<Image>().color);
        Assert.Equal(Color.green, buttons[1].GetComponent<Image>().color);
    }

    [Fact]
    public void CreateRoomMakesAndJoinsAVisibleRoomForEight()
    {
        EnterRoom();
        // CreateRoom both creates roomA and enters it, with alice as its only player.
        Assert.Equal("roomA", PhotonNetwork.room.name);
        Assert.Single(PhotonNetwork.GetRoomList());
        Assert.Equal(PhotonNetwork.player, PhotonNetwork.playerList.Single());
    }

    [Fact]
    public void EveryWayIntoARoomNeedsATicket()
    {
        // Seeding both keys before Start() makes the game start with zero tickets.
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("GameTickets", 0);
        Start();
        // Selecting roomB first gives JoinRoom a target, so its refusal can only come from the
        // ticket check.
        Do("remote room roomB 1", "click roomB");
        foreach (string button in new[] { "CreateRoom", "JoinRoom", "RandomRoom" })
        {
            Do("click " + button);
            Assert.Equal("You don't have a ticket. Click the Earn Ticket Button", Text("WarningText"));
            Assert.False(PhotonNetwork.inRoom);
        }
    }

    [Fact]
    public void JoinRoomJoinsTheSelectedRoom()
    {
        // With no room clicked, JoinRoom only warns.
        Do("remote room roomB 2", "click JoinRoom");
        Assert.Equal("Select or Create a Room  !", Text("WarningText"));
        Do("click roomB", "click JoinRoom");
        Assert.Equal("roomB", PhotonNetwork.room.name);
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.False(Shown("StartMatch"));
    }

    [Fact]
    public void RandomJoinTakesAnyRoomOrSaysThereIsNone()
    {
        // With an empty room list the random join only warns; StartsWith allows more text after
        // the warning.
        Do("click RandomRoom");
        Assert.StartsWith("There is no room avilable.", Text("WarningText"));
        Do("remote room roomB 2", "click RandomRoom");
        Assert.Equal("roomB", PhotonNetwork.room.name);
    }

    [Fact]
    public void EnteringARoomShowsTheMatchAndUsesATicket()
    {
        EnterRoom();
        Assert.False(Shown("LobbyPanel"));
        Assert.True(Shown("MatchPanel") && Shown("TeamSelectionButtons") && Shown("MovementPanel"));
        Assert.Equal("You are master client", Text("WarningText"));
        Assert.Equal("Warm Up", Text("RoundTimerText"));
        Assert.Equal("Terrorist Cells: 0", Text("TScoreText"));
        Assert.Equal("CT Cells: 0", Text("CTScoreText"));
        // A fresh room opens in warm up with both scores at 0 and 800 $.
        Assert.Equal("800 $", Text("MoneyText"));
        Assert.Equal("WarmUp", PhotonNetwork.room.customProperties["status"]);
        // Entering spends one of the five starting tickets, leaving 4, and the typed nick is saved
        // under "nick".
        Assert.Equal(4, PlayerPrefs.GetInt("GameTickets"));
        Assert.Equal("alice", PlayerPrefs.GetString("nick"));
    }

    [Fact]
    public void ANickAlreadyInTheRoomIsMadeUnique()
    {
        // The test relies on roomB's remote player having the nick roomB-player1, so joining under
        // the same nick gets "(1)" appended.
        Do("remote room roomB 1", "type NickField roomB-player1", "click RandomRoom");
        Assert.Equal("roomB-player1(1)", PhotonNetwork.playerName);
        Assert.Equal("WarmUp", PhotonNetwork.room.customProperties["status"]);
    }

    [Fact]
    public void SkinChosenInItsPanelIsWornByTheNextCell()
    {
        Do("click Skins");
        Assert.True(Shown("SkinSelectionPanel"));
        Assert.False(Shown("LobbyPanel"));
        // Picking a skin returns to the lobby; the next cell's sprite name is the team name
        // followed by the skin, here CounterSkin2.
        Do("click Skin2");
        Assert.True(Shown("LobbyPanel"));
        Assert.False(Shown("SkinSelectionPanel"));
        EnterRoom("Counter");
        Assert.Equal("CounterSkin2", Cells()[0].GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TicketsLastBetweenStartsAndAWatchedAdRefillsOnlyAnEmptyStock()
    {
        Assert.Equal("5", Text("TicketText"));
        EnterRoom();
        // After one room entry and a restart the count reads 4, so the tickets persist in
        // PlayerPrefs across starts.
        Start();
        Assert.Equal("4", Text("TicketText"));
        Do("click EarnTicket");
        Assert.Equal("There was a problem in ads. Try again later", Text("AdsWarningText"));
        // Advertisement.result sets the ad outcome: Failed (as set by Start()), then Skipped, then
        // Finished.
        Advertisement.result = ShowResult.Skipped;
        Do("click EarnTicket");
        Assert.Equal("Ads skipped. You earned nothing", Text("AdsWarningText"));
        Advertisement.result = ShowResult.Finished;
        Do("click EarnTicket");
        // A finished ad with 4 tickets is refused and the count stays at 4.
        Assert.Equal("You must have 0 ticket to earn 5 game tickets", Text("AdsWarningText"));
        Assert.Equal("4", Text("TicketText"));
        PlayerPrefs.SetInt("GameTickets", 0);
        Start();
        // Start() resets the ad result to Failed, so it is set to Finished again.
        Advertisement.result = ShowResult.Finished;
        Do("click EarnTicket");
        Assert.Equal("You have earned 5 game tickets. Use it well", Text("AdsWarningText"));
        Assert.Equal(5, PlayerPrefs.GetInt("GameTickets"));
    }
}
