/*
 * Drives the in-game menu and two networked votes, kick and restart, through RPCs on this object's
 * PhotonView. The player who starts a vote broadcasts a start RPC that resets the yesVote and
 * noVote counters on every client. Each ballot button broadcasts YesPlus or NoPlus, so every
 * client keeps the same tally. After 15 seconds the starter broadcasts a finish RPC, and every
 * client judges the result on its own. A static inVotingProcess flag blocks a second vote on this
 * client while one is open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InGameMenuController : MonoBehaviour
{
    public GameObject kickPanel;
    public Button kickPlayerButton;
    public GameObject kickTable;

    private KickVotePanelController kVPC;

    private PhotonView pV;
    private List<Button> playerListButtons = new List<Button>();
    
    /// <summary>
    /// Both vote kinds use these counters. They are reset by StartKickVote and VoteRestartRPC and
    /// raised only through YesPlus and NoPlus.
    /// </summary>
    private int yesVote;
    private int noVote;

    public Text warningText;

    public GameObject inGameMenuPanel;

    private ConnectServer cS = new ConnectServer();
    /// <summary>
    /// Name of the player under a kick vote. StartKickVote sets it on every client, and
    /// FinishVotingProcess and VotingProcessFinisher read it.
    /// </summary>
    private string kPlayer;

    public GameObject voteRestartPanel;
    /// <summary>
    /// Static, so every instance on this client sees one flag. Either start RPC sets it and either
    /// finish RPC clears it.
    /// </summary>
    private static bool inVotingProcess = false;

    void Awake()
    {
        pV = GetComponent<PhotonView>();
        kVPC = kickTable.GetComponent<KickVotePanelController>();
        cS = GameObject.Find("Canvas").GetComponent<ConnectServer>();
    }

    private void ShowWarning(string warningMessage)
    {
        warningText.enabled = true;
        warningText.text = warningMessage;
        // Each call schedules its own three-second hide, so a newer warning shown within that time
        // is hidden by the earlier timer.
        Invoke("CloseWarning", 3);
    }

    private void CloseWarning()
    {
        warningText.enabled = false;
    }

    public void CloseMenu()
    {
        inGameMenuPanel.SetActive(false);
    }

    public void QuitGame()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.player.allProperties.Clear();
        Application.Quit();
    }

    public void QuitToMenu()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.player.allProperties.Clear();
        Application.LoadLevel("gameScene");
    }

    public void KickPlayer()
    {
        if(!inVotingProcess)
        {
            kickPanel.SetActive(true);
            CloseMenu();

            // The button list is rebuilt from scratch each time, so players who left drop out and
            // nobody appears twice.
            for (int i = 0; i < playerListButtons.Count; i++)
            {
                Destroy(playerListButtons[i].gameObject);
            }
            playerListButtons.Clear();

            for (int i = 0; i < PhotonNetwork.otherPlayers.Length; i++)
            {
                PhotonPlayer otherPlayer = PhotonNetwork.otherPlayers[i];
                Button pButton = Instantiate(kickPlayerButton);
                pButton.transform.parent = kickPanel.transform;
                // otherPlayer is declared inside the loop, so each lambda captures its own player
                // and not the last one.
                pButton.onClick.AddListener(() => { PlayerToKick(otherPlayer.name, pButton); });
                PlayerListTextController tc = pButton.GetComponent<PlayerListTextController>();
                tc.SetText(otherPlayer.name);
                playerListButtons.Add(pButton);
            }
        }

        else
        {
            ShowWarning("AlreadyInAVotingProsess");
        }
        
    }

    public void PlayerToKick(string kickedPlayer, Button b)
    {
        kickPanel.SetActive(false);
        ShowWarning("You have voted to kick " + kickedPlayer + " yes. Other players are voting now.");
        // Sent to All, so this client also runs StartKickVote and sets kPlayer, which the later
        // finish broadcast sends.
        pV.RPC("StartKickVote", PhotonTargets.All, kickedPlayer);
        kickTable.SetActive(false);
        inGameMenuPanel.SetActive(false);
        // Only the starter schedules the finisher, so one FinishVotingProcess is broadcast per
        // kick vote.
        Invoke("VotingProcessFinisher", 15);
    }

    public void VotingProcessFinisher()
    {
        pV.RPC("FinishVotingProcess", PhotonTargets.All, kPlayer);
    }

    [RPC]
    public void FinishVotingProcess(string kickedPlayer)
    {
        ShowWarning("Yes Vote: " + yesVote + " No Vote: " + noVote);
        inVotingProcess = false;
        
        // Example: the counts start at 1 and 1. Two yes ballots make 3 to 1 and the player is
        // kicked. With no ballots the count stays 1 to 1, which fails yesVote > 1.
        if (yesVote > 1 && yesVote > noVote)
        {

            // Only the targeted client acts here: it leaves the room, clears its properties and
            // reloads the scene.
            if (PhotonNetwork.player.name == kPlayer)
            {
                PhotonNetwork.LeaveRoom();
                PhotonNetwork.player.allProperties.Clear();
                Application.LoadLevel("gameScene");
                
            }
            ShowWarning(kPlayer + " is kicked");

        }

        else
        {
            ShowWarning("Kicking process is over and " + kPlayer + " isn't kicked");
        }

        kickTable.SetActive(false);

        
    }

    [RPC]
    public void StartKickVote(string kickedPlayer)
    {
        kPlayer = kickedPlayer;
        yesVote = 1;
        noVote = 1;
        kickTable.SetActive(true);
        kVPC.WhoIsKicked(kickedPlayer);
        inVotingProcess = true;

        // The target still runs the resets above but gets no ballot.
        if(PhotonNetwork.player.name == kickedPlayer)
        {
            ShowWarning("Other players are voting to kick you");
            kickTable.SetActive(false);
        }
    }

    public void YesToKick()
    {
        // YesPlus is shared with the restart vote. Which vote it counts toward depends only on
        // which start RPC last reset the counters.
        pV.RPC("YesPlus", PhotonTargets.All);
        kickTable.SetActive(false);
    }

    [RPC]
    public void YesPlus()
    {
        yesVote++;
    }

    public void NoToKick()
    {
        pV.RPC("NoPlus", PhotonTargets.All);
        kickTable.SetActive(false);
    }

    [RPC]
    public void NoPlus()
    {
        noVote++;
    }

	void Update () {
	}

    public void MenuButton()
    {
        inGameMenuPanel.SetActive(true);
    }

    public void CloseKickPanel()
    {
        kickPanel.SetActive(false);
    }

    public void VoteRestartMatch()
    {
        if(!inVotingProcess)
        {
            pV.RPC("VoteRestartRPC", PhotonTargets.All);
            voteRestartPanel.SetActive(false);
            inGameMenuPanel.SetActive(false);
            ShowWarning("Other players are voting to restart match");
            // As with kicks, only the starter schedules the finish broadcast.
            Invoke("FinishRestartVoteProcess", 15);
        }

        else
        {
            ShowWarning("Still in a voting process");
        }
        
    }

    public void FinishRestartVoteProcess()
    { 
        pV.RPC("FinishRestartRPC", PhotonTargets.All);
    }

    [RPC]
    public void FinishRestartRPC()
    {
        voteRestartPanel.SetActive(false);
        inVotingProcess = false;
        // The counts start at 1 and 0. One yes ballot makes 2 to 0, or 2 to 1 if someone also
        // votes no, and either restarts the match. With no ballots the count stays 1 to 0 and
        // fails yesVote > 1.
        if(yesVote>1 && yesVote > noVote)
        {
            // Every client evaluates the result, but only the master client starts the new match.
            if(PhotonNetwork.isMasterClient)
            {
                cS.StartMatchButton();
            }
            ShowWarning("Match is restarted");
        }

        else
        {
            ShowWarning("Voting is over. Match will not restart");
        }

    }

    [RPC]
    public void VoteRestartRPC()
    {
        inVotingProcess = true;
        yesVote = 1;
        noVote = 0;
        
        voteRestartPanel.SetActive(true);
    }

    public void YesToRestart()
    {
        pV.RPC("YesPlus", PhotonTargets.All);
        voteRestartPanel.SetActive(false);
    }

    public void NoToRestart()
    {
        pV.RPC("NoPlus", PhotonTargets.All);
        voteRestartPanel.SetActive(false);
    }
    

}
