/*
 * Holds a player cell's health, name, last hitter and the weapon that hit it. When a bullet enters
 * the cell's trigger, the bullet's power comes off health and the shooter's name and weapon id are
 * kept, so other scripts can read them through the getters.
 */
using UnityEngine;

public class PlayerObject : MonoBehaviour {

    private int health;
    private string playerName;
    private string killer;
    private int weaponID;

    public int GetHealth()
    {
        return health;
    }

    public void SetHealth(int h)
    {
        health = h;
    }

    public void SetName(string name)
    {
        playerName = name;
    }

    public string GetName()
    {
        return playerName;
    }

    public string GetKiller()
    {
        return killer;
    }

    public int GetWeaponID()
    {
        return weaponID;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Bullet bullet = coll.gameObject.GetComponent<Bullet>();
        // A bullet whose stored name equals the owner name of this cell's PhotonView is the
        // player's own shot and does nothing.
        if (bullet != null && coll.gameObject.GetComponent<BulletTransform>().GetName() != GetComponent<PhotonView>().owner.name)
        {
            health -= bullet.GetPower();
            killer = coll.gameObject.GetComponent<BulletTransform>().GetName();
            weaponID = bullet.GetID();
        }
    }
}
