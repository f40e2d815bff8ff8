/*
 * Runs each player avatar across the network. The owner picks a weapon and skin and broadcasts
 * them by RPC, fires bullets from the fire button and aim stick, and scales its avatar by health.
 * When avatars of opposite teams touch and one is clearly larger, the smaller one's health passes
 * to the larger one and the smaller one dies. A death updates the Photon custom properties of the
 * victim and the killer, posts to the kill feed and destroys the avatar. Most logic runs only
 * where pV.isMine, while the RPC handlers run on every copy.
 */
using System.Collections;              
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

public class MatchController : MonoBehaviour
{

    public ExitGames.Client.Photon.Hashtable[] playerProperties = new ExitGames.Client.Photon.Hashtable[8];
    public GameObject gun;
    public PlayerObject playerValues;

    private int selectedWeaponId = -1;

    public Sprite[] weaponImages = new Sprite[27];

    private Text healthText;

    private PhotonView pV;
    private ExitGames.Client.Photon.Hashtable myProperties;
    private ExitGames.Client.Photon.Hashtable killerProperties;
    private PhotonPlayer killerPlayer;

    private GameObject roundController;
    private ConnectServer connectServer;

    private int[] sortedScores = new int[8];
    private PhotonPlayer[] sortedPlayers = new PhotonPlayer[8];
    private int kill;
    private int death;
    private int killerKill;
    private string killerName;
    private string deathName;
    private List<PhotonPlayer> pList = new List<PhotonPlayer>();
    /// <summary>
    /// Update sets this after it broadcasts a weapon change, and ChangeWeapon clears it when the
    /// RPC arrives. This way the change is sent once instead of every frame.
    /// </summary>
    private bool yieldFlag = false;
    private SkinSelection skinSelection;
    private int k;

    private int childs;

    private Vector3 objectScale;

    /// <summary>
    /// Static, so every avatar on this client shares it. Only the owner's triggers write it.
    /// </summary>
    private static bool inZone = false;

    private BuyMenuController bMenuController;

    private int myWeapon;
    /// <summary>
    /// Owner name of the avatar that absorbed this one. BeDead uses it as the killer when the
    /// weapon ID is 27.
    /// </summary>
    private string eaterName;

    private static Text[] temp = new Text[24];

    private FireButton fireButton;
    private AngleController angleController;

    
    [RPC]
    public void ChangeSkin(int color, int value)
    {
        SpriteRenderer renderer = gameObject.GetComponent<SpriteRenderer>();
        renderer.sprite = skinSelection.GetSelectedSkin(color, value);
    }

    /// <summary>
    /// The earlier ChangeWeapon and ChangeSkin RPCs are not buffered. The owner therefore resends
    /// its current weapon and skin straight to each player who joins.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer connectedPlayer)
    {
        skinSelection = GameObject.Find("Canvas").GetComponent<SkinSelection>();
        if (pV.isMine)
        {
            pV.RPC("ChangeWeapon", connectedPlayer, bMenuController.GetSelectedWeapon().GetWeaponID());
            int skinNumber = skinSelection.GetSkinNumber();
            // Skin color 1 is used for team "t" and 2 for any other team value.
            if ((PhotonNetwork.player.allProperties["team"]).ToString() == "t")
            {
                pV.RPC("ChangeSkin", connectedPlayer, 1, skinNumber);
            }
            else
            {
                pV.RPC("ChangeSkin", connectedPlayer, 2, skinNumber);
            }
        }
    }

    void Awake()
    {
        myWeapon = -1;
        pV = gameObject.GetComponent<PhotonView>();
        playerValues = gameObject.GetComponent<PlayerObject>();
        myProperties = PhotonNetwork.player.allProperties;
        roundController = GameObject.Find("Canvas");
        connectServer = roundController.GetComponent<ConnectServer>();
        bMenuController = roundController.GetComponent<BuyMenuController>();
        objectScale = gameObject.transform.localScale;
        skinSelection = GameObject.Find("Canvas").GetComponent<SkinSelection>();

        // Only the owner announces its skin. Copies on other clients wait for this RPC or for the
        // resend to newcomers.
        if (pV.isMine)
        {
            int skinNumber = skinSelection.GetSkinNumber();
            if ((PhotonNetwork.player.allProperties["team"]).ToString() == "t")
            {
                pV.RPC("ChangeSkin", PhotonTargets.All, 1 , skinNumber);
            }
            else
            {
                pV.RPC("ChangeSkin", PhotonTargets.All, 2, skinNumber);
            }
        }

        fireButton = GameObject.Find("FireButton").GetComponent<FireButton>();
        angleController = GameObject.Find("AimStick").GetComponent<AngleController>();
    }

