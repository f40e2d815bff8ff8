/*
 * Checks the buy menu, weapon slots and ammo by sending commands to the built scene and reading
 * back texts, panel visibility and sprite names. Each test first enters a room on a team. InZone
 * then sends the first player cell a trigger enter with its team's buy zone, which opening the
 * shop needs. Money comes from a remote AddScore call or from PutMoney on the canvas's buy
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BuyTests : GameTest
{
    void InZone(string team = "Terrorist")
    {
        EnterRoom(team);
        Do("send " + Cells()[0].name + " OnTriggerEnter2D " + (team == "Terrorist" ? "TBuy" : "CTBuy"));
    }

    /// <summary>
    /// Gives the name of the sprite on the first cell's gun, which follows the slot in hand, as in
    /// Weapon7.
    /// </summary>
    static string Gun() { return Cells()[0].GetComponent<MatchController>().GetGun().GetComponent<SpriteRenderer>().sprite.name; }

    [Fact]
    public void OwnBuyZoneShowsTheCartAndLeavingItClosesTheMenu()
    {
        InZone();
        Assert.True(Shown("ShoppingCart"));
        Do("key B");
        Assert.True(Shown("BuyMenu"));
        // Addresses the cell by its clone name. Leaving the zone hides both the cart and an open
        // buy menu.
        Do("send PlayerObject(Clone) OnTriggerExit2D TBuy");
        Assert.False(Shown("ShoppingCart"));
        Assert.False(Shown("BuyMenu"));
    }

    [Fact]
    public void TheOtherTeamsZoneDoesNotOpenTheShop()
    {
        EnterRoom("Terrorist");
        Do("send PlayerObject(Clone) OnTriggerEnter2D CTBuy", "key B");
        Assert.False(Shown("ShoppingCart"));
        Assert.False(Shown("BuyMenu"));
    }

    [Fact]
    public void BuyMenuOpensGroupsByKeysAndButtonsAndShowsTheChosenGun()
    {
        InZone("Counter");
        // Key 4 opens the fourth group, rifles. Pressing key 0 twice leaves the group and then
        // closes the menu.
        Do("click ShoppingCart", "key Alpha4");
        Assert.True(Shown("CTRiflesPanel"));
        Do("key Alpha0", "key Alpha0");
        Assert.False(Shown("BuyMenu"));
        Do("key B", "click Rifles");
        Assert.True(Shown("CTRiflesPanel"));
        Do("click Gun14");
        // Gun14 is a counter rifle, since group entry 14 is 4, and it shows info sprite 14. Back
        // then returns the info panel to sprite 27.
        Assert.Equal("WeaponInfo14", Find("InfoPanel").GetComponent<Image>().sprite.name);
        Do("click Back");
        Assert.False(Shown("CTRiflesPanel"));
        Assert.Equal("WeaponInfo27", Find("InfoPanel").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void BuyingAGunTakesItsPriceAndFillsItsSlot()
    {
        InZone();
        Do("click ShoppingCart", "click Rifles", "click Gun34", "click Buy");
        Assert.Equal("Not enough money", Text("BuyWarningText"));
        // Gun34 is terrorist index 34 % 27 = 7, so the asserts expect WeaponGui7 and Weapon7. The
        // first Buy is refused for lack of money, and after the remote AddScore call the same Buy
        // goes through.
        Do("remote rpc Canvas AddScore 0 0 t 1", "click Buy", "wait 0.02");
        Assert.Equal("1600 $", Text("MoneyText"));
        Assert.Equal("WeaponGui7", Find("Rifle").GetComponent<Image>().sprite.name);
        Assert.Equal("Weapon7", Gun());
        Assert.Equal("30/90", Text("AmmoText"));
        Assert.False(Shown("BuyMenu"));
        // After 1100 more is put in, a second purchase of the same gun ends at 0 $.
        Canvas<BuyMenuController>().PutMoney(1100);
        Do("click ShoppingCart", "click Rifles", "click Gun34", "click Buy");
        Assert.Equal("0 $", Text("MoneyText"));
    }

    [Fact]
    public void KeysBuyInsideAGroupAndAPistolGoesToThePistolSlot()
    {
        InZone();
        // Key 1 opens pistols and key 5 buys there. The pistol slot changes while the rifle slot
        // still shows WeaponGui27.
        Do("key B", "key Alpha1", "key Alpha5", "wait 0.02");
        Assert.Equal("150 $", Text("MoneyText"));
        Assert.Equal("WeaponGui2", Find("Pistol").GetComponent<Image>().sprite.name);
        Assert.Equal("WeaponGui27", Find("Rifle").GetComponent<Image>().sprite.name);
        Assert.Equal("Weapon2", Gun());
    }

    [Fact]
    public void ArmourIsBoughtUntilFull()
    {
        InZone();
        // Kevlar brings armour to 50 and KevlarHelmet to 100. A further buy is refused as full,
        // both by button and by keys 5 then 2 in the equipment group.
        Do("remote rpc Canvas AddScore 0 0 t 1", "click ShoppingCart", "click Equipment", "click Kevlar", "click Buy");
        Assert.Equal("50", Text("ArmorText"));
        Assert.Equal("3650 $", Text("MoneyText"));
        Do("click ShoppingCart", "click Equipment", "click KevlarHelmet", "click Buy");
        Assert.Equal("100", Text("ArmorText"));
        Do("click ShoppingCart", "click Equipment", "click Kevlar", "click Buy");
        Assert.Equal("Armor is full", Text("BuyWarningText"));
        Do("key Alpha0", "key Alpha0", "key B", "key Alpha5", "key Alpha2");
        Assert.Equal("Armor is full", Text("BuyWarningText"));
    }

    [Fact]
    public void ArmourNeedsMoney()
    {
        InZone();
        Do("click ShoppingCart", "click Equipment", "click KevlarHelmet", "click Buy");
        Assert.Equal("Not enough money", Text("BuyWarningText"));
        Assert.Equal("0", Text("ArmorText"));
    }

    [Fact]
    public void SlotsAreSwitchedByKeysAndButtons()
    {
        InZone();
        // Once the buy has closed the menu, keys 1 and 2 pick the rifle and pistol slots, as the
        // Rifle and Pistol buttons do.
        Do("remote rpc Canvas AddScore 0 0 t 1", "key B", "key Alpha4", "key Alpha2", "key Alpha1", "wait 0.02");
        Assert.Equal("Weapon7", Gun());
        Assert.Equal("30/90", Text("AmmoText"));
        Do("key Alpha2", "wait 0.02");
        Assert.Equal("Weapon4", Gun());
        Assert.Equal("20/100", Text("AmmoText"));
        Do("click Rifle", "wait 0.02");
        Assert.Equal("Weapon7", Gun());
        Do("click Pistol", "wait 0.02");
        Assert.Equal("Weapon4", Gun());
    }

    [Fact]
    public void ReloadRefillsFromSpareBulletsAndLocksTheGun()
    {
        EnterRoom("Terrorist");
        // One shot and a reload refill the magazine to 20 from the spare bullets, leaving 99, and
        // play Reload4.
        Do("press FireButton 700 150", "release FireButton", "key R");
        Assert.Equal("20/99", Text("AmmoText"));
        Assert.Equal("Reload4", Find("Canvas").GetComponent<AudioSource>().played.name);
        // While reloading the held fire press does nothing, so after 1.5 s the ammo is still
        // 20/99. By 2.1 s the gun fires and shows 19/99.
        Do("press FireButton 700 150", "wait 1.5");
        Assert.Equal("20/99", Text("AmmoText"));
        Do("wait 0.6");
        Assert.Equal("19/99", Text("AmmoText"));
    }

    [Fact]
    public void AnEmptyMagazineReloadsAndAnEmptyGunStaysLocked()
    {
        EnterRoom("Counter");
        // The counter pistol's ammo reads 13/26 right after its 13th shot, so the empty magazine
        // has refilled from spare. The 2 s wait after every 13th shot covers that reload. Four
        // magazines of 13 make 52 shots, which end at 0/0 with the gun locked.
        for (int shot = 1; shot <= 52; shot++)
        {
            Do("press FireButton 700 150", "release FireButton", "wait 0.2");
            if (shot == 13) Assert.Equal("13/26", Text("AmmoText"));
            if (shot % 13 == 0) Do("wait 2");
        }
        Assert.Equal("0/0", Text("AmmoText"));
        Assert.True(Canvas<BuyMenuController>().GetLocked());
    }
}
