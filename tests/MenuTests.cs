/*
 * Covers the in-room menus: scoreboard, in-game menu and quitting, kick and restart votes, the
 * escape quit panel, pausing and bug reports. Votes are started by clicks or remote calls, fed by
 * remote YesPlus and NoPlus calls, and settled by a 15 s wait. Column reads a scoreboard column as
 * the texts of a panel's children in child order.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static string[] Column(string panel)
    {
        Transform column = Find(panel).transform;
        return Enumerable.Range(0, column.childCount).Select(i => column.GetChild(i).GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void ScoreboardListsPlayersByKillsInTheirTeamsColumns()
    {
        WithBob();
        // Carol with 3 kills is listed above bob with 0 in the CT columns, and bob, marked dead,
        // is the second row and uses the DeadName entry.
        Do("remote join carol ct", "remote set carol kill 3", "remote set bob status dead", "down Tab");
        Assert.True(Shown("ScorePanel"));
        Assert.Equal("Room name: roomA", Text("RoomNameText"));
        Assert.Equal(new[] { "carol", "bob" }, Column("CTNamePanel"));
        Assert.Equal(new[] { "3", "0" }, Column("CTScorePanel"));
        Assert.Equal(new[] { "alice" }, Column("TNamePanel"));
        Assert.Equal("DeadName(Clone)", Find("CTNamePanel").transform.GetChild(1).gameObject.name);
        Do("up Tab");
        Assert.False(Shown("ScorePanel"));
        // Opening the scoreboard twice still gives one terrorist death row, so rows are not
        // doubled.
        Do("click Score", "click Score");
        Assert.Single(Column("TDeathPanel"));
        Do("click CloseScore");
        Assert.False(Shown("ScorePanel"));
    }

    [Fact]
    public void InGameMenuOpensClosesAndQuitsToTheLobby()
    {
        EnterRoom("Terrorist");
        Do("click Menu");
        Assert.True(Shown("InGameMenuPanel"));
        Do("click CloseMenu");
        Assert.False(Shown("InGameMenuPanel"));
        // Quitting to the menu removes the cell, and roomA vanishes from the list because alice
        // was its only player; a later random join finds no room.
        Do("click Menu", "click QuitToMenu", "wait 0.02");
        Assert.False(PhotonNetwork.inRoom);
        Assert.True(Shown("LobbyPanel"));
        Assert.Empty(Cells());
        Assert.Empty(PhotonNetwork.GetRoomList());
        Do("click Skins", "click Skin1", "click RandomRoom");
        Assert.StartsWith("There is no room avilable.", Text("WarningText"));
    }

    [Fact]
    public void QuitGameLeavesTheRoomAndEndsTheProgram()
    {
        EnterRoom();
        // QuitGame both sets Engine.quit and leaves the room.
        Do("click Menu", "click QuitGame");
        Assert.True(Engine.quit);
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void KickVoteWithMoreYesKicksThePlayer()
    {
        WithBob();
        Do("remote join carol ct", "click Menu", "click KickPlayer");
        // The kick panel lists the other players, bob and carol, after its close button.
        Assert.EndsWith("CloseKickPanel, bob, carol", Game.Show());
        Do("click bob");
        Assert.False(Shown("KickPanel"));
        Assert.Equal("KICK  bob ?", Text("KickInfoText"));
        // While a vote runs, a second kick vote is refused.
        Do("click Menu", "click KickPlayer");
        Assert.Equal("AlreadyInAVotingProsess", Text("MenuWarningText"));
        // After two yes votes and the 15 s vote period, bob is kicked while alice stays in the
        // room.
        Do("remote rpc Canvas YesPlus", "remote rpc Canvas YesPlus", "wait 15");
        Assert.Equal("bob is kicked", Text("MenuWarningText"));
        Assert.True(PhotonNetwork.inRoom);
    }

    [Fact]
    public void KickVoteWithoutMoreYesKeepsThePlayer()
    {
        WithBob();
        // With one no vote and no yes votes, bob stays.
        Do("click Menu", "click KickPlayer", "click bob", "remote rpc Canvas NoPlus", "wait 15");
        Assert.Equal("Kicking process is over and bob isn't kicked", Text("MenuWarningText"));
    }

    [Fact]
    public void TheKickedPlayerLeavesToTheLobby()
    {
        WithBob();
        Do("remote rpc Canvas StartKickVote alice");
        Assert.Equal("Other players are voting to kick you", Text("MenuWarningText"));
        // When alice is the target, finishing a vote that has more yes votes sends her to the
        // lobby.
        Do("remote rpc Canvas YesPlus", "remote rpc Canvas YesPlus", "remote rpc Canvas FinishVotingProcess alice", "wait 0.02");
        Assert.False(PhotonNetwork.inRoom);
        Assert.True(Shown("LobbyPanel"));
    }

    [Fact]
    public void RestartVoteRestartsTheMatchOnlyWithMoreYes()
    {
        WithBob();
        Do("remote rpc Canvas AddScore 0 0 t 1", "click Menu", "click VoteRestart");
        Assert.False(Shown("VoteRestartPanel"));
        Do("click Menu", "click VoteRestart");
        Assert.Equal("Still in a voting process", Text("MenuWarningText"));
        // A restart vote without yes votes ends after 15 s without restarting, so money stays at
        // 4300 (800 plus the 3500 of the round win).
        Do("wait 15");
        Assert.Equal("Voting is over. Match will not restart", Text("MenuWarningText"));
        Assert.Equal("4300$", Text("MoneyText"));
        // With one yes vote the match restarts: money is back at 800 and the room is Started.
        Do("click Menu", "click VoteRestart", "remote rpc Canvas YesPlus", "wait 15");
        Assert.Equal("Match is restarted", Text("MenuWarningText"));
        Assert.Equal("800$", Text("MoneyText"));
        Assert.Equal("Started", PhotonNetwork.room.customProperties["status"]);
    }

    [Fact]
    public void EscapeTogglesTheQuitPanelWhoseYesLeavesToTheLobby()
    {
        EnterRoom();
        Do("key Escape");
        Assert.True(Shown("QuitPanel"));
        Do("click QuitNo");
        Assert.False(Shown("QuitPanel"));
        // Two presses of Escape open and then close the panel.
        Do("key Escape", "key Escape");
        Assert.False(Shown("QuitPanel"));
        Do("key Escape", "click QuitYes", "wait 0.02");
        Assert.False(PhotonNetwork.inRoom);
        Assert.True(Shown("LobbyPanel"));
    }

    [Fact]
    public void PausingQuitsOnlyInARoom()
    {
        // In the lobby, Escape opens no quit panel and a pause does not end the program; inside a
        // room a pause does.
        Do("key Escape", "send Canvas OnApplicationPause");
        Assert.False(Shown("QuitPanel"));
        Assert.False(Engine.quit);
        EnterRoom();
        Do("send Canvas OnApplicationPause");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BugReportIsSentToTheServerAndItsAnswerShown()
    {
        string file = Path.GetTempFileName();
        // The server writes each report to the temp file, and http_proxy points the request at it
        // on that port.
        var server = BugReportServer.Start(18093, file);
        try
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:18093");
            Do("click BugReport", "type NameField alice", "type EMailField alice@mail.example", "type MessageField no walls", "click Send", "wait 5");
            // The reply names the sender and counts the message: "no walls" is 8 characters. The
            // saved line ends with name, mail and message separated by tabs.
            Assert.Equal("Thank you alice, your report (8 characters) is received. We will answer to alice@mail.example", Text("BugWarningText"));
            Assert.EndsWith("\talice\talice@mail.example\tno walls\n", File.ReadAllText(file));
            Assert.False(Shown("BugReportMenu"));
            server.StopAsync().Wait();
            // With the server stopped, sending fails with a refused connection and the menu still
            // closes.
            Do("click BugReport", "click Send", "wait 2");
            Assert.StartsWith("Error: Connection refused", Text("BugWarningText"));
            Assert.False(Shown("BugReportMenu"));
        }
        finally
        {
            // Clearing the proxy variable keeps later tests from sending their requests to the
            // closed port.
            Environment.SetEnvironmentVariable("http_proxy", null);
        }
    }
}