    [RPC]
    public void ChangeWeapon(int idWeapon)
    {
        SpriteRenderer gunRenderer = gun.GetComponent<SpriteRenderer>();
        // idWeapon indexes weaponImages directly, so it must fall within that array.
        gunRenderer.sprite = weaponImages[idWeapon];
        selectedWeaponId = idWeapon;
        yieldFlag = false;
    }

    public void PistolSelect()
    {
        // A result of -1 broadcasts nothing.
        myWeapon = bMenuController.SetSelectedWeapon(2);
        if (myWeapon != -1)
        {
            pV.RPC("ChangeWeapon", PhotonTargets.All, myWeapon);
        }

    }

    public void RifleSelect()
    {
        myWeapon = bMenuController.SetSelectedWeapon(1);
        if (myWeapon != -1)
        {
            pV.RPC("ChangeWeapon", PhotonTargets.All, myWeapon);
        }
        
    }

    void Update()
    {
        // Catches weapon changes made elsewhere, such as in the buy menu. yieldFlag stops a resend
        // until ChangeWeapon comes back.
        if(bMenuController.GetSelectedWeapon()!=null && bMenuController.GetSelectedWeapon().GetWeaponID() != myWeapon && !yieldFlag && pV.isMine)
        {
            Debug.Log("Weapon Changed");
            myWeapon = bMenuController.GetSelectedWeapon().GetWeaponID();
            yieldFlag = true;
            pV.RPC("ChangeWeapon", PhotonTargets.All, bMenuController.GetSelectedWeapon().GetWeaponID());
        }

        // The number keys switch weapons only while the buy menu is closed.
        if (!bMenuController.GetIsActive() && pV.isMine)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                myWeapon = bMenuController.SetSelectedWeapon(1);
                if (myWeapon != -1)
                {
                    pV.RPC("ChangeWeapon", PhotonTargets.All, myWeapon);
                }

            }

