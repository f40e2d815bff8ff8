/*
 * A kill feed entry. The setters fill in the killer name, the victim name and the weapon sprite,
 * and the entry destroys its own GameObject five seconds after it wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyKillObject : MonoBehaviour
{
    public Text killerName;
    public Text deadName;
    public Image killWeapon;

    // Use this for initialization
    void Start()
    {
    }

    void Awake()
    {
        // Awake runs once per object, so the timer starts when the entry is first activated.
        Invoke("DestroyObject", 5);
    }

    void DestroyObject()
    {
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
		
	}

    public Text GetKillerName()
    {
        return killerName;
    }

    public Text GetDeadName()
    {
        return deadName;
    }

    public Image GetKillWeapon()
    {
        return killWeapon;
    }

    public void SetKillerName(string kName)
    {
        killerName.text = kName;
    }

    public void SetDeadName(string dName)
    {
        deadName.text = dName;
    }

    public void SetKillWeapon(Sprite kWeapon)
    {
        killWeapon.sprite = kWeapon;
    }
}
