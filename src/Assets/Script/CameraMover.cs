using System;
using UnityEngine;
using UnityEngine.UI;

public class CameraMover : MonoBehaviour {
    // THIS SCRIPT BELONGS TO USERS' CAMERA(MAIN CAMERA) 
    /* WHY SCRIPT BELONGS TO CAMERA??? 
     * --> in this game, each player has not physical body but LAGT*/

    //<MARK: Game Objects(USE PUBLIC TO SPECIFY)>
    public GameObject player; //player's LAGT
    public GameObject camera; //each users' camera (include his own audio listener and camera lag script)

    //<MARK: Photon>
    private PhotonView pv;

    //<MARK: Rigidbody>
    private Rigidbody2D rbody;

    //<MARK: MoveUFO>
    private UfoController uController; //UfoController in MoveUFO

    //<MARK: PlayerInfo>
    private string myTeam = string.Empty; //team value of game(not each user!)

    //<MARK: ConnectServer>
    private ConnectServer cS = new ConnectServer();

    //<MARK: Etc>
    private ExitGames.Client.Photon.Hashtable myProperties = new ExitGames.Client.Photon.Hashtable();

    void Start () {
    }

    /// <summary>
    /// Objects named "MoveUFO" and "Canvas" must exist, and camera must be assigned, or these
    /// lookups throw.
    /// </summary>
    void Awake(){
        //<SEARCH COMPONENTS>
        uController = GameObject.Find ("MoveUFO").GetComponent<UfoController> ();
        rbody = camera.GetComponent<Rigidbody2D>();
        cS = (GameObject.Find ("Canvas")).GetComponent <ConnectServer>();
    }

    void Update () {
        // If I divide my body, camera just move to my child body now.(but player object is always one left.)
        if (cS.GetDivided()) {
            player = cS.GetDividedObject ();
        } else { // if I just one body yet,
            player = cS.GetMyObject ();
            if (cS.GetMyObject () == null) { // Right after I divide my body(status: originally one body yet)
                player = cS.GetDividedObject ();
            }
        }
        // Add some physics when you die
        if (cS.GetPlayerStatus () == "dead") {
            rbody.drag = 1.0f;
            // Speed is |x|+|y|: velocity (5,-4) gives 9, so no push is added until it falls below
            // 8.
            if(Math.Abs(rbody.velocity.x) + Math.Abs(rbody.velocity.y) < 8){
                // The int cast truncates each delta toward zero, so a delta of 0.9 adds no force.
                rbody.AddForce (new Vector2 ((int)uController.GetDeltaX() * 100 * Time.deltaTime, (int)uController.GetDeltaY() * 100 * Time.deltaTime));
            }
        }
        // Camera follow player's LAGT
        if (player != null) {
            // z stays fixed at -4.1 to keep the camera's depth.
            camera.transform.position = new Vector3 (player.transform.position.x, player.transform.position.y, -4.1f);
        }
    }
    void OnMouseOver () {
    }
}
