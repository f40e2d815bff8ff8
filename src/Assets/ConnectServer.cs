/*
 * Runs the lobby and round flow of a Photon team match between terrorist ("t") and counter ("ct")
 * cells. After the lobby is joined, room buttons guarded by an ad-ticket check lead into a room
 * where the player starts as a spectator, picks a team through TeamSelect, and is spawned as a
 * networked player object. The master client keeps scores and the "WarmUp"/"Started" status in
 * room custom properties, counts living players from player custom properties, and moves every
 * client on through the StartRoundRPC, EndRound, AddScore and FinishMatch RPCs. Update also lets
 * the local player split its object into two halves that share health.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;



public class ConnectServer  : MonoBehaviour {
    /// <summary>
    /// Passed to ConnectUsingSettings as the game version; Photon only puts clients that connect
    /// with the same version string together.
    /// </summary>
    const string VERSION = "v.0.0.4";
   /// <summary>
   /// Loop flag for the spawn-point search in TeamSelect; the loop sets it true and sets it back to
   /// false when the drawn point is already held by another player.
   /// </summary>
   private  bool foundSpawnPointFlag= false;
    public GameObject mapCam,gun;
    /// <summary>
    /// PhotonView on this GameObject; every RPC in this class is sent through it.
    /// </summary>
    PhotonView pv;

    private GameObject myObject;

    public GameObject canvas;
   
    /// <summary>
    /// MatchController of the object in myObject, used to read and set health; Update switches to
    /// mControllerDivided when pV is empty and a divided object still exists.
    /// </summary>
    MatchController mController;
    MatchController mControllerDivided;

    int playerHealth;

    string playerStatus;

    public Text healthText;

    public InputField nickField;

    string nickName;
    
    BuyMenuController bMenuController = new BuyMenuController();

    AdManager adsHandler = new AdManager();

    float roundTime;

    /// <summary>
    /// PhotonView of the spawned player object, not of this manager; Update handles split input
    /// only while it is non-null and owned locally.
    /// </summary>
    PhotonView pV;

    public  Button roomListPrefab;

    List<Button> roomListButtons = new List<Button> ();

    public GameObject roomListPanel;

    /// <summary>
    /// Eight slots, matching the eight-player cap set in CreateRoomButton; PlayerCountRPC fills
    /// them in playerList order.
    /// </summary>
    ExitGames.Client.Photon.Hashtable[] playerProperties = new ExitGames.Client.Photon.Hashtable[8];

    ExitGames.Client.Photon.Hashtable myProperties = new ExitGames.Client.Photon.Hashtable();

    /// <summary>
    /// True while a round timer runs, from StartRoundRPC until EndRound or FinishMatch.
    /// </summary>
    bool roundStart = false;

    public Text roundTimerText, winnerText;

    public GameObject[] spawnPoints = new GameObject[8];
    
    string winner, roomName;

    /// <summary>
    /// Static, so the value is shared by every instance; Start sets "Spectator" and the team
    /// buttons set "Terrorist" or "Counter", which choose the prefab in Spawn and Update. These
    /// tags differ from the "t"/"ct" values stored in the "team" player property.
    /// </summary>
    static string teamTag = "Terrorist";

    public InputField roomNameField;

    public GameObject matchPanel;

    int ctScore, tScore;

    ExitGames.Client.Photon.Hashtable roomProperties;

    public GameObject shoppingCart, skinSelectionPanel;
    
    public Text ctScoreText, tScoreText, warningText;

    public GameObject teamSelectionButtons;

    bool roundOverFlag = false;

    public Sprite[] eatenGraphics;

    /// <summary>
    /// Static flag for whether the local player is currently split into myObject and dividedObject;
    /// Spawn clears it.
    /// </summary>
    static bool isDivided;

    GameObject dividedObject;

    PhotonView dividedPV;

    Rigidbody2D forceAdder;

    Vector3 newScale;

    public GameObject killUIObject;

    public GameObject killUIPanel;

    /// <summary>
    /// Consecutive round wins by the current winner; SetWinner computes it on the master and
    /// AddScore copies it to all clients, where it raises the payout of the other players.
    /// </summary>
    int winRow;

    string lastWinner;

    public GameObject quitPanel;

    bool quitMenuFlag;

    GameObject tempCameraMap;

    public GameObject movementPanel;
    
    public GameObject godCamera;

    Camera camera;
    
    SplitButton splitButton;

    string roomStatus;

    public GameObject startMatchButton;

    public GameObject bugReportMenu;

    /// <summary>
    /// Raised for one second at each round start by StartRoundRPC and read through
    /// GetDestroyBullet.
    /// </summary>
    bool destroyBullet;

    int numberOfTerrorists, numberOfCounters;

    public Text totalPlayerText;

    public Text connectingText;

    

    /// <summary>
    /// Quits the whole application when paused inside a room; outside a room a pause does nothing.
    /// </summary>
    private void OnApplicationPause()
    {
        if(PhotonNetwork.inRoom)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Only the master recounts teams, passing false so OnlinePlayersAndTeams treats this as a
    /// departure that may force warm-up or end the round.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        ShowError(otherPlayer.name + " is disconnected");

        if(PhotonNetwork.isMasterClient)
        {
            OnlinePlayersAndTeams(false);
        }
    }

    void OnPhotonPlayerConnected(PhotonPlayer connectedPlayer)
    {
        ShowError(connectedPlayer.name + " is connected");
    }

    void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        
    }

    void Start()
    {
        camera = godCamera.GetComponent<Camera>();
        destroyBullet = false;
        roomName = string.Empty;
        // The local player counts as a spectator until a team button is pressed.
        teamTag = "Spectator";
        pv = GetComponent<PhotonView>();
        Application.runInBackground = false;
        winnerText.enabled = false;
        tScoreText.enabled = false;
        ctScoreText.enabled = false;
       
        PhotonNetwork.sendRate = 20;
        
        // Connecting is asynchronous; the result arrives through Photon callbacks such as
        // OnJoinedLobby or OnFailedToConnectToPhoton.
        PhotonNetwork.ConnectUsingSettings(VERSION);

        

        

        shoppingCart.SetActive(false);

        // The BuyMenuController and AdManager created in the field initializers are replaced by
        // the components on this GameObject and on the object named "AdsObject".
        bMenuController = GetComponent<BuyMenuController>();

        roundOverFlag = false;

        adsHandler = GameObject.Find("AdsObject").GetComponent<AdManager>();

        roomStatus = string.Empty;

        
    }

    /// <summary>
    /// Broadcasts a kill to every client, including this one.
    /// </summary>
    public void KillerUI(string killerName ,string deadName, int weaponNumber)
    {
        pv.RPC("KillerUIRPC", PhotonTargets.All, killerName, deadName,weaponNumber);
    }
    
    [RPC]
    void KillerUIRPC(string killerName, string deadName, int weaponNumber)
    {
        // Kills are matched by player name, so the unique names set by SaveNickName decide who
        // receives the 300 money and whose health text is set to 0.
        if(PhotonNetwork.player.name == killerName)
        {
            bMenuController.AddMoney(300);
        }

        if(PhotonNetwork.player.name == deadName)
        {
            healthText.text = 0 + string.Empty;
        }
        Debug.Log("UI olusmali");
        GameObject newKillUIObject = Instantiate(killUIObject);
        newKillUIObject.transform.parent = killUIPanel.transform;
        DestroyKillObject dObject = newKillUIObject.GetComponent<DestroyKillObject>();
        dObject.SetKillerName(killerName);
        dObject.SetDeadName(deadName);
        Debug.Log(weaponNumber);
        // weaponNumber indexes eatenGraphics directly, so senders must pass an index inside that
        // array.
        dObject.SetKillWeapon(eatenGraphics[weaponNumber]);
    }

    /// <summary>
    /// Puts every client back into warm-up: the master resets room scores and status, then each
    /// client makes spawn objects 0 and 7 solid (non-trigger colliders) on the "Counter" and
    /// "Terrorist" layers, the reverse of what RestartMatch and OnJoinedRoom do for a started
    /// match.
    /// </summary>
    [RPC]
    void ActivateWarmUpMode()
    {
        if (PhotonNetwork.isMasterClient)
        {
            roomProperties["CTScore"] = 0; roomProperties["TScore"] = 0;
            roomProperties["status"] = "WarmUp";
            PhotonNetwork.room.SetCustomProperties(roomProperties);
        }

        spawnPoints[0].layer = LayerMask.NameToLayer("Counter");
        spawnPoints[7].layer = LayerMask.NameToLayer("Terrorist");

        BoxCollider2D collider = spawnPoints[0].GetComponent<BoxCollider2D>();
        collider.isTrigger = false;

        collider = spawnPoints[7].GetComponent<BoxCollider2D>();
        collider.isTrigger = false;

        roomStatus = "WarmUp";

        ctScore = 0; tScore = 0; roundStart = false; winner = "s"; myProperties = PhotonNetwork.player.allProperties; winRow = 0;

        bMenuController.SetMoney(800);


        myProperties["status"] = "dead";
        playerStatus = "dead";
        myProperties["kill"] = 0;
        myProperties["death"] = 0;

        // Players keep their team, get 800 money and their team's starting weapon (4 for "t", 6
        // for "ct"), and respawn at once, since warm-up has no round start.
        if(myProperties["team"].ToString() == "t")
        {
            bMenuController.SetWeapon(4);
        }
        else if(myProperties["team"].ToString() == "ct")
        {
            bMenuController.SetWeapon(6);
        }
        PhotonNetwork.player.SetCustomProperties(myProperties);
        Spawn();
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown follows real
    /// time.
    /// </summary>
    void FixedUpdate()
    {
        if (roundStart)
        {
            roundTime -= Time.deltaTime;

            // Minutes and seconds are not zero-padded: 125.7 seconds shows as "2:5".
            roundTimerText.text = (int)(roundTime / 60) + ":" + (int)(roundTime % 60);
        }

        // Only the master ends an expired round, sending "d", which EndRound shows as a draw.
        if(roundTime <= 0 && roundStart && PhotonNetwork.isMasterClient)
        {
            pv.RPC("EndRound", PhotonTargets.All, "d");
        }

        // During warm-up the label shows "Warm Up" instead of a countdown.
        if(roomStatus == "WarmUp")
        {
            roundTimerText.text = "Warm Up";
        }
    }

    /// <summary>
    /// Leaves the room, clears the local player's custom properties, and reloads "gameScene" to
    /// reset the scene.
    /// </summary>
    public void QuitYesButton()
    {
        PhotonNetwork.LeaveRoom();

        PhotonNetwork.player.allProperties.Clear();
        Application.LoadLevel("gameScene");
    }

    public void QuitNoButton()
    {
        quitPanel.SetActive(false);
        quitMenuFlag = false;
    }
    
    void OnLeftRoom()
    {
        canvas.SetActive(true);
    }

    /// <summary>
    /// Toggles the quit panel with Escape and, for the locally owned player object, handles
    /// splitting, the scaling and tether of the two halves, and the health display.
    /// </summary>
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (PhotonNetwork.inRoom)
            {
                quitMenuFlag = !quitMenuFlag;

                quitPanel.SetActive(quitMenuFlag);
            }

        }
        if (PhotonNetwork.inRoom)
        {
            // When the main object is gone but the split half remains, the half's PhotonView and
            // MatchController become the current ones.
            if (pV == null && dividedObject != null)
            {
                pV = dividedPV;
                mController = mControllerDivided;
            }
            if (pV != null)
            {
                if (pV.isMine)
                {
                    if (!isDivided)
                    {
                        if (splitButton.GetSplit())
                        {
                            // Splitting needs at least 100 health, which is then halved between
                            // the two objects, so 140 becomes 70 and 70 and the HUD shows their
                            // sum.
                            if (mController.GetHealth() >= 100)
                            {
                                isDivided = true;
                                splitButton.SetSplit();
                                if (teamTag == "Terrorist")
                                {
                                    // The copy appears at the main object's position, moves 0.5
                                    // units right, starts at zero scale and is pushed with a force
                                    // of 7000 along its right axis.
                                    dividedObject = PhotonNetwork.Instantiate("PlayerObject", myObject.transform.position, myObject.transform.rotation, 0);
                                }
                                else if (teamTag == "Counter")
                                {
                                    dividedObject = PhotonNetwork.Instantiate("PlayerObject2", myObject.transform.position, myObject.transform.rotation, 0);
                                }

                                dividedObject.transform.Translate(Vector3.right * 0.5f);

                                dividedObject.transform.localScale = Vector3.zero;

                                mControllerDivided = dividedObject.GetComponent<MatchController>();

                                forceAdder = dividedObject.GetComponent<Rigidbody2D>();
                                forceAdder.AddForce(dividedObject.transform.right * 7000);

                                mControllerDivided.SetAll(mController.GetHealth() / 2);
                                mController.SetAll(mController.GetHealth() / 2);

                                // Both halves lerp toward half the main object's scale at the
                                // moment of the split, by a factor of 20 * deltaTime per frame.
                                newScale = new Vector3(myObject.transform.localScale.x / 2, myObject.transform.localScale.y / 2, 0);



                                dividedPV = dividedObject.GetComponent<PhotonView>();
                            }
                        }
                    }

                    if (isDivided)
                    {
                        myObject.transform.localScale = Vector3.Lerp(myObject.transform.localScale, newScale, 20 * Time.deltaTime);
                        dividedObject.transform.localScale = Vector3.Lerp(dividedObject.transform.localScale, newScale, 20 * Time.deltaTime);

                        // Once the halves are more than 3 units apart, the copy is pulled back
                        // toward the main object with a force that grows with the distance.
                        if (Vector3.Distance(myObject.transform.position, dividedObject.transform.position) > 3)
                        {
                            forceAdder.AddForce((myObject.transform.position - dividedObject.transform.position) * 400 * Time.smoothDeltaTime);
                        }

                        healthText.text = (mController.GetHealth() + mControllerDivided.GetHealth()).ToString();
                    }
                    else
                    {
                        healthText.text = mController.GetHealth().ToString();

                        // If the main object is destroyed while not divided, the surviving half
                        // becomes myObject.
                        if (myObject == null && dividedObject != null)
                        {
                            myObject = dividedObject;
                            Debug.Log("Exchanged");
                        }
                    }
                }
            }
        }
    }


    public void BugReportButton()
    {
        bugReportMenu.SetActive(true);
    }
    /// <summary>
    /// Called when JoinRandomRoom finds no open room.
    /// </summary>
    void OnPhotonRandomJoinFailed ()
    {
        ShowError ("There is no room avilable. You may create room and wait for other players");
    }

    /// <summary>
    /// Rebuilds the room list on every update: the old buttons are destroyed and one button is
    /// created for each RoomInfo.
    /// </summary>
    void OnReceivedRoomListUpdate ()
    {
        for (int i = 0; i < roomListButtons.Count; i++) 
        {
            Destroy (roomListButtons [i].gameObject);
        }

        roomListButtons.Clear ();
        Debug.Log("List Updated");

        for (int i = 0; i < PhotonNetwork.GetRoomList().Length; i++)
        {
            Debug.Log(PhotonNetwork.GetRoomList()[i].name);
            Button newRoomButton = Instantiate(roomListPrefab);
            newRoomButton.transform.parent = roomListPanel.transform;
            RoomInfo roomInfo = PhotonNetwork.GetRoomList()[i];

          
            
            // roomInfo and newRoomButton are declared inside the loop body, so each listener
            // captures its own room and button, not the last ones.
            newRoomButton.onClick.AddListener(() => RoomToConnect(roomInfo.name,newRoomButton));
            RoomListTextController nRoot = newRoomButton.GetComponent<RoomListTextController>();
            
            nRoot.SetRoomName(roomInfo.name);
            nRoot.SetNumberOfPlayersInRoom(roomInfo.playerCount);
            roomListButtons.Add(newRoomButton);
        }

        
    }

    public void SkinSelectionMenuButton()
    {
        canvas.SetActive(false);
        skinSelectionPanel.SetActive(true);
    }

    /// <summary>
    /// Refreshes the lobby player count every 5 seconds through Invoke and stops once the client is
    /// in a room.
    /// </summary>
    void UpdateConnectedPlayerNumber()
    {
        totalPlayerText.text = "Players In Lobby: " + PhotonNetwork.countOfPlayersOnMaster; 

        if(!PhotonNetwork.inRoom)
        {
            Invoke("UpdateConnectedPlayerNumber", 5);
        }
    }

    /// <summary>
    /// Restores the nickname saved under the PlayerPrefs key "nick" by OnJoinedRoom.
    /// </summary>
    void OnJoinedLobby()
    {
        PhotonNetwork.playerName = "Player";
        canvas.SetActive(true);

        UpdateConnectedPlayerNumber();
        Debug.Log("Joined");
        nickField.text = PlayerPrefs.GetString("nick");
        connectingText.enabled = false;

    }

    

    void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        connectingText.text = "Connection Failed. Please check your internet connection or try again later";
    }

    void OnConnectionFail(DisconnectCause cause)
    {
        connectingText.text = "Connection Failed. Please check your internet connection or try again later";
    }

    /// <summary>
    /// Joining and creating rooms all require a positive ticket count from AdManager; the result
    /// arrives in OnJoinedRoom or OnPhotonRandomJoinFailed.
    /// </summary>
    public void RandomJoinRoom ()
    {
        if (adsHandler.GetGameTicket() > 0)
        {
            PhotonNetwork.JoinRandomRoom();
        } 
        else
        {
            ShowError("You don't have a ticket. Click the Earn Ticket Button");
        }   
    }

    /// <summary>
    /// roomName is set only by RoomToConnect when a listed room button is clicked.
    /// </summary>
    public void JoinRoomButton()
    {
        if (adsHandler.GetGameTicket() > 0)
        {
            if (roomName != string.Empty)
            {
                PhotonNetwork.JoinRoom(roomName);
            }
            else
            {
                ShowError("Select or Create a Room  !");
            }
        } 
        else
        {
            ShowError("You don't have a ticket. Click the Earn Ticket Button");
        }
    }

    public void CreateRoomButton()
    {
        if (adsHandler.GetGameTicket() > 0)
        {
            // Rooms are listed in the lobby and capped at eight players, matching the eight spawn
            // points and playerProperties slots.
            RoomOptions nOptions = new RoomOptions() {isVisible = true, maxPlayers = 8};
                PhotonNetwork.CreateRoom(roomNameField.text, nOptions, TypedLobby.Default);
        }
        else
        {
            ShowError("You don't have a ticket. Click the Earn Ticket Button");
        }
    }
    
    /// <summary>
    /// Stores the chosen name for JoinRoomButton, grays every listed button and marks the clicked
    /// one green.
    /// </summary>
    public void RoomToConnect (string roomNameToConnect, Button b)
    {
        roomName = roomNameToConnect;
        Image nImage = b.GetComponent<Image>();

        for (int i = 0; i < roomListButtons.Count; i++)
        {
            Image sonImage = roomListButtons[i].GetComponent<Image>();
            sonImage.color = Color.gray;
        }

        nImage.color = Color.green;
        
    }

    /// <summary>
    /// Switches from the lobby UI to the match UI, passes -1 to AdManager.SetGameTicket, and takes
    /// over the room's score and status.
    /// </summary>
    void OnJoinedRoom ()
    {
        camera.enabled = false;
        godCamera.SetActive(false);
        movementPanel.SetActive(true);
        roundTimerText.enabled = true;
        tScoreText.enabled = true;
        ctScoreText.enabled = true;
        canvas.SetActive(false);
        tempCameraMap = Instantiate(mapCam);
        
        teamSelectionButtons.SetActive(true);

        matchPanel.SetActive(true);
        splitButton = GameObject.Find("SplitButton").GetComponent<SplitButton>();
        playerStatus = "dead";
        

        adsHandler.SetGameTicket(-1);

        destroyBullet = false;

        roomProperties = PhotonNetwork.room.customProperties;

       

        if (!PhotonNetwork.isNonMasterClientInRoom)
        {
            ShowError("You are master client");

        }

        // The first client in a new room finds no scores and writes zero scores and "WarmUp";
        // later clients read the stored scores and status instead.
        if (roomProperties["CTScore"] != null && roomProperties["TScore"] != null)
        {
            tScore = int.Parse(roomProperties["TScore"].ToString());
            ctScore = int.Parse(roomProperties["CTScore"].ToString());
            roomStatus = roomProperties["status"].ToString();
        }
        else
        {
            roomProperties["CTScore"] = 0;roomProperties["TScore"] = 0;
            roomProperties["status"] = "WarmUp";roomStatus = "WarmUp";
            PhotonNetwork.room.SetCustomProperties(roomProperties);
        }

        // A client joining a started match applies RestartMatch's change to spawn objects 0 and 7
        // (Default layer, trigger colliders), because that RPC ran before it arrived.
        if (roomProperties["status"].ToString() == "Started")
        {
            spawnPoints[0].layer = LayerMask.NameToLayer("Default");
            spawnPoints[7].layer = LayerMask.NameToLayer("Default");

            BoxCollider2D collider = spawnPoints[0].GetComponent<BoxCollider2D>();
            collider.isTrigger = true;

            collider = spawnPoints[7].GetComponent<BoxCollider2D>();
            collider.isTrigger = true;
        }
        ctScoreText.text = "CT Cells: " + ctScore;
        tScoreText.text = "Terrorist Cells: " + tScore;

        

        Debug.Log("Room joined");


        // The new player starts dead, as "spectator", with zero kills and deaths, so team counts
        // and PlayerCountRPC's alive count leave it out until a team is chosen.
        myProperties["status"] = "dead";
        playerStatus = "dead";
        myProperties["kill"] = 0;
        myProperties["death"] = 0;
        myProperties["team"] = "spectator";

        PhotonNetwork.SetPlayerCustomProperties(myProperties);
        nickName = nickField.text;


        // The nickname is saved before SaveNickName may add a suffix, so the stored value stays
        // the plain name.
        PlayerPrefs.SetString("nick", nickName);
       
        PhotonNetwork.playerName = nickName;

        SaveNickName(PhotonNetwork.player.name);
    }

    /// <summary>
    /// Makes the local name unique in the room: each clash renames the player to nName plus "(n)"
    /// and restarts the scan with i = -1, so the new name is checked against every player. With
    /// "Bob" and "Bob(1)" present, a new "Bob" becomes "Bob(1)", clashes again and ends as
    /// "Bob(2)".
    /// </summary>
    void SaveNickName(string nName)
    {
        int trialNumber = 1;

        for (int i = 0; i < PhotonNetwork.otherPlayers.Length; i++)
        {
            if(PhotonNetwork.player.name.ToString() == PhotonNetwork.otherPlayers[i].name.ToString())
            {
                PhotonNetwork.playerName = nName + '(' + trialNumber + ')';
                i = -1;trialNumber++;
            }
        }
    }

    /// <summary>
    /// Both team buttons hide the selection and call TeamSelect, which shows it again when the
    /// chosen side is larger; the weapon set afterwards is 4 for terrorists and 6 for counters.
    /// </summary>
    public void TerrorButton()
    {
        teamTag = "Terrorist";
        teamSelectionButtons.SetActive(false);
        TeamSelect();
        bMenuController.SetWeapon(4);
    }

    public void CounterButton()
    {
        teamTag = "Counter";
        teamSelectionButtons.SetActive(false);
        TeamSelect();
        bMenuController.SetWeapon(6);
    }

    public void ConnectButton()
    {

    }

    public string GetTag()
    {
        return teamTag;
    }

    /// <summary>
    /// Only the master may start a round; the RPC runs on every client, including the master.
    /// </summary>
    public void StartRound ()
    {
        if(!PhotonNetwork.isNonMasterClientInRoom)
        {
            pv.RPC("StartRoundRPC", PhotonTargets.All);
        }
    }
    
    /// <summary>
    /// The master resends the remaining time every 5 seconds while a round runs, and the chain
    /// stops once roundStart is false.
    /// </summary>
    public void SyncTime ()
    {
        if (!PhotonNetwork.isNonMasterClientInRoom && roundStart)
        {
            pv.RPC("SyncTimeRPC", PhotonTargets.Others, roundTime);
            Invoke ("SyncTime", 5);
        }
    }

    /// <summary>
    /// Subtracts the ping, converted from milliseconds to seconds: 90 seconds with a 100 ms ping
    /// becomes 89.9.
    /// </summary>
    [RPC]
    public void SyncTimeRPC (float realTime)
    {
        roundTime = realTime - (0.001f * PhotonNetwork.GetPing());
    }

    /// <summary>
    /// Replaces the local player's network objects with a fresh one at 100 health. Spectators are
    /// skipped, the old main and split objects are destroyed, the "status" property is set to
    /// "alive", bullets are refilled, and the prefab chosen by teamTag is placed at the spawn point
    /// stored in the "spawn" property.
    /// </summary>
    public void Spawn()
    {
        if (PhotonNetwork.player.allProperties["team"].ToString() == "spectator")
        {
            return;
        }
        
        if (dividedObject != null)
        {
            PhotonNetwork.Destroy(dividedPV.gameObject);
        }

        if(myObject != null)
        {
            PhotonNetwork.Destroy(pV.gameObject);
        }

        playerStatus = "alive";

        myProperties = PhotonNetwork.player.allProperties;
        myProperties["status"] = "alive";

        PhotonNetwork.SetPlayerCustomProperties(myProperties);

        


        bMenuController.MakeBulletsFull();

        isDivided = false;

        if (teamTag == "Terrorist")
        {
            // The "spawn" index comes from TeamSelect: 0–3 for terrorists and 4–7 for counters.
            myObject = PhotonNetwork.Instantiate("PlayerObject", spawnPoints[int.Parse(myProperties["spawn"].ToString())].transform.position, new Quaternion(0, 0, 0, 0), 0);
        }
        else if(teamTag == "Counter")
        {
            myObject = PhotonNetwork.Instantiate("PlayerObject2", spawnPoints[int.Parse(myProperties["spawn"].ToString())].transform.position, new Quaternion(0, 0, 0, 0), 0);
        }

        
        mController = myObject.GetComponent<MatchController>();

        pV = myObject.GetComponent<PhotonView>();
        mController.SetAll(100);
        healthText.text = mController.GetHealth().ToString();


    }

    /// <summary>
    /// Starts a 120-second round on every client: destroyBullet is raised for one second, the
    /// player respawns, and on the master SyncTime begins resending the timer.
    /// </summary>
    [RPC]
    public  void StartRoundRPC ()
    {
        destroyBullet = true;
        Invoke("MakeDestroyBulletFalse", 1);

        
            Spawn();


        


        roundTime = 120;
        roundStart = true;
        SyncTime();
    }

    public bool GetDestroyBullet()
    {
        return destroyBullet;
    }

    void MakeDestroyBulletFalse()
    {
        destroyBullet = false;
    }
    /// <summary>
    /// Shows the result ("t", "ct", or a draw for anything else), stops the timer, and after 6
    /// seconds InvokedEndRound starts the next round.
    /// </summary>
    [RPC]
    public void EndRound (string w)
    {
        roundTime = 0;
        winnerText.enabled = true;

        if (w == "t")
        {
            winnerText.text = "Terrorist Cells Win";
        }
        else if(w == "ct")
        {
            winnerText.text = "Counter Terrorist Cells Win";
        }
        else
        {
            winnerText.text = "Round Draw";
        }

        roundStart = false;
        

       

        
        
        Invoke("InvokedEndRound", 6);
    }

    /// <summary>
    /// Clears roundOverFlag so SetWinner can score the next round, then only the master sends the
    /// next StartRoundRPC.
    /// </summary>
    public void InvokedEndRound ()
    {
        roundOverFlag = false;

                    
            winnerText.enabled = false;

            if (!PhotonNetwork.isNonMasterClientInRoom )
            {
                pv.RPC("StartRoundRPC", PhotonTargets.All);
            }
    }

    /// <summary>
    /// Master-only scoring, at most once per running round because of roundOverFlag. If "t" won the
    /// last round and wins again, winRow goes from 1 to 2, while a change of winner resets it to 1.
    /// Scores go to all clients through AddScore and into room properties, where late joiners read
    /// them in OnJoinedRoom.
    /// </summary>
    public void SetWinner(string w)
    {
        if (!PhotonNetwork.isNonMasterClientInRoom && !roundOverFlag && roundStart)
        {
            roundOverFlag = true;

            if (w == "t")
            {
                tScore++;
                winner = "t";
            }
            else if(w == "ct")
            {
                ctScore++;
                winner = "ct";
            }


            if(winner != lastWinner)
            {
                winRow = 1;                
            }
            else
            {
                winRow++;
                
            }

            
            

            pv.RPC("AddScore", PhotonTargets.All, tScore, ctScore, winner,winRow);
            roomProperties["CTScore"] = ctScore;
            roomProperties["TScore"] = tScore;
            PhotonNetwork.room.SetCustomProperties(roomProperties);

            // The match ends when either side reaches 8 round wins; below that, the round ends
            // normally.
            if (ctScore < 8 && tScore < 8)
            {
                

                pv.RPC("EndRound", PhotonTargets.All, w);
            }
            else
            {
                
                pv.RPC("FinishMatch", PhotonTargets.All, w);
            }
        }
    }

    /// <summary>
    /// Hidden at once so the button cannot send RestartMatch twice; OnlinePlayersAndTeams shows it
    /// again.
    /// </summary>
    public void StartMatchButton()
    {
        startMatchButton.SetActive(false);
        pv.RPC("RestartMatch", PhotonTargets.All);
    }
    /// <summary>
    /// Begins a scored match on all clients: the master writes zero scores and "Started", and each
    /// client turns spawn objects 0 and 7 into Default-layer triggers, resets money to 800, scores
    /// and kill/death stats, and marks itself dead before the master starts the first round.
    /// </summary>
    [RPC]
    public void RestartMatch()
    {

        if (PhotonNetwork.isMasterClient)
        {
            roomProperties["CTScore"] = 0; roomProperties["TScore"] = 0;
            roomProperties["status"] = "Started";
            PhotonNetwork.room.SetCustomProperties(roomProperties);
        }

        spawnPoints[0].layer = LayerMask.NameToLayer("Default");
        spawnPoints[7].layer = LayerMask.NameToLayer("Default");

        BoxCollider2D collider = spawnPoints[0].GetComponent<BoxCollider2D>();
        collider.isTrigger = true;

        collider = spawnPoints[7].GetComponent<BoxCollider2D>();
        collider.isTrigger = true;

        myProperties = PhotonNetwork.player.allProperties;
        // Any team value other than "t", including "spectator", gets weapon 6.
        if (myProperties["team"].ToString() == "t")
        {
            bMenuController.SetWeapon(4);
        }
        else
        {
            bMenuController.SetWeapon(6);
        }

        roomStatus = "Started";

        ctScore = 0; tScore = 0; winner = "s"; winRow = 0;

        bMenuController.SetMoney(800);

        myProperties = PhotonNetwork.player.allProperties;
        ctScoreText.text = "CT Cells: " + ctScore;
        tScoreText.text = "Terrorist Cells: " + tScore;

        myProperties["status"] = "dead";
        playerStatus = "dead";
        myProperties["kill"] = 0;
        myProperties["death"] = 0;

        PhotonNetwork.player.SetCustomProperties(myProperties);

        if (PhotonNetwork.isMasterClient)
        {
            pv.RPC("StartRoundRPC", PhotonTargets.All);
        }
    }
    /// <summary>
    /// Copies the master's scores and streak to every client and pays the round reward: 3500 to
    /// members of the winning team, and 900 plus 500 per streak win to everyone else, so a streak
    /// of 2 pays 1900. lastWinner set here is what the next SetWinner compares against.
    /// </summary>
    [RPC]
    public void AddScore(int tS, int ctS, string winnerWho, int numberOfWinRow)
    {

            winner = winnerWho;
            lastWinner = winner;
        winRow = numberOfWinRow;
        

            tScore = tS;
            ctScore = ctS;
            ctScoreText.text = "CT Cells: " + ctS;
            tScoreText.text = "Terrorist Cells: " + tS;

        

            if(teamTag == "Terrorist" && winner == "t")
            {
                bMenuController.AddMoney(3500);
            }
            else if (teamTag == "Counter" && winner == "ct")
            {
                bMenuController.AddMoney(3500);
            }
            else
            {
                bMenuController.AddMoney(900 + numberOfWinRow*500);
            }
    }
    /// <summary>
    /// Ends the match: shows the winner, removes the local player objects, opens the ListMaker
    /// score view, and returns to the menu through QuitToLobby after 12 seconds.
    /// </summary>
    [RPC]
    public void FinishMatch(string w)   
    {
        roundTime = 0;
        winnerText.enabled = true;

        if (w == "t")
        {
            winnerText.text = "Terrorist Cells Win";
        }
        else if (w == "ct")
        {
            winnerText.text = "Counter Terrorist Cells Win";
        }

        roundStart = false;
        

        if (dividedObject != null)
        {
            PhotonNetwork.Destroy(dividedPV.gameObject);
        }

        if(myObject != null)
        {
            PhotonNetwork.Destroy(pV.gameObject);
        }

        ListMaker listMaker = GetComponent<ListMaker>();
        listMaker.ScoreButton();

        Invoke("QuitToLobby", 12);





    }

    public void QuitToLobby()
    {
        InGameMenuController menuController = GetComponent<InGameMenuController>();

        menuController.QuitToMenu();

    }
    
    /// <summary>
    /// Counts players whose "team" is "t" or "ct" and refuses a choice that joins the larger side:
    /// with 2 "t" and 1 "ct", Terrorist is refused, and with equal counts either side is allowed.
    /// On success it stores "team" and "spawn", asks the master to recount, and spawns at once
    /// during warm-up; in a started match the spawn waits for StartRoundRPC.
    /// </summary>
    public bool TeamSelect()
    {
        bool returnValue = false;

        int terroristNumber = 0, counterNumber = 0;

        for(int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if(PhotonNetwork.playerList[i].allProperties["team"].ToString() == "t")
            {
                terroristNumber++;
            }
            else if (PhotonNetwork.playerList[i].allProperties["team"].ToString() == "ct")
            {
                counterNumber++;
            }
        }

        if(terroristNumber > counterNumber && teamTag == "Terrorist")
        {
            returnValue = false;
            teamSelectionButtons.SetActive(true);
            ShowError ("There are too much terrorist cells");
        }
        else if(counterNumber > terroristNumber && teamTag == "Counter")
        {
            returnValue = false;
            teamSelectionButtons.SetActive(true);
            ShowError("There are too much counter cells");
        }
        else
        {
            // With more than one player reported by Photon, random points are drawn in the team's
            // range (Random.Range excludes its upper bound) until no other player holds the same
            // index.
            if (PhotonNetwork.countOfPlayers > 1)
            {
                Debug.Log("buyuktur");

                while (!foundSpawnPointFlag)
                {
                    foundSpawnPointFlag = true;
                    if (teamTag == "Terrorist")
                    {
                        myProperties["spawn"] = Random.Range(0, 4).ToString();
                        myProperties["team"] = "t";
                    }
                    else
                    {
                        myProperties["spawn"] = Random.Range(4, 8).ToString();
                        myProperties["team"] = "ct";
                    }

                    for (int i = 0; i < PhotonNetwork.otherPlayers.Length; i++)
                    {
                        if (PhotonNetwork.otherPlayers[i].allProperties["spawn"] != null)
                        {
                            if (myProperties["spawn"].ToString() == PhotonNetwork.otherPlayers[i].allProperties["spawn"].ToString())
                            {
                                foundSpawnPointFlag= false;         
                                break;
                            }
                        }
                    }
                }
                
                PhotonNetwork.SetPlayerCustomProperties(myProperties);
            }

            else
            {              

                // A lone player takes the first point of its team's range.
                if (teamTag == "Terrorist")
                {
                    myProperties["spawn"] = "0";
                    myProperties["team"] = "t";
                }
                else
                {
                    myProperties["spawn"] = "4";
                    myProperties["team"] = "ct";
                }
               
                PhotonNetwork.SetPlayerCustomProperties(myProperties);

            }

            myProperties["status"] = "dead";
            playerStatus = "dead";

            returnValue = true;

            // The master's recount decides whether the start button can appear.
            pv.RPC("OnlinePlayersAndTeams", PhotonTargets.MasterClient, true);

            roomProperties = PhotonNetwork.room.customProperties;

            if (roomProperties["status"].ToString() == "WarmUp")
            {
                Spawn();
            }

        }

        return returnValue;
    }

    public void PlayerCount()
    {
        pv.RPC("PlayerCountRPC", PhotonTargets.MasterClient);
    }


    /// <summary>
    /// Master-side recount of team sizes. After a team choice (true) during warm-up, it shows the
    /// start button once both sides have players; after a disconnect (false) it hides the button
    /// during warm-up or, in a started match, either forces warm-up when a side is empty or checks
    /// for a round winner.
    /// </summary>
    [RPC]
    public void OnlinePlayersAndTeams (bool isConnected)
    {
        numberOfCounters = 0;numberOfTerrorists = 0;

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].allProperties["team"].ToString() == "t")
            {
                numberOfTerrorists++;
            }
            else if (PhotonNetwork.playerList[i].allProperties["team"].ToString() == "ct")
            {
                numberOfCounters++;
            }
        }

        if (isConnected)
        {
            // Reads the live room property rather than roomStatus, so the decision follows the
            // status the master last stored.
            if (PhotonNetwork.room.customProperties["status"].ToString() == "WarmUp")
            {
                if(numberOfTerrorists > 0 && numberOfCounters > 0)
                {
                    startMatchButton.SetActive(true);
                }
            }
        }
        else
        {
            

            if (PhotonNetwork.room.customProperties["status"].ToString() == "WarmUp")
            {
                if(numberOfTerrorists == 0 || numberOfCounters == 0)
                {
                    startMatchButton.SetActive(false);
                }
            }
            else
            {
                if(numberOfTerrorists == 0 || numberOfCounters == 0)
                {
                    pv.RPC("ActivateWarmUpMode", PhotonTargets.All);
                }
                else
                {
                    PlayerCount();
                }
            }
            
        }
    }

    /// <summary>
    /// Runs on the master via PlayerCount: copies every player's properties, counts living members
    /// of each team, and in a started match awards the round to the side that still has players
    /// alive.
    /// </summary>
    [RPC]
    public void PlayerCountRPC()
    {

        int i = 0;
        foreach(PhotonPlayer photonPlayer in PhotonNetwork.playerList)
        {
            // The index follows playerList order; the eight slots match the room cap.
            playerProperties[i] = photonPlayer.allProperties;
            i++;
        }

        int terroristLeft = 0;
        int ctLeft = 0;

        

        for(int j = 0; j < PhotonNetwork.playerList.Length;j++)
        {
            if(playerProperties[j]["status"].ToString() == "alive")
            {
                if(playerProperties[j]["team"].ToString() == "t")
                {
                    terroristLeft++;
                }
                else if (playerProperties[j]["team"].ToString() == "ct")
                {
                    ctLeft++;
                }
            }
        }


        Debug.Log(terroristLeft + " terrorists left");
        Debug.Log(ctLeft + " ct left");

        if (!PhotonNetwork.isNonMasterClientInRoom && PhotonNetwork.room.customProperties["status"].ToString() != "WarmUp")
        {
            // Terrorists are checked first, so when neither side has anyone alive the round goes
            // to "ct".
            if (terroristLeft == 0)
            {
                SetWinner("ct");
            }
            else if (ctLeft == 0)
            {
                SetWinner("t");
            } 
        }

    }

    /// <summary>
    /// Shows a message in warningText for 3 seconds, after which CloseError hides it.
    /// </summary>
    public void ShowError(string errorMessage)
    {
        warningText.enabled = true;
        warningText.text = errorMessage;
        Invoke("CloseError", 3);
    }

    public void CloseError()
    {
        warningText.enabled = false;
    }
    #region GetSet
    public bool GetDivided()
    {
        return isDivided;
    }

    /// <summary>
    /// Lets other components set the static split flag that Update and Spawn read.
    /// </summary>
    public void SetDivided(bool division)
    {
        isDivided = division;
    }

    public void SetShoppingCart (bool shoppingCartActivator)
    {
        shoppingCart.SetActive(shoppingCartActivator);
    }

    public string GetPlayerStatus()
    {
        return playerStatus;
    }

    /// <summary>
    /// Changes only the local playerStatus string, not the "status" player property that
    /// PlayerCountRPC reads.
    /// </summary>
    public void SetPlayerStatus(string pStatus)
    {
        playerStatus = pStatus;
    }
    
    public GameObject GetMyObject()
    {
        return myObject;
    }

    public GameObject GetDividedObject()
    {
        return dividedObject;
    }

    #endregion
}
