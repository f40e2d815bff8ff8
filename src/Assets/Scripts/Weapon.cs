/// <summary>
/// Holds one weapon's stats, which the full constructor sets once and the getters only read back,
/// so nothing changes them afterwards. The parameterless constructor leaves every number at zero
/// and the name null. The two ammunition getters derive their values from those fixed fields rather
/// than counting shots. The loaded amount is one full battery, so a size of 30 gives 30. The
/// reserve is every battery filled, so 3 batteries of 30 give 90.
/// </summary>
public class Weapon {

    private int weaponID;
    private string weaponName;
    private int weaponClass;
    private int damage;
    private int fireRate;
    private int weaponCost;
    private int batteryCount;
    private int batterySize;
    private int reloadType;
    private int fireMode;

    public Weapon()
    {
    }

    // The values of BuyMenuController's table; its 3rd, 5th, 8th and 10th values are read by no script.
    public Weapon(int id, string name, int group, int wClass, UnityEngine.Sprite image, int dmg, int rate, int value8, int cost, int value10, int batteries, int size, int reload, int mode)
    {
        weaponID = id;
        weaponName = name;
        weaponClass = wClass;
        damage = dmg;
        fireRate = rate;
        weaponCost = cost;
        batteryCount = batteries;
        batterySize = size;
        reloadType = reload;
        fireMode = mode;
    }

    public int GetWeaponID()
    {
        return weaponID;
    }

    public string GetWeaponName()
    {
        return weaponName;
    }

    public int GetWeaponClass()
    {
        return weaponClass;
    }

    public int GetWeaponCost()
    {
        return weaponCost;
    }

    public int GetDamage()
    {
        return damage;
    }

    public int GetFireMode()
    {
        return fireMode;
    }

    public int GetFireRate()
    {
        return fireRate;
    }

    public int GetBatterySize()
    {
        return batterySize;
    }

    public int GetReloadType()
    {
        return reloadType;
    }

    public int GetMainBulletLeft()
    {
        return batterySize;
    }

    public int GetBatteryBulletLeft()
    {
        return batteryCount * batterySize;
    }
}
