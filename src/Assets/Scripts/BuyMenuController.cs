/*
 * Runs the in-round buy menu and the local player's two weapon slots. Awake fills a static catalog
 * of 29 Weapon entries and wires UI buttons to it. Update polls keys to open the menu, choose a
 * group and buy, and it counts down a lock timer that blocks firing between shots and during
 * reloads. Purchases go through SetBuyButton or BuyWeapon, which fill the pistol or rifle slot,
 * update the slot sprites and subtract the cost from the Photon player's "money" custom property.
 * Money and the menu-open flag are static, so every instance shares them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects an AudioSource on the same GameObject, which Awake fetches for reload sounds.
/// </summary>
public class BuyMenuController : MonoBehaviour {

    /// <summary>
    /// Root panel of the buy menu; every open path shows it and every close path hides it.
    /// </summary>
    public GameObject buyMenu;
    /// <summary>
    /// Panels 0–5 match weapon groups 1–6 for players whose "team" property is "t"; the close paths
    /// hide all six.
    /// </summary>
    public GameObject[] terroristWeaponPanels;
    /// <summary>
    /// Counterpart of terroristWeaponPanels for team "ct", indexed the same way and hidden
    /// alongside it.
    /// </summary>
    public GameObject[] counterWeaponPanels;

    /// <summary>
    /// Its Image shows an entry of weaponInfoImages: 27 is the default picture, 28 and 29 are the
    /// two armor items, and 0–26 follow catalog positions.
    /// </summary>
    public GameObject infoPanel;
    /// <summary>
    /// Placeholder that is shown while no group panel is open and hidden whenever one is opened.
    /// </summary>
    public GameObject emptyWeaponPanel;

    /// <summary>
    /// True while the buy menu is open. It is static, so all instances share one flag, and Awake
    /// resets it to false.
    /// </summary>
    private static bool isActive;

    private MatchController mC;
    /// <summary>
    /// Chooses which Update branch reads the number keys: when false the keys pick a group, and
    /// when true they buy within weaponGroup.
    /// </summary>
    private bool weaponGroupSelected;

    /// <summary>
    /// 0 when no group is chosen and 1–6 otherwise. Only groups 1–5 have a case in Update's switch.
    /// </summary>
    private int weaponGroup;
    private int weaponSelection;

    /// <summary>
    /// Indexed by catalog position in Awake. Entries 27 and 28 both reuse index 26.
    /// </summary>
    public Sprite[] weaponImages;
    public Sprite[] weaponInfoImages;
    /// <summary>
    /// Indexed by catalog position for the slot images. Index 27 is the sprite shown whenever a
    /// slot holds no weapon.
    /// </summary>
    public Sprite[] weaponGuiImages;

    /// <summary>
    /// Awake reads positions 0 to 53 of the inspector-assigned array. Positions 27–53 form a second
    /// button set, offset by 27 from the first.
    /// </summary>
    public Button[] gunButtons = new Button[26];
    /// <summary>
    /// Awake wires positions 0–4 and 6 to MainBuyMenuButton with selections 1–5 and 7. Position 5
    /// only shows a warning.
    /// </summary>
    public Button[] mainBuyMenuButtons = new Button[7];

    /// <summary>
    /// Local copy of the balance. Each change is pushed to the player's "money" property, and the
    /// purchase paths re-read that property before charging.
    /// </summary>
    private static int money;

    private Weapon selectedGun;
    /// <summary>
    /// Pistol slot; null while empty. BuyWeapon and SetWeapon replace it, and it holds a reference
    /// to a shared catalog entry.
    /// </summary>
    private Weapon boughtPistol;
    /// <summary>
    /// Rifle slot; null while empty. SetWeapon clears it.
    /// </summary>
    private Weapon boughtRifle;

    public Image playerRifleGui;
    public Image playerPistolGui;
    public Image playerBombGui;


    private bool haveGrenade;
    private bool haveFlash1;
    private bool haveFlash2;
    private bool haveSmoke;

    public Text warningText;
    public Text moneyText;
    public Button buyButton;
    /// <summary>
    /// Cached Image of infoPanel, set in Awake and fetched again in SetBuyButton.
    /// </summary>
    private Image infoSprite;

    /// <summary>
    /// Currently selected weapon returned by GetSelectedWeapon. It stays null until a slot is
    /// filled or selected.
    /// </summary>
    private Weapon choosenWeapon;

    /// <summary>
    /// Scratch variable reused by Awake for each catalog entry before that entry is added to the
    /// list.
    /// </summary>
    private Weapon weapon = new Weapon();

    private bool buyArmorFlag;
    /// <summary>
    /// Armor from 0 to 100. PutArmor caps it at 100, the purchase checks refuse at exactly 100, and
    /// Update shows it every frame.
    /// </summary>
    private int armorValue;

    public Text armorText;
    public Text batteryText;


    /// <summary>
    /// Loaded counts per slot. These counters are kept here, apart from the Weapon objects.
    /// BuyWeapon, SetWeapon and MakeBulletsFull reset them, and FireWeapon and ReloadWeapon change
    /// them.
    /// </summary>
    private int boughtPistolBulletLeft;
    private int boughtRifleBulletLeft;

    /// <summary>
    /// Reserve counts per slot. ReloadWeapon moves rounds from these into the loaded counts.
    /// </summary>
    private int boughtPistolBatteryLeft;
    private int boughtRifleBatteryLeft;

    /// <summary>
    /// 1 selects the rifle slot and 2 the pistol slot. It stays 0 until something is bought, set or
    /// selected, and while it is 0 firing, reloading and the ammo text do nothing.
    /// </summary>
    private int choosenWeaponIndex;

    /// <summary>
    /// Recomputed each frame in Update from weaponLockTime and the ammo counts. FireWeapon reads it
    /// and GetLocked exposes it.
    /// </summary>
    private bool weaponLocked;
    /// <summary>
    /// Seconds left before the lock clears. FireWeapon and ReloadWeapon set it, and Update
    /// subtracts Time.deltaTime from it.
    /// </summary>
    private float weaponLockTime;

    public Button kevlarHelmetButton;
    public Button kevlarButton;

    /// <summary>
    /// Indexed by weapon ID in ReloadWeapon, so it needs an entry for every ID that can fill a
    /// slot.
    /// </summary>
    public AudioClip[] reloadVoices;
    private AudioSource reloadSource;

    /// <summary>
    /// Static, so it is shared by all instances and persists while the class is loaded. Every
    /// button, key binding and sprite lookup indexes it by position.
    /// </summary>
    private static List<Weapon> weaponList = new List<Weapon> ();



    /// <summary>
    /// Bound to a UI button. It asks for the pistol slot (index 2) and ignores the returned ID.
    /// </summary>
    public void SetPistolButton() 
    {
        SetSelectedWeapon (2);
    }

    /// <summary>
    /// Bound to a UI button. It asks for the rifle slot (index 1) and ignores the returned ID.
    /// </summary>
    public void SetRifleButton() 
    {
        SetSelectedWeapon (1);
    }

    /// <summary>
    /// Equips catalog entry wp as the pistol, empties the rifle slot and selects the pistol. The
    /// rifle shows the empty sprite 27 and the pistol shows weaponGuiImages[wp]. wp indexes both
    /// weaponList and weaponGuiImages, so it must be valid in each. The rifle counters are left as
    /// they were, which does not matter while choosenWeaponIndex is 2.
    /// </summary>
    public void SetWeapon(int wp)
    {
        boughtRifle = null;
        
        boughtPistol = weaponList [wp];
        playerRifleGui.sprite = weaponGuiImages[27];
        playerPistolGui.sprite = weaponGuiImages[wp];
        choosenWeapon = boughtPistol;
        boughtPistolBulletLeft = weaponList[wp].GetMainBulletLeft();
        boughtPistolBatteryLeft = weaponList [wp].GetBatteryBulletLeft ();
        choosenWeaponIndex = 2;
    }

    public Weapon GetSelectedWeapon() 
    {
        return choosenWeapon;
    }

    /// <summary>
    /// Switches only when the requested slot holds a weapon; otherwise the earlier selection stays.
    /// It returns that selection's ID, or -1 if nothing was ever selected. Example: with only a
    /// pistol bought, SetSelectedWeapon(1) keeps the pistol and returns the pistol's ID.
    /// </summary>
    public int SetSelectedWeapon(int selectedWeaponIndex) 
    {
        if (selectedWeaponIndex == 2 && boughtPistol != null)
        {
            choosenWeapon = boughtPistol;
            choosenWeaponIndex = 2;
        }

        else if (selectedWeaponIndex == 1 && boughtRifle != null)
        {
            choosenWeapon = boughtRifle;
            choosenWeaponIndex = 1;
        }

        return choosenWeapon != null ? choosenWeapon.GetWeaponID() : -1;
    }

    /// <summary>
    /// The check uses the cached money, but the charge is taken from the freshly read "money"
    /// property, which is then written back. A class 2 weapon fills the pistol slot and a class 3
    /// weapon the rifle slot. Either replaces what was there, refills the counters from the Weapon
    /// and selects that slot. Any other class only sets choosenWeapon. On success the whole menu
    /// closes. On failure a warning shows and the menu stays open.
    /// </summary>
    public void BuyWeapon(Weapon wpToBuy)
    {
        if (money >= wpToBuy.GetWeaponCost())
        {
            weaponGroupSelected = false;
            // Set before the class check, so a weapon of another class still becomes the selection
            // that GetSelectedWeapon returns.
            choosenWeapon = wpToBuy;

            if (wpToBuy.GetWeaponClass() == 2) 
            {
                boughtPistol = wpToBuy;
                choosenWeapon = boughtPistol;
                choosenWeaponIndex = 2;
                boughtPistolBulletLeft = boughtPistol.GetMainBulletLeft ();
                boughtPistolBatteryLeft = boughtPistol.GetBatteryBulletLeft ();
            }

            else if (wpToBuy.GetWeaponClass() == 3) 
            {
                boughtRifle = wpToBuy;
                choosenWeapon = boughtRifle;
                choosenWeaponIndex = 1;
                boughtRifleBulletLeft = boughtRifle.GetMainBulletLeft ();
                boughtRifleBatteryLeft = boughtRifle.GetBatteryBulletLeft();
            }

            // Finds each slot's sprite by comparing names with catalog entries 0–26, and an empty
            // slot gets sprite 27. Example: after entry 14 is bought into the rifle slot, the
            // match at i = 14 sets weaponGuiImages[14]. Catalog entries 27 and 28 are never
            // matched here.
            for (int i = 0; i < 27; i++)
            {
                if (boughtPistol != null)
                {
                    if (boughtPistol.GetWeaponName().ToString() == weaponList[i].GetWeaponName().ToString())
                    {
                        playerPistolGui.sprite = weaponGuiImages[i];
                    }
                }
                else
                {
                    playerPistolGui.sprite = weaponGuiImages[27];
                }

                if (boughtRifle != null)
                {
                    if (boughtRifle.GetWeaponName().ToString() == weaponList[i].GetWeaponName().ToString())
                    {
                        playerRifleGui.sprite = weaponGuiImages[i];
                    }
                }

                else
                {
                    playerRifleGui.sprite = weaponGuiImages[27];                
                }
            }

            // Re-reads the balance from the player's custom properties, so the amount charged
            // starts from the network copy. Example: a property of 3000 and a cost of 2700 write
            // back 300, shown as "300 $".
            var tempProps = PhotonNetwork.player.allProperties;
            money = int.Parse(tempProps["money"].ToString());
            Debug.Log("Money: " + money + "Cost: " + wpToBuy.GetWeaponCost());
            money -= wpToBuy.GetWeaponCost();
            tempProps["money"] = money;
            PhotonNetwork.player.SetCustomProperties(tempProps);
            moneyText.text = money + " $";


            // Same close sequence as the other purchase paths. It restores the placeholder, hides
            // all twelve group panels and clears isActive, so the next B press opens the menu
            // rather than closing it.
            emptyWeaponPanel.SetActive(true);
            buyMenu.SetActive(false);
            weaponGroupSelected = false;
            terroristWeaponPanels[0].SetActive(false);
            terroristWeaponPanels[1].SetActive(false);
            terroristWeaponPanels[2].SetActive(false);
            terroristWeaponPanels[3].SetActive(false);
            terroristWeaponPanels[4].SetActive(false);
            terroristWeaponPanels[5].SetActive(false);
            counterWeaponPanels[0].SetActive(false);
            counterWeaponPanels[1].SetActive(false);
            counterWeaponPanels[2].SetActive(false);
            counterWeaponPanels[3].SetActive(false);
            counterWeaponPanels[4].SetActive(false);
            counterWeaponPanels[5].SetActive(false);
            isActive = false;
        }
        
        else
        {
            ShowWarning("Not enough money");
        }
    }

    /// <summary>
    /// Charges 650 and adds 50 armor through PutArmor, which caps the result at 100. It refuses
    /// only when armor is exactly 100, so armor at 70 becomes 100 for the full 650. The warning
    /// checks money first: with armor full and under 650 money, the player sees "Not enough money".
    /// </summary>
    public void BuyKevlar()
    {

        if (money >= 650 && armorValue != 100)
        {
            PutArmor(50);

            var tempProps = PhotonNetwork.player.allProperties;
            money = int.Parse(tempProps["money"].ToString());
            money -= 650;
            tempProps["money"] = money;
            PhotonNetwork.player.SetCustomProperties(tempProps);
            moneyText.text = money + " $";


            emptyWeaponPanel.SetActive(true);
            buyMenu.SetActive(false);
            weaponGroupSelected = false;
            terroristWeaponPanels[0].SetActive(false);
            terroristWeaponPanels[1].SetActive(false);
            terroristWeaponPanels[2].SetActive(false);
            terroristWeaponPanels[3].SetActive(false);
            terroristWeaponPanels[4].SetActive(false);
            terroristWeaponPanels[5].SetActive(false);
            counterWeaponPanels[0].SetActive(false);
            counterWeaponPanels[1].SetActive(false);
            counterWeaponPanels[2].SetActive(false);
            counterWeaponPanels[3].SetActive(false);
            counterWeaponPanels[4].SetActive(false);
            counterWeaponPanels[5].SetActive(false);

            isActive = false;
        }
        else if (money < 650)
        {
            ShowWarning("Not enough money");
        }
        else
        {
            ShowWarning("Armor is full");
        }

    }

    /// <summary>
    /// Charges 1000 and sets armor straight to 100 whatever its current level. It uses the same
    /// property write-back and menu close as BuyKevlar. Armor of exactly 100 is refused with "Armor
    /// is full" only when the player can afford it.
    /// </summary>
    public void BuyKevlarHelmet()
    {
        if(money >= 1000 && armorValue != 100)
        {
            SetArmor(100);
            var tempProps = PhotonNetwork.player.allProperties;
            money = int.Parse(tempProps["money"].ToString());
            money -= 1000;
            tempProps["money"] = money;
            PhotonNetwork.player.SetCustomProperties(tempProps);
            moneyText.text = money + " $";


            emptyWeaponPanel.SetActive(true);
            buyMenu.SetActive(false);
            weaponGroupSelected = false;
            terroristWeaponPanels[0].SetActive(false);
            terroristWeaponPanels[1].SetActive(false);
            terroristWeaponPanels[2].SetActive(false);
            terroristWeaponPanels[3].SetActive(false);
            terroristWeaponPanels[4].SetActive(false);
            terroristWeaponPanels[5].SetActive(false);
            counterWeaponPanels[0].SetActive(false);
            counterWeaponPanels[1].SetActive(false);
            counterWeaponPanels[2].SetActive(false);
            counterWeaponPanels[3].SetActive(false);
            counterWeaponPanels[4].SetActive(false);
            counterWeaponPanels[5].SetActive(false);

            isActive = false;

        }
        else if (money < 1000)
        {
            ShowWarning("Not enough money");
        }
        else
        {
            ShowWarning("Armor is full");
        }
    }

    /// <summary>
    /// Shows the message, then uses MonoBehaviour.Invoke to call DisableWarningText by name after
    /// one second. Each call schedules its own hide. If a second warning appears half a second
    /// after the first, the first timer hides it early.
    /// </summary>
    private void ShowWarning(string warning)
    {
        warningText.enabled = true;
        warningText.text = warning;
        Invoke("DisableWarningText", 1f);
    }

    private void DisableWarningText() 
    {
        warningText.enabled = false;
    }

    /// <summary>
    /// Prepares the shared Buy button for one item. It picks that item's info image and swaps the
    /// click handler. IDs 27 and 28 go to BuyKevlar and BuyKevlarHelmet with info images 28 and 29.
    /// Any other item is matched by name against entries 0–26 for its image; without a match the
    /// previous image stays. The lambda captures w, so a click buys that exact Weapon object.
    /// </summary>
    public void SetBuyButton(Weapon w) 
    {

        if (w.GetWeaponID() == 27)
        {
            infoSprite = infoPanel.GetComponent<Image>();
            infoSprite.sprite = weaponInfoImages[28];

            // Clearing first means a click triggers only the most recently selected item.
            // RemoveAllListeners drops only listeners added from code, so listeners set in the
            // inspector still fire.
            buyButton.onClick.RemoveAllListeners();
            buyButton.onClick.AddListener(() => BuyKevlar());
        }

        else if (w.GetWeaponID() == 28)
        {
            infoSprite = infoPanel.GetComponent<Image>();
            infoSprite.sprite = weaponInfoImages[29];

            buyButton.onClick.RemoveAllListeners();
            buyButton.onClick.AddListener(() => BuyKevlarHelmet());
        }

        else
        {
            Debug.Log(w.GetWeaponName());
            for (int i = 0; i < 27; i++)
            {
                if (weaponList[i].GetWeaponName().ToString() == w.GetWeaponName().ToString())
                {
                    infoSprite = infoPanel.GetComponent<Image>();
                    infoSprite.sprite = weaponInfoImages[i];
                }
            }
                
            buyButton.onClick.RemoveAllListeners();

            // Reached for every ID other than 27 and 28, including weapons of a class BuyWeapon
            // does not assign to a slot.
            buyButton.onClick.AddListener(() => BuyWeapon(w));
        }
    }



    // Use this for initialization
    void Awake() {

        // Awake dereferences the AudioSource, infoPanel's Image, both button arrays, the armor
        // buttons and weaponImages. All of them must be assigned before it runs, and the catalog
        // must exist before any click or key is handled.
        reloadSource = GetComponent<AudioSource>();

        // New instances start with no armor. Update then shows 0 until a purchase or SetArmor
        // changes it.
        armorValue = 0;

        mC = new MatchController();
        isActive = false;
        // Each lambda passes a fixed selection number. Button 5 gets a warning instead of group 6,
        // so the sixth panel opens only with key 6 in Update.
        mainBuyMenuButtons[0].onClick.AddListener(() => MainBuyMenuButton(1));
        mainBuyMenuButtons[1].onClick.AddListener(() => MainBuyMenuButton(2));
        mainBuyMenuButtons[2].onClick.AddListener(() => MainBuyMenuButton(3));
        mainBuyMenuButtons[3].onClick.AddListener(() => MainBuyMenuButton(4));
        mainBuyMenuButtons[4].onClick.AddListener(() => MainBuyMenuButton(5));
        mainBuyMenuButtons[5].onClick.AddListener(() => ShowWarning("Under Construction"));
        mainBuyMenuButtons[6].onClick.AddListener(() => MainBuyMenuButton(7));
        infoSprite = infoPanel.GetComponent<Image>();
        // The default info image, also restored by CloseMenus and when the menu opens.
        infoSprite.sprite = weaponInfoImages[27];

        // These three buttons only show a warning. None of gunButtons[1], [4] or [7] is wired to a
        // catalog entry.
        gunButtons[1].onClick.AddListener(() => ShowWarning("Under Construction"));
        gunButtons[4].onClick.AddListener(() => ShowWarning("Under Construction"));
        gunButtons[7].onClick.AddListener(() => ShowWarning("Under Construction"));


        // The first constructor argument equals the entry's position in weaponList. weaponImages,
        // the button wiring, the number-key bindings, weaponGuiImages, weaponInfoImages and
        // reloadVoices all index by that position. Inserting or reordering an entry shifts every
        // one of these lookups. The lambdas read weaponList[i] when clicked, not when wired.
        weapon = new Weapon(0, "Baretta", 1, 2, weaponImages[0], 6, 250, 9, 800, 9, 2, 20, 1, 1);
        weaponList.Add(weapon);
        // Both button sets point at entry 0 here: gunButtons[0] in the first set and
        // gunButtons[27] in the second. Some later entries are wired in only one set.
        gunButtons[0].onClick.AddListener(() => SetBuyButton(weaponList[0]));
        gunButtons[27].onClick.AddListener(() => SetBuyButton(weaponList[0]));

        weapon = new Weapon(1, "CZ75", 1, 2, weaponImages[1], 7, 600, 7, 500, 9, 3, 12, 1, 2);
        weaponList.Add(weapon);
        gunButtons[28].onClick.AddListener(() => SetBuyButton(weaponList[1]));

        weapon = new Weapon(2, "Deagle", 1, 2, weaponImages[2], 11, 267, 9, 650, 13, 4, 7, 1, 1);
        weaponList.Add(weapon);
        gunButtons[2].onClick.AddListener(() => SetBuyButton(weaponList[2]));
        gunButtons[29].onClick.AddListener(() => SetBuyButton(weaponList[2]));

        weapon = new Weapon(3, "FiveSeven", 1, 2, weaponImages[3], 7, 400, 7, 750, 12, 4, 20, 1, 1);
        weaponList.Add(weapon);
        gunButtons[3].onClick.AddListener(() => SetBuyButton(weaponList[3]));

        weapon = new Weapon(4, "Glock", 1, 2, weaponImages[4], 4, 400, 7, 400, 9, 5, 20, 1, 1);
        weaponList.Add(weapon);
        gunButtons[31].onClick.AddListener(() => SetBuyButton(weaponList[4]));

        weapon = new Weapon(5, "P250", 1, 2, weaponImages[5], 8, 400, 7, 300, 12, 2, 13, 1, 1);
        weaponList.Add(weapon);
        gunButtons[5].onClick.AddListener(() => SetBuyButton(weaponList[5]));
        gunButtons[32].onClick.AddListener(() => SetBuyButton(weaponList[5]));

        weapon = new Weapon(6, "P2000", 1, 2, weaponImages[6], 5, 350, 7, 200, 12, 3, 13, 1, 1);
        weaponList.Add(weapon);
        gunButtons[6].onClick.AddListener(() => SetBuyButton(weaponList[6]));

        weapon = new Weapon(7, "AK47", 4, 3, weaponImages[7], 10, 600, 7, 2700, 15, 3, 30, 2, 2);
        weaponList.Add(weapon);
        gunButtons[34].onClick.AddListener(() => SetBuyButton(weaponList[7]));

        weapon = new Weapon(8, "AUG", 4, 3, weaponImages[8], 9, 660, 11, 3300, 15, 2, 30, 2, 2);
        weaponList.Add(weapon);
        gunButtons[8].onClick.AddListener(() => SetBuyButton(weaponList[8]));

        weapon = new Weapon(9, "AWP", 4, 3, weaponImages[9], 20, 40, 13, 4750, 21, 2, 10, 3, 1);
        weaponList.Add(weapon);
        gunButtons[9].onClick.AddListener(() => SetBuyButton(weaponList[9]));
        gunButtons[36].onClick.AddListener(() => SetBuyButton(weaponList[9]));

        weapon = new Weapon(10, "Bison", 3, 3, weaponImages[10], 6, 750, 7, 1400, 10, 2, 64, 1, 2);
        weaponList.Add(weapon);
        gunButtons[10].onClick.AddListener(() => SetBuyButton(weaponList[10]));
        gunButtons[38].onClick.AddListener(() => SetBuyButton(weaponList[10]));

        weapon = new Weapon(11, "Famas", 4, 3, weaponImages[11], 8, 660, 9, 2250, 14, 3, 25, 2, 2);
        weaponList.Add(weapon);
        gunButtons[11].onClick.AddListener(() => SetBuyButton(weaponList[11]));

        weapon = new Weapon(12, "G3SG1", 4, 3, weaponImages[12], 11, 240, 10, 5000, 20, 2, 20, 3, 1);
        weaponList.Add(weapon);
        gunButtons[39].onClick.AddListener(() => SetBuyButton(weaponList[12]));

        weapon = new Weapon(13, "Galil", 4, 3, weaponImages[13], 8, 660, 7, 2000, 13, 2, 35, 2, 2);
        weaponList.Add(weapon);
        gunButtons[40].onClick.AddListener(() => SetBuyButton(weaponList[13]));

        weapon = new Weapon(14, "M4A1", 4, 3, weaponImages[14], 9, 660, 10, 3100, 15, 2, 30, 2, 2);
        weaponList.Add(weapon);
        gunButtons[14].onClick.AddListener(() => SetBuyButton(weaponList[14]));

        weapon = new Weapon(15, "M249", 2, 3, weaponImages[15], 9, 750, 7, 5750, 13, 1, 100, 3, 2);
        weaponList.Add(weapon);
        gunButtons[15].onClick.AddListener(() => SetBuyButton(weaponList[15]));
        gunButtons[42].onClick.AddListener(() => SetBuyButton(weaponList[15]));

        weapon = new Weapon(16, "Mac10", 3, 3, weaponImages[16], 6, 800, 7, 1050, 9, 2, 30, 1, 2);
        weaponList.Add(weapon);
        gunButtons[43].onClick.AddListener(() => SetBuyButton(weaponList[16]));

        weapon = new Weapon(17, "MP5", 3, 3, weaponImages[17], 6, 750, 7, 1500, 10, 3, 30, 1, 2);
        weaponList.Add(weapon);
        gunButtons[17].onClick.AddListener(() => SetBuyButton(weaponList[17]));

        weapon = new Weapon(18, "Negev", 2, 3, weaponImages[18], 9, 1000, 7, 5700, 13, 1, 100, 3, 2);
        weaponList.Add(weapon);
        gunButtons[18].onClick.AddListener(() => SetBuyButton(weaponList[18]));
        gunButtons[45].onClick.AddListener(() => SetBuyButton(weaponList[18]));

        weapon = new Weapon(19, "Nova", 2, 3, weaponImages[19], 8, 68, 5, 1200, 9, 3, 8, 3, 1);
        weaponList.Add(weapon);
        gunButtons[19].onClick.AddListener(() => SetBuyButton(weaponList[19]));
        gunButtons[46].onClick.AddListener(() => SetBuyButton(weaponList[19]));

        weapon = new Weapon(20, "P90", 3, 3, weaponImages[20], 8, 850, 8, 3250, 11, 2, 50, 1, 2);
        weaponList.Add(weapon);
        gunButtons[20].onClick.AddListener(() => SetBuyButton(weaponList[20]));
        gunButtons[47].onClick.AddListener(() => SetBuyButton(weaponList[20]));

        weapon = new Weapon(21, "SawedOff", 2, 3, weaponImages[21], 9, 70, 7, 1200, 9, 3, 7, 3, 1);
        weaponList.Add(weapon);
        gunButtons[48].onClick.AddListener(() => SetBuyButton(weaponList[21]));

        weapon = new Weapon(22, "Scar20", 4, 3, weaponImages[22], 12, 240, 10, 5000, 20, 2, 20, 3, 1);
        weaponList.Add(weapon);
        gunButtons[22].onClick.AddListener(() => SetBuyButton(weaponList[22]));

        weapon = new Weapon(23, "SG553", 4, 3, weaponImages[23], 11, 660, 10, 3000, 15, 2, 30, 2, 2);
        weaponList.Add(weapon);
        gunButtons[50].onClick.AddListener(() => SetBuyButton(weaponList[23]));

        weapon = new Weapon(24, "UMP45", 3, 3, weaponImages[24], 5, 660, 8, 1200, 10, 3, 25, 1, 2);
        weaponList.Add(weapon);
        gunButtons[24].onClick.AddListener(() => SetBuyButton(weaponList[24]));
        gunButtons[51].onClick.AddListener(() => SetBuyButton(weaponList[24]));

        weapon = new Weapon(25, "XM1014", 2, 3, weaponImages[25], 10, 70, 7, 2000, 9, 3, 7, 3, 1);
        weaponList.Add(weapon);
        gunButtons[52].onClick.AddListener(() => SetBuyButton(weaponList[25]));
        gunButtons[25].onClick.AddListener(() => SetBuyButton(weaponList[25]));

        weapon = new Weapon(26, "MP7", 3, 3, weaponImages[26], 6, 850, 7, 1700, 10, 3, 30, 1, 2);
        weaponList.Add(weapon);
        gunButtons[26].onClick.AddListener(() => SetBuyButton(weaponList[26]));
        gunButtons[53].onClick.AddListener(() => SetBuyButton(weaponList[26]));

        //Kevlar
        weapon = new Weapon(27, "Kevlar", 0, 0, weaponImages[26], 0, 0, 0, 1000, 0, 0, 0, 0, 0);
        // The two armor entries (positions 27 and 28) are bought through SetBuyButton's ID check,
        // which calls BuyKevlar or BuyKevlarHelmet with their own fixed prices. BuyWeapon is not
        // used for them.
        weaponList.Add(weapon);
        kevlarButton.onClick.AddListener(() => SetBuyButton(weaponList[27]));


        //KevlarHelmet
        weapon = new Weapon(28, "Kevlar+Helmet", 0, 0, weaponImages[26], 0, 0, 0, 650, 0, 0, 0, 0, 0);
        weaponList.Add(weapon);
        kevlarHelmetButton.onClick.AddListener(() => SetBuyButton(weaponList[28]));

    }

    /// <summary>
    /// Photon joined-room callback. It seeds 800 both locally and in the "money" property, because
    /// the purchase methods re-read that property before charging.
    /// </summary>
    void OnJoinedRoom()
    {
        money = 800;
        var tempProps = PhotonNetwork.player.allProperties;
        tempProps["money"] = money;
        PhotonNetwork.player.SetCustomProperties(tempProps);
        moneyText.text = money + " $";
    }





    /// <summary>
    /// Returns the menu to its group-choice state without closing the buy menu. It hides all twelve
    /// group panels, shows the placeholder, resets weaponGroup to 0 and restores the default info
    /// image. It leaves isActive and buyMenu untouched.
    /// </summary>
    private void CloseMenus()
    {
        emptyWeaponPanel.SetActive(true);
        weaponGroupSelected = false;
        weaponGroup = 0;
        terroristWeaponPanels[0].SetActive(false);
        terroristWeaponPanels[1].SetActive(false);
        terroristWeaponPanels[2].SetActive(false);
        terroristWeaponPanels[3].SetActive(false);
        terroristWeaponPanels[4].SetActive(false);
        terroristWeaponPanels[5].SetActive(false);
        counterWeaponPanels[0].SetActive(false);
        counterWeaponPanels[1].SetActive(false);
        counterWeaponPanels[2].SetActive(false);
        counterWeaponPanels[3].SetActive(false);
        counterWeaponPanels[4].SetActive(false);
        counterWeaponPanels[5].SetActive(false);
        infoSprite.sprite = weaponInfoImages[27];
    }


    /// <summary>
    /// Reads the "team" property on each call. For "t" it uses the terrorist panels and for "ct"
    /// the counter panels; any other value does nothing. Selections 1–6 call CloseMenus and then
    /// open the panel at index selection − 1, so only one panel shows. Selection 7 hides the menu.
    /// Example: selection 3 for "ct" shows counterWeaponPanels[2] and sets weaponGroup to 3.
    /// </summary>
    public void MainBuyMenuButton(int selection) 
    {
        if (PhotonNetwork.player.allProperties["team"].ToString() == "t") 
        {
            if(selection == 1)
            {
                CloseMenus();
                // CloseMenus has just shown the placeholder, so it is hidden again before the
                // group panel appears.
                emptyWeaponPanel.SetActive(false);
                terroristWeaponPanels[0].SetActive(true);
                weaponGroup = 1;
                weaponGroupSelected = true;
            }

            else if(selection == 2)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                terroristWeaponPanels[1].SetActive(true);
                weaponGroup = 2;
                weaponGroupSelected = true;
            }

            else if(selection == 3)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                terroristWeaponPanels[2].SetActive(true);
                weaponGroup = 3;
                weaponGroupSelected = true;
            }

            else if(selection == 4)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                terroristWeaponPanels[3].SetActive(true);
                weaponGroup = 4;
                weaponGroupSelected = true;
            }

            else if(selection == 5)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                terroristWeaponPanels[4].SetActive(true);
                weaponGroup = 5;
                weaponGroupSelected = true;

            }

            else if(selection == 6)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                terroristWeaponPanels[5].SetActive(true);
                weaponGroup = 6;
                weaponGroupSelected = true;                  
            }

            else if(selection == 7)
            {

            	// Clears any open group panel before the whole menu is hidden.
            	CloseMenus();
                buyMenu.SetActive(false);
            }
        }
        else if (PhotonNetwork.player.allProperties["team"].ToString() == "ct") 
        {

            Debug.Log("ct choosed");
            if(selection == 1)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                counterWeaponPanels[0].SetActive(true);
                weaponGroup = 1;
                weaponGroupSelected = true;
            }

            else if(selection == 2)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                counterWeaponPanels[1].SetActive(true);
                weaponGroup = 2;
                weaponGroupSelected = true;
            }

            else if(selection == 3)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                counterWeaponPanels[2].SetActive(true);
                weaponGroup = 3;
                weaponGroupSelected = true;
            }

            else if(selection == 4)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                counterWeaponPanels[3].SetActive(true);
                weaponGroup = 4;
                weaponGroupSelected = true;
            }

            else if(selection == 5)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                counterWeaponPanels[4].SetActive(true);
                weaponGroup = 5;
                weaponGroupSelected = true;

            }

            else if(selection == 6)
            {
                CloseMenus();
                emptyWeaponPanel.SetActive(false);
                counterWeaponPanels[5].SetActive(true);
                weaponGroup = 6;
                weaponGroupSelected = true;                  
            }

            else if(selection == 7)
            {
                buyMenu.SetActive(false);
                CloseMenus();
            }
        }
    }

    /// <summary>
    /// Returns the shared static flag, so every instance reports the same value.
    /// </summary>
    public bool GetIsActive()
    {
        return isActive;
    }

    /// <summary>
    /// Tops up the selected slot from its reserve and plays that weapon's reload sound, picked from
    /// reloadVoices by weapon ID. It sets the lock to GetReloadType() × 2 seconds. With no slot
    /// selected nothing happens. The branch also expects its slot to hold a weapon.
    /// </summary>
    public void ReloadWeapon() 
    {
        if (choosenWeaponIndex == 1)
        {
            weaponLockTime = boughtRifle.GetReloadType() * 2;
            reloadSource.clip = reloadVoices[boughtRifle.GetWeaponID()];
            reloadSource.Play();

            // The top-up needed is GetBatterySize() minus the loaded count. Example: size 30,
            // loaded 10, reserve 50 means 20 are needed, which is at most 50, so reserve becomes
            // 30 and loaded 30. With a reserve of 5 instead, the else branch gives loaded 15 and
            // reserve 0.
            if (boughtRifle.GetBatterySize () - boughtRifleBulletLeft <= boughtRifleBatteryLeft)
            {
                // The reserve is reduced before the loaded count changes. The same difference is
                // recomputed from the old loaded count on the next line; in the opposite order the
                // second difference would be 0.
                boughtRifleBatteryLeft -= boughtRifle.GetBatterySize () - boughtRifleBulletLeft;
                boughtRifleBulletLeft += boughtRifle.GetBatterySize () - boughtRifleBulletLeft;
            }

            else
            {
                boughtRifleBulletLeft += boughtRifleBatteryLeft;
                boughtRifleBatteryLeft = 0;
            }

        }

        else if (choosenWeaponIndex == 2)
        {
            // Same arithmetic as the rifle branch, applied to the pistol counters. With an empty
            // reserve it adds 0 but still plays the sound and sets the lock.
            weaponLockTime = boughtPistol.GetReloadType() * 2; 
            reloadSource.clip = reloadVoices[boughtPistol.GetWeaponID()];
            reloadSource.Play();

            if (boughtPistol.GetBatterySize () - boughtPistolBulletLeft <= boughtPistolBatteryLeft)
            {
                boughtPistolBatteryLeft -= boughtPistol.GetBatterySize () - boughtPistolBulletLeft;
                boughtPistolBulletLeft += boughtPistol.GetBatterySize () - boughtPistolBulletLeft;
            }

            else
            {
                boughtPistolBulletLeft += boughtPistolBatteryLeft;
                boughtPistolBatteryLeft = 0;
            }
        }
    }

    /// <summary>
    /// Spends one loaded round of the selected slot when the lock is clear, then sets the lock to
    /// 60 / GetFireRate() seconds. Example: a rate of 600 gives 0.1 s between shots. When the
    /// loaded count hits 0, ReloadWeapon runs at once, and its lock time replaces the shot's.
    /// </summary>
    public void FireWeapon() 
    {

        if(!weaponLocked)
        {
            if (choosenWeaponIndex == 1)
            {
                if (boughtRifleBulletLeft > 0)
                {
                    boughtRifleBulletLeft--;
                    weaponLockTime = 60.0f / boughtRifle.GetFireRate();
                }

                // A separate if, not else, so an attempt to fire with 0 loaded also starts a
                // reload.
                if(boughtRifleBulletLeft == 0)
                {
                    ReloadWeapon();
                }
            }

            else if (choosenWeaponIndex == 2)
            {
                if (boughtPistolBulletLeft > 0)
                {
                    boughtPistolBulletLeft--;
                    weaponLockTime = 60.0f / boughtPistol.GetFireRate();
                }
                if(boughtPistolBulletLeft == 0)
                {
                    ReloadWeapon();
                }
            }
        }
    }

    /// <summary>
    /// Toggles the menu. It opens only inside the buy zone and closes from anywhere. It is the same
    /// logic the B key runs in Update, for callers such as a UI button.
    /// </summary>
    public void BuyMenuOpen(){

        if(mC.GetInZone() == true && isActive == false)
        {
            isActive = true;
            buyMenu.SetActive(true);
            infoSprite.sprite = weaponInfoImages[27];
        }

        else if(isActive == true)
        {
            emptyWeaponPanel.SetActive(true);
            buyMenu.SetActive(false);
            weaponGroupSelected = false;
            terroristWeaponPanels[0].SetActive(false);
            terroristWeaponPanels[1].SetActive(false);
            terroristWeaponPanels[2].SetActive(false);
            terroristWeaponPanels[3].SetActive(false);
            terroristWeaponPanels[4].SetActive(false);
            terroristWeaponPanels[5].SetActive(false);
            counterWeaponPanels[0].SetActive(false);
            counterWeaponPanels[1].SetActive(false);
            counterWeaponPanels[2].SetActive(false);
            counterWeaponPanels[3].SetActive(false);
            counterWeaponPanels[4].SetActive(false);
            counterWeaponPanels[5].SetActive(false);
            isActive = false;
        }
    }

    // Update is called once per frame
    void Update () {

	    // Reload runs before the lock is evaluated, so the lock it sets takes effect in the same
	    // frame.
	    if (Input.GetKeyDown(KeyCode.R))
        {
            ReloadWeapon();
        }

        // While time remains the slot is locked. FireWeapon only reads weaponLocked, so the lock a
        // shot sets applies from the next Update. Example: a 0.1 s lock at 60 fps lasts about six
        // frames.
        if(weaponLockTime > 0)
        {
            weaponLockTime -= Time.deltaTime;
            weaponLocked = true;
        }

        else
        {
            weaponLocked = false;

            // With the timer expired, the selected slot stays locked when its loaded and reserve
            // counts add up to 0, which stops firing with no ammunition.
            if (choosenWeaponIndex == 2)
            {
                if(boughtPistolBatteryLeft + boughtPistolBulletLeft <= 0)
                {
                    weaponLocked = true;
                }
            }
            else if (choosenWeaponIndex == 1)
            {
                if (boughtRifleBatteryLeft + boughtRifleBulletLeft <= 0)
                {
                    weaponLocked = true;
                }
            }
        }

        // Shows loaded/reserve for the selected slot. With no slot selected the text is left as it
        // was.
        if(choosenWeaponIndex == 1)
        {
            batteryText.text = boughtRifleBulletLeft + "/" + boughtRifleBatteryLeft;
        }

        else if(choosenWeaponIndex == 2)
        {
            batteryText.text =  boughtPistolBulletLeft + "/" + boughtPistolBatteryLeft;
        }
        armorText.text = armorValue.ToString();


        // B toggles the menu with the same checks as BuyMenuOpen.
        if (Input.GetKeyDown(KeyCode.B))
        {
            if(mC.GetInZone() == true && isActive == false)
            {
                isActive = true;
                buyMenu.SetActive(true);
                infoSprite.sprite = weaponInfoImages[27];
            }

            else if(isActive == true)
            {
                emptyWeaponPanel.SetActive(true);
                buyMenu.SetActive(false);
                weaponGroupSelected = false;
                terroristWeaponPanels[0].SetActive(false);
                terroristWeaponPanels[1].SetActive(false);
                terroristWeaponPanels[2].SetActive(false);
                terroristWeaponPanels[3].SetActive(false);
                terroristWeaponPanels[4].SetActive(false);
                terroristWeaponPanels[5].SetActive(false);
                counterWeaponPanels[0].SetActive(false);
                counterWeaponPanels[1].SetActive(false);
                counterWeaponPanels[2].SetActive(false);
                counterWeaponPanels[3].SetActive(false);
                counterWeaponPanels[4].SetActive(false);
                counterWeaponPanels[5].SetActive(false);
                isActive = false;
            }
        }

        // Outside the buy zone the menu is closed on every frame. This runs after the B check, so
        // a B press outside the zone leaves the menu closed.
        if(mC.GetInZone() == false)
        {
            emptyWeaponPanel.SetActive(true);
            buyMenu.SetActive(false);
            weaponGroupSelected = false;
            terroristWeaponPanels[0].SetActive(false);
            terroristWeaponPanels[1].SetActive(false);
            terroristWeaponPanels[2].SetActive(false);
            terroristWeaponPanels[3].SetActive(false);
            terroristWeaponPanels[4].SetActive(false);
            terroristWeaponPanels[5].SetActive(false);
            counterWeaponPanels[0].SetActive(false);
            counterWeaponPanels[1].SetActive(false);
            counterWeaponPanels[2].SetActive(false);
            counterWeaponPanels[3].SetActive(false);
            counterWeaponPanels[4].SetActive(false);
            counterWeaponPanels[5].SetActive(false);
            isActive = false;
        }

        // Number keys work in two stages. With no group chosen they open a group panel, and with a
        // group chosen the same keys buy. Because the second stage is an else-if, a key that opens
        // a group in this frame is not also read as a purchase.
        if(weaponGroupSelected == false && isActive == true)
        {
            
            // Key 0 closes the whole menu and restores the default info image.
            if (Input.GetKeyDown(KeyCode.Keypad0 ) || Input.GetKeyDown(KeyCode.Alpha0 ))
            {
            	emptyWeaponPanel.SetActive(true);
                buyMenu.SetActive(false);
                weaponGroupSelected = false;
                terroristWeaponPanels[0].SetActive(false);
                terroristWeaponPanels[1].SetActive(false);
                terroristWeaponPanels[2].SetActive(false);
                terroristWeaponPanels[3].SetActive(false);
                terroristWeaponPanels[4].SetActive(false);
                terroristWeaponPanels[5].SetActive(false);
                counterWeaponPanels[0].SetActive(false);
                counterWeaponPanels[1].SetActive(false);
                counterWeaponPanels[2].SetActive(false);
                counterWeaponPanels[3].SetActive(false);
                counterWeaponPanels[4].SetActive(false);
                counterWeaponPanels[5].SetActive(false);
                infoSprite.sprite = weaponInfoImages[27];
                isActive = false;
            }


            // The team property is read every frame the menu is open. Values other than "t" and
            // "ct" leave the number keys with no effect.
            if (PhotonNetwork.player.allProperties["team"].ToString() == "t")
            {
                if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    terroristWeaponPanels[0].SetActive(true);
                    weaponGroup = 1;
                    weaponGroupSelected = true;   
                }
                
                else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    terroristWeaponPanels[1].SetActive(true);
                    weaponGroup = 2;
                    weaponGroupSelected = true;                
                }

                else if(Input.GetKeyDown(KeyCode.Alpha3 ) || Input.GetKeyDown(KeyCode.Keypad3 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    terroristWeaponPanels[2].SetActive(true);
                    weaponGroup = 3;
                    weaponGroupSelected = true;                     
                }

                else if(Input.GetKeyDown(KeyCode.Alpha4 ) || Input.GetKeyDown(KeyCode.Keypad4 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    terroristWeaponPanels[3].SetActive(true);
                    weaponGroup = 4;
                    weaponGroupSelected = true;                     
                }

                else if(Input.GetKeyDown(KeyCode.Alpha5 ) || Input.GetKeyDown(KeyCode.Keypad5 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    terroristWeaponPanels[4].SetActive(true);
                    weaponGroup = 5;
                    weaponGroupSelected = true;                     

                }

                else if(Input.GetKeyDown(KeyCode.Alpha6 ) || Input.GetKeyDown(KeyCode.Keypad6 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    terroristWeaponPanels[5].SetActive(true);
                    weaponGroup = 6;
                    weaponGroupSelected = true;                     
                }
            }
            else if (PhotonNetwork.player.allProperties["team"].ToString() == "ct") 
            {
                Debug.Log("ct choosed");

                if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    counterWeaponPanels[0].SetActive(true);
                    weaponGroup = 1;
                    weaponGroupSelected = true;   
                    Debug.Log("CT Succesfully selected");         
                }
                
                else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    counterWeaponPanels[1].SetActive(true);
                    weaponGroup = 2;
                    weaponGroupSelected = true;                
                }

                else if(Input.GetKeyDown(KeyCode.Alpha3 ) || Input.GetKeyDown(KeyCode.Keypad3 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    counterWeaponPanels[2].SetActive(true);
                    weaponGroup = 3;
                    weaponGroupSelected = true;                     
                }

                else if(Input.GetKeyDown(KeyCode.Alpha4 ) || Input.GetKeyDown(KeyCode.Keypad4 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    counterWeaponPanels[3].SetActive(true);
                    weaponGroup = 4;
                    weaponGroupSelected = true;                     
                }

                else if(Input.GetKeyDown(KeyCode.Alpha5 ) || Input.GetKeyDown(KeyCode.Keypad5 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    counterWeaponPanels[4].SetActive(true);
                    weaponGroup = 5;
                    weaponGroupSelected = true;                     

                }

                else if(Input.GetKeyDown(KeyCode.Alpha6 ) || Input.GetKeyDown(KeyCode.Keypad6 ))
                {
                    emptyWeaponPanel.SetActive(false);
                    counterWeaponPanels[5].SetActive(true);
                    weaponGroup = 6;
                    weaponGroupSelected = true;                     
                }
            }
        }

        else if(weaponGroupSelected == true && isActive == true)
        {
            // Key 0 resets weaponGroup to 0 through CloseMenus. No case below then matches in this
            // frame, and the next frame is back to choosing a group.
            if (Input.GetKeyDown(KeyCode.Keypad0 ) || Input.GetKeyDown(KeyCode.Alpha0 ))
            {
                CloseMenus();
            }

            // A key's item depends on the group and, for some keys, on the team. Example: in group
            // 1, key 1 buys entry 4 for "t" and entry 6 otherwise. Any team value other than "t"
            // takes the second choice in these inner checks.
            switch(weaponGroup)
            {

                case 1:
                    if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[4]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[6]);   
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                    {
                        BuyWeapon(weaponList[0]);
                    }

                    else if(Input.GetKeyDown(KeyCode.Alpha3 ) || Input.GetKeyDown(KeyCode.Keypad3 ))
                    {
                        BuyWeapon(weaponList[5]);
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha4 ) || Input.GetKeyDown(KeyCode.Keypad4 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[1]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[3]);
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha5 ) || Input.GetKeyDown(KeyCode.Keypad5 ))
                    {
                        BuyWeapon(weaponList[2]);
                    }
                    break;

                // Group 2. Only key 3 depends on team: "t" buys entry 21 and other teams get a
                // warning.
                case 2:
                    if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                    {
                        BuyWeapon(weaponList[19]);
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                    {
                        BuyWeapon(weaponList[25]);
                    }

                    else if(Input.GetKeyDown(KeyCode.Alpha3 ) || Input.GetKeyDown(KeyCode.Keypad3 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[21]);
                        }
                        else
                        {
                            ShowWarning("Under Construction !!!");
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha4 ) || Input.GetKeyDown(KeyCode.Keypad4 ))
                    {
                        BuyWeapon(weaponList[15]);
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha5 ) || Input.GetKeyDown(KeyCode.Keypad5 ))
                    {
                        BuyWeapon(weaponList[18]);
                    }
                    break;

                // Group 3. Only key 1 depends on team: "t" buys entry 16 and other teams entry 17.
                case 3:
                    if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[16]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[17]);
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                    {
                        BuyWeapon(weaponList[26]);
                    }

                    else if(Input.GetKeyDown(KeyCode.Alpha3 ) || Input.GetKeyDown(KeyCode.Keypad3 ))
                    {
                        BuyWeapon(weaponList[24]);
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha4 ) || Input.GetKeyDown(KeyCode.Keypad4 ))
                    {
                        BuyWeapon(weaponList[20]);
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha5 ) || Input.GetKeyDown(KeyCode.Keypad5 ))
                    {
                        BuyWeapon(weaponList[10]);
                    }
                    break;

                // Group 4 is the only group with a key 6 binding. Key 3 shows a warning for every
                // team.
                case 4:
                    if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[13]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[11]);
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[7]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[14]);
                        }
                    }

                    else if(Input.GetKeyDown(KeyCode.Alpha3 ) || Input.GetKeyDown(KeyCode.Keypad3 ))
                    {
                        ShowWarning("Under Construction !!!");
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha4 ) || Input.GetKeyDown(KeyCode.Keypad4 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[23]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[8]);
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha5 ) || Input.GetKeyDown(KeyCode.Keypad5 ))
                    {
                        BuyWeapon(weaponList[9]);
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha6 ) || Input.GetKeyDown(KeyCode.Keypad6 ))
                    {
                        if(PhotonNetwork.player.allProperties["team"].ToString() == "t")
                        {
                            BuyWeapon(weaponList[12]);
                        }
                        else
                        {
                            BuyWeapon(weaponList[22]);
                        }
                    }
                    break;

                // Group 5 repeats BuyKevlar (key 1) and BuyKevlarHelmet (key 2) inline with the
                // same prices, checks and menu close.
                case 5:
                    if(Input.GetKeyDown(KeyCode.Alpha1 ) || Input.GetKeyDown(KeyCode.Keypad1 ))
                    {
                        if(money >= 650 && armorValue != 100)
                        {
                            PutArmor(50);

                            var tempProps = PhotonNetwork.player.allProperties;
                            money = int.Parse(tempProps["money"].ToString());
                            money -= 650;
                            tempProps["money"] = money;
                            PhotonNetwork.player.SetCustomProperties(tempProps);
                            moneyText.text = money + " $";


                            emptyWeaponPanel.SetActive(true);
                            buyMenu.SetActive(false);
                            weaponGroupSelected = false;
                            terroristWeaponPanels[0].SetActive(false);
                            terroristWeaponPanels[1].SetActive(false);
                            terroristWeaponPanels[2].SetActive(false);
                            terroristWeaponPanels[3].SetActive(false);
                            terroristWeaponPanels[4].SetActive(false);
                            terroristWeaponPanels[5].SetActive(false);
                            counterWeaponPanels[0].SetActive(false);
                            counterWeaponPanels[1].SetActive(false);
                            counterWeaponPanels[2].SetActive(false);
                            counterWeaponPanels[3].SetActive(false);
                            counterWeaponPanels[4].SetActive(false);
                            counterWeaponPanels[5].SetActive(false);

                            isActive = false;
                        }
                        else if (money < 650)
                        {
                            ShowWarning("Not enough money");
                        }
                        else
                        {
                            ShowWarning("Armor is full");
                        }
                    }
                    else if(Input.GetKeyDown(KeyCode.Alpha2 ) || Input.GetKeyDown(KeyCode.Keypad2 ))
                    {
                        if(money >= 1000 && armorValue != 100)
                        {
                            SetArmor(100);
                            var tempProps = PhotonNetwork.player.allProperties;
                            money = int.Parse(tempProps["money"].ToString());
                            money -= 1000;
                            tempProps["money"] = money;
                            PhotonNetwork.player.SetCustomProperties(tempProps);
                            moneyText.text = money + " $";


                            emptyWeaponPanel.SetActive(true);
                            buyMenu.SetActive(false);
                            weaponGroupSelected = false;
                            terroristWeaponPanels[0].SetActive(false);
                            terroristWeaponPanels[1].SetActive(false);
                            terroristWeaponPanels[2].SetActive(false);
                            terroristWeaponPanels[3].SetActive(false);
                            terroristWeaponPanels[4].SetActive(false);
                            terroristWeaponPanels[5].SetActive(false);
                            counterWeaponPanels[0].SetActive(false);
                            counterWeaponPanels[1].SetActive(false);
                            counterWeaponPanels[2].SetActive(false);
                            counterWeaponPanels[3].SetActive(false);
                            counterWeaponPanels[4].SetActive(false);
                            counterWeaponPanels[5].SetActive(false);

                            isActive = false;

                        }
                        else if (money < 1000)
                        {
                            ShowWarning("Not enough money");
                        }
                        else
                        {
                            ShowWarning("Armor is full");
                        }
                    }
                    // No case exists for group 6, so its panel opens but number keys buy nothing
                    // there.
                    break;
            }
        }
    }

    /// <summary>
    /// Refills both slots' counters from their Weapon's GetMainBulletLeft and GetBatteryBulletLeft,
    /// the same source BuyWeapon reads on purchase. Empty slots are skipped.
    /// </summary>
    public void MakeBulletsFull()
    {
        if (boughtPistol != null)
        {
            boughtPistolBulletLeft = boughtPistol.GetMainBulletLeft ();
            boughtPistolBatteryLeft = boughtPistol.GetBatteryBulletLeft();
        }

        if (boughtRifle != null)
        {
            boughtRifleBulletLeft = boughtRifle.GetMainBulletLeft () ;
            boughtRifleBatteryLeft = boughtRifle.GetBatteryBulletLeft();
        }
 
    }

    /// <summary>
    /// Reflects the flag from the latest Update: the timer is running or the selected slot has no
    /// ammunition.
    /// </summary>
    public bool GetLocked()
    {
        return weaponLocked;
    }

    /// <summary>
    /// Overwrites the balance with no cap, then pushes it to the "money" property and the on-screen
    /// text.
    /// </summary>
    public void SetMoney(int dollar)
    {

        money = dollar;
        var tempProps = PhotonNetwork.player.allProperties;
        tempProps["money"] = money;
        PhotonNetwork.player.SetCustomProperties(tempProps);
        moneyText.text = money + "$";
    }

    /// <summary>
    /// Adds to the balance and caps it at 16000, so 15500 + 1000 gives 16000. It writes the "money"
    /// property but does not refresh the money text.
    /// </summary>
    public void PutMoney(int puttedMoney)
    {

        money += puttedMoney;
        if(money > 16000)
        {
            money = 16000;
        }

        var tempProps = PhotonNetwork.player.allProperties;
        tempProps["money"] = money;
        PhotonNetwork.player.SetCustomProperties(tempProps);
    }

    public int GetMoney()
    {
        return money;
    }

    public int GetArmor()
    {
        return armorValue;
    }
    
    /// <summary>
    /// Adds armor and caps it at 100. Example: 80 + 50 gives 100.
    /// </summary>
    public void PutArmor(int armor)
    {
        armorValue += armor;
        if(armorValue > 100)
        {
            armorValue = 100;
        }
    }

    /// <summary>
    /// Sets armor directly with no range check.
    /// </summary>
    public void SetArmor(int armor)
    {
        armorValue = armor;
    }

    /// <summary>
    /// Same cap and property write as PutMoney, and it also refreshes the money text.
    /// </summary>
    public void AddMoney(int dollar)
    {

        money += dollar;
        if(money > 16000)
        {
            money = 16000;
        }

        var tempProps = PhotonNetwork.player.allProperties;
        tempProps["money"] = money;
        PhotonNetwork.player.SetCustomProperties(tempProps);
        moneyText.text = money + "$";
    }
}