            else if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                myWeapon = bMenuController.SetSelectedWeapon(2);
                if (myWeapon != -1)
                {
                    pV.RPC("ChangeWeapon", PhotonTargets.All, myWeapon);
                }

            }
        }

        // Fire mode 2 shoots on every frame the button is held. Any other mode needs firedOnce
        // above zero, and each shot lowers it. Example: a normal press sets firedOnce to 1 and
        // allows one shot, while a press while divided sets it to 2 and allows two.
        if (pV.isMine && fireButton.GetFired() && !bMenuController.GetLocked() && (bMenuController.GetSelectedWeapon().GetFireMode() == 2 || fireButton.GetFiredOnce() > 0))
        {
            fireButton.SetFiredOnce();
            bMenuController.FireWeapon();
            GameObject bullet = PhotonNetwork.Instantiate("Bullet", gun.transform.position, angleController.GetRotation(), 0);
            // Buffered, so players who join later still receive the bullet's damage and weapon ID.
            bullet.GetComponent<PhotonView>().RPC("SetBullet", PhotonTargets.AllBuffered, bMenuController.GetSelectedWeapon().GetDamage(), bMenuController.GetSelectedWeapon().GetWeaponID());
        }

        if (pV.isMine)
        {
            // Scale is health / 250 + 0.1. Health 100 gives 0.5, and the 200 cap in SetAll limits
            // the scale to 0.9.
            gameObject.transform.localScale = new Vector3((playerValues.GetHealth() / 250f) + 0.1f, (playerValues.GetHealth() / 250f) + 0.1f, 0);
           
        }

        // The owner checks this every frame, so any drop of health to zero leads to BeDead.
        if (playerValues.GetHealth() <= 0 && PhotonNetwork.inRoom && pV.isMine)
        {
            BeDead(playerValues.GetWeaponID());
        }

    }

    public void BeDead(int weaponID)
    {
        Debug.Log("Death Update: " + death);
        myProperties = PhotonNetwork.player.allProperties;

        // When divided, the death is not counted: the avatar is only destroyed and the flag is
        // cleared.
        if (!connectServer.GetDivided())
        {
            // The death count is stored as a property value and is parsed from its string form
            // before being increased.
            death = int.Parse((myProperties["death"]).ToString());
            death++;
            myProperties["death"] = death;
            myProperties["status"] = "dead";
            connectServer.SetPlayerStatus("dead");

            if ((myProperties["team"]).ToString() == "t")
            {
                bMenuController.SetWeapon(4);
            }
            else
            {
                bMenuController.SetWeapon(6);
            }

            playerValues = gameObject.GetComponent<PlayerObject>();

            // Weapon ID 27 marks death by absorption. The killer is then the owner of the
            // absorbing avatar, not the shooter recorded in PlayerObject.
            if (weaponID == 27)
            {
                killerName = eaterName;
            }
            else
            {
                killerName = playerValues.GetKiller();
            }
            

            connectServer.KillerUI(killerName, PhotonNetwork.player.name, weaponID);
            
            Debug.Log("Death: " + death);

            

            for (int i = 0; i < PhotonNetwork.otherPlayers.Length; i++)
            {
                
                // Killers are matched by display name. The first other player with that name gets
                // the kill, and nobody gets it if no name matches.
                if (PhotonNetwork.otherPlayers[i].name.ToString() == killerName)
                {
                    killerProperties = PhotonNetwork.otherPlayers[i].allProperties;
                    killerKill = int.Parse((PhotonNetwork.otherPlayers[i].allProperties["kill"]).ToString());
                    killerKill++;
                    killerProperties["kill"] = killerKill;
                    // This client writes the killer's new count to that player through
                    // SetCustomProperties.
                    PhotonNetwork.otherPlayers[i].SetCustomProperties(killerProperties);
                    break;
                }
            }

            PhotonNetwork.SetPlayerCustomProperties(myProperties);
            connectServer.PlayerCount();

            // Every client receives this RPC, but only the owner's copy destroys the networked
            // object.
            pV.RPC("DestroyDead", PhotonTargets.All);

            // During warm-up the player respawns at once.
            if ((PhotonNetwork.room.customProperties["status"]).ToString() == "WarmUp")
            {
                connectServer.Spawn();
            }

        }

        else
        {
            pV.RPC("DestroyDead", PhotonTargets.All);
            connectServer.SetDivided(false);
    }
    }


    public void SetAll(int health)
    {
        // Caps health at 200. There is no lower bound here.
        if (health > 200)
        {
            health = 200;
        }
        playerValues.SetHealth(health);


    }

    public int GetHealth()
    {
        return playerValues.GetHealth();
    }

    public void SetName(string name)
    {
        playerValues.SetName(name);
    }

    public string GetName()
    {
        return playerValues.GetName();
    }

    [RPC]
    void DestroyDead()
    {
        if (pV.isMine)
        {
            PhotonNetwork.Destroy(pV.gameObject);
            inZone = false;
        }
    }

    public GameObject GetGun()
    {
        return gun;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Handles leaving only the buy zone of the local player's own team.
        if ((coll.gameObject.tag == "TBuy" && (PhotonNetwork.player.allProperties["team"]).ToString() == "t") || (coll.gameObject.tag == "CTBuy" && (PhotonNetwork.player.allProperties["team"]).ToString() == "ct"))
        {
            if (pV.isMine)
            {
                inZone = false;
                connectServer.SetShoppingCart(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {

        if ((coll.gameObject.tag == "TBuy" && (PhotonNetwork.player.allProperties["team"]).ToString() == "t") || (coll.gameObject.tag == "CTBuy" && (PhotonNetwork.player.allProperties["team"]).ToString() == "ct"))
        {
            if (pV.isMine)
            {
                inZone = true;
                connectServer.SetShoppingCart(true);
            }

        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (pV.isMine && PhotonNetwork.inRoom)
        {
            // Only colliders that carry GameObjectSingleton count. It points to the avatar root
            // whose PhotonView and scale are used.
            GameObjectSingleton t = coll.gameObject.GetComponent<GameObjectSingleton>();
            if (t != null)
            {
                GameObject temp = t.GetGameObject();
                PhotonView tempPV = temp.GetComponent<PhotonView>();

                float a = gameObject.transform.localScale.x;
                float b = temp.transform.localScale.x;
                
                // This avatar is absorbed when an opposite-team avatar is larger by more than 0.04
                // in scale, which is 10 health points. Example: a = 0.5 (health 100) against b =
                // 0.6 gives 0.54 < 0.6, so about 100 health passes to the other avatar.
                if (gameObject.tag == "Terrorist" && coll.gameObject.tag == "Counter" && (a + 0.04f) < b)
                {
                    Debug.Log("Real CollisionHappens");
                    // (a - 0.1) * 250 reverses the scale formula in Update to recover this
                    // avatar's health.
                    pV.RPC("AddHealth", PhotonTargets.All, tempPV.viewID, (a - 0.1f) * 250);
                    eaterName = tempPV.owner.name;
                    BeDead(27);
                }

                else if (gameObject.tag == "Counter" && coll.gameObject.tag == "Terrorist" && (a + 0.04f) < b)
                {
                    pV.RPC("AddHealth", PhotonTargets.All, tempPV.viewID, (a - 0.1f) * 250);
                    eaterName = tempPV.owner.name;
                    BeDead(27);
                }

            }

        }

    }

    [RPC]
    void AddHealth(int objectID, float health)
    {
        Debug.Log(objectID + " IDsi için denedi ama bizim ID" + pV.viewID);

        // The cast drops any fractional part left by the scale arithmetic.
        int h = (int)health;
        // Runs on every client, and each one adds the health to its own copy of the target avatar.
        GameObject temp = PhotonView.Find(objectID).gameObject;
        MatchController r = temp.GetComponent<MatchController>();
        r.SetAll(r.GetHealth() + h);
    }

    public bool GetInZone()
    {
        return inZone;
    }


}
