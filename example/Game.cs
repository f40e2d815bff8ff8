// The example: it does Unity's part for the game's scripts. It builds the scene "gameScene" in code, as the Unity
// editor's scene would (objects, scripts, public fields, button wiring, prefabs, blank placeholder art), runs the
// frames on the engine stand-in, and plays the player's input and the other players' moves from commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each command first changes input, the scene or remote state, and only then are frames run, so
/// what a command does shows up in the same call's output or at the next show.
/// </summary>
public class Game
{
    public Game()
    {
        // Registers the builder under the scene name before loading that name, then runs one frame
        // so the scene's scripts have run once before the first command.
        Engine.Scenes["gameScene"] = BuildScene;
        Engine.Load("gameScene");
        Engine.Frame();
    }

    /// <summary>
    /// Every scene object comes from here. A null parent leaves the object at the root, and active
    /// false hides the object and, through activeInHierarchy, all of its children.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each button also gets an Image, and the buy slots later read that Image back as their
    /// picture. A null click leaves the button for a script to wire up.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction click = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (click != null) button.onClick.AddListener(click);
        return button;
    }

    static InputField Field(string name, Transform parent) { return Obj(name, parent).AddComponent<InputField>(); }

    /// <summary>
    /// Gives blank sprites named by prefix and index, so Sprites("Weapon", 3) gives Weapon0,
    /// Weapon1 and Weapon2, and tests compare these names.
    /// </summary>
    static Sprite[] Sprites(string name, int count) { return Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray(); }

    /// <summary>
    /// Makes a root map object with a collider. Only the Block tag gives a solid collider and every
    /// other tag gives a trigger, so the buy zones and spawn points are triggers while the wall
    /// blocks.
    /// </summary>
    static GameObject Solid(string name, string tag, float x, float y)
    {
        GameObject go = Obj(name, null);
        go.tag = tag;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider2D>().isTrigger = tag != "Block";
        return go;
    }

    /// <summary>
    /// Wires the canvas scripts to their panels, labels and buttons. Templates go under the
    /// inactive Prefabs root, so they and their labels never count as active on screen.
    /// </summary>
    static void BuildScene()
    {
        Transform prefabs = Obj("Prefabs", null, false).transform;
        GameObject canvas = new GameObject("Canvas");
        Transform c = canvas.transform;
        // The canvas gets a fixed view id and carries the match-wide scripts, so remote rpc
        // commands aimed at Canvas reach all of those scripts.
        canvas.AddComponent<PhotonView>().viewID = 1;
        canvas.AddComponent<AudioSource>();
        ConnectServer cs = canvas.AddComponent<ConnectServer>();
        BuyMenuController buy = canvas.AddComponent<BuyMenuController>();
        ListMaker list = canvas.AddComponent<ListMaker>();
        InGameMenuController menu = canvas.AddComponent<InGameMenuController>();
        SkinSelection skins = canvas.AddComponent<SkinSelection>();
        AdManager ads = new GameObject("AdsObject").AddComponent<AdManager>();

        GameObject lobby = Obj("LobbyPanel", c, false);
        Transform l = lobby.transform;
        cs.canvas = lobby;
        skins.lobbyPanel = lobby;
        cs.nickField = Field("NickField", l);
        cs.roomNameField = Field("RoomNameField", l);
        Btn("CreateRoom", l, cs.CreateRoomButton);
        Btn("JoinRoom", l, cs.JoinRoomButton);
        Btn("RandomRoom", l, cs.RandomJoinRoom);
        Btn("EarnTicket", l, () => ads.ShowAd());
        Btn("Skins", l, cs.SkinSelectionMenuButton);
        Btn("BugReport", l, cs.BugReportButton);
        cs.roomListPanel = Obj("RoomListPanel", l);
        cs.totalPlayerText = Label("TotalPlayerText", l);
        ads.ticketText = Label("TicketText", l);
        // The warning and connecting texts hang from the canvas, not from the lobby, so they stay
        // visible while the lobby panel is off.
        ads.warningText = Label("AdsWarningText", c);
        cs.connectingText = Label("ConnectingText", c, "Connecting...");
        cs.warningText = Label("WarningText", c);

        GameObject skinPanel = Obj("SkinSelectionPanel", c, false);
        cs.skinSelectionPanel = skinPanel;
        skins.skinSelectionPanel = skinPanel;
        skins.terroristSkins = Sprites("TerroristSkin", 4);
        skins.counterSkins = Sprites("CounterSkin", 4);
        for (int i = 0; i < 4; i++)
        {
            // Copies the index because the for loop shares one i across all iterations, so without
            // the copy every lambda would see 4.
            int number = i;
            Btn("Skin" + i, skinPanel.transform, () => skins.SelectSkin(number));
        }

        GameObject match = Obj("MatchPanel", c, false);
        Transform m = match.transform;
        cs.matchPanel = match;
        cs.healthText = Label("HealthText", m);
        cs.roundTimerText = Label("RoundTimerText", m);
        cs.winnerText = Label("WinnerText", m);
        cs.tScoreText = Label("TScoreText", m);
        cs.ctScoreText = Label("CTScoreText", m);
        buy.moneyText = Label("MoneyText", m);
        buy.armorText = Label("ArmorText", m);
        buy.batteryText = Label("AmmoText", m);
        // The rifle and pistol slot buttons lend their Images to the buy controller for its slot
        // pictures, while the bomb slot is a plain image with no button.
        buy.playerRifleGui = Btn("Rifle", m, buy.SetRifleButton).GetComponent<Image>();
        buy.playerPistolGui = Btn("Pistol", m, buy.SetPistolButton).GetComponent<Image>();
        buy.playerBombGui = Obj("Bomb", m).AddComponent<Image>();
        cs.shoppingCart = Btn("ShoppingCart", m, buy.BuyMenuOpen).gameObject;
        Btn("Menu", m, menu.MenuButton);
        Btn("Score", m, list.ScoreButton);
        cs.killUIPanel = Obj("KillFeedPanel", m);
        cs.startMatchButton = Btn("StartMatch", m, cs.StartMatchButton).gameObject;
        cs.startMatchButton.SetActive(false);
        cs.teamSelectionButtons = Obj("TeamSelectionButtons", m, false);
        Btn("Terrorist", cs.teamSelectionButtons.transform, cs.TerrorButton);
        Btn("Counter", cs.teamSelectionButtons.transform, cs.CounterButton);

        cs.movementPanel = Obj("MovementPanel", c, false);
        Transform move = cs.movementPanel.transform;
        // With no coordinates given, press and drag use these objects' own positions, so the stick
        // sits at (100, 100) with radius 50, fire at (700, 250) and aim at (700, 100).
        UfoController stick = Obj("MoveUFO", move).AddComponent<UfoController>();
        stick.radius = 50;
        stick.transform.localPosition = new Vector3(100, 100, 0);
        Obj("SplitButton", move).AddComponent<SplitButton>();
        Obj("FireButton", move).AddComponent<FireButton>().transform.localPosition = new Vector3(700, 250, 0);
        Obj("AimStick", move).AddComponent<AngleController>().transform.localPosition = new Vector3(700, 100, 0);

        buy.buyMenu = Obj("BuyMenu", c, false);
        Transform b = buy.buyMenu.transform;
        buy.mainBuyMenuButtons = new[] { "Pistols", "Heavy", "SMGs", "Rifles", "Equipment", "Grenades", "Back" }.Select(n => Btn(n, b)).ToArray();
        buy.emptyWeaponPanel = Obj("EmptyWeaponPanel", b);
        buy.infoPanel = Obj("InfoPanel", b);
        buy.infoPanel.AddComponent<Image>();
        buy.buyButton = Btn("Buy", b);
        buy.warningText = Label("BuyWarningText", c);
        GameObject equipment = Obj("EquipmentPanel", b, false), grenades = Obj("GrenadePanel", b, false);
        // Both team lists end with the same equipment and grenade panels, so their fifth and sixth
        // entries are shared and only the four gun groups differ by team.
        buy.terroristWeaponPanels = new[] { "TPistols", "THeavy", "TSMGs", "TRifles" }.Select(n => Obj(n + "Panel", b, false)).Concat(new[] { equipment, grenades }).ToArray();
        buy.counterWeaponPanels = new[] { "CTPistols", "CTHeavy", "CTSMGs", "CTRifles" }.Select(n => Obj(n + "Panel", b, false)).Concat(new[] { equipment, grenades }).ToArray();
        // buttons 0 to 26 are the counter terrorists' guns, 27 to 53 the terrorists', each in its gun's group panel
        int[] group = { 1, 1, 1, 1, 1, 1, 1, 4, 4, 4, 3, 4, 4, 4, 4, 2, 3, 3, 2, 2, 3, 2, 4, 4, 3, 2, 3 };
        // Button i takes the counter list below 27 and the terrorist list otherwise, then goes
        // into panel group[i % 27] - 1. For example, Gun34 gives 34 % 27 = 7, its group entry is
        // 4, so it goes to index 3, TRiflesPanel.
        buy.gunButtons = Enumerable.Range(0, 54).Select(i => Btn("Gun" + i, (i < 27 ? buy.counterWeaponPanels : buy.terroristWeaponPanels)[group[i % 27] - 1].transform)).ToArray();
        buy.kevlarButton = Btn("Kevlar", equipment.transform);
        buy.kevlarHelmetButton = Btn("KevlarHelmet", equipment.transform);
        // There is one weapon sprite and one reload clip for each of the 27 guns. Info and gui
        // images go past 26, and tests read index 27 of both when no gun is chosen or held.
        buy.weaponImages = Sprites("Weapon", 27);
        buy.weaponInfoImages = Sprites("WeaponInfo", 30);
        buy.weaponGuiImages = Sprites("WeaponGui", 28);
        buy.reloadVoices = Enumerable.Range(0, 27).Select(i => new AudioClip("Reload" + i)).ToArray();

        cs.quitPanel = Obj("QuitPanel", c, false);
        Btn("QuitYes", cs.quitPanel.transform, cs.QuitYesButton);
        Btn("QuitNo", cs.quitPanel.transform, cs.QuitNoButton);

        menu.inGameMenuPanel = Obj("InGameMenuPanel", c, false);
        Transform g = menu.inGameMenuPanel.transform;
        Btn("CloseMenu", g, menu.CloseMenu);
        Btn("QuitGame", g, menu.QuitGame);
        Btn("QuitToMenu", g, menu.QuitToMenu);
        Btn("KickPlayer", g, menu.KickPlayer);
        Btn("VoteRestart", g, menu.VoteRestartMatch);
        menu.kickPanel = Obj("KickPanel", c, false);
        Btn("CloseKickPanel", menu.kickPanel.transform, menu.CloseKickPanel);
        menu.kickTable = Obj("KickTable", c, false);
        menu.kickTable.AddComponent<KickVotePanelController>().infoText = Label("KickInfoText", menu.kickTable.transform);
        Btn("YesToKick", menu.kickTable.transform, menu.YesToKick);
        Btn("NoToKick", menu.kickTable.transform, menu.NoToKick);
        menu.voteRestartPanel = Obj("VoteRestartPanel", c, false);
        Btn("YesToRestart", menu.voteRestartPanel.transform, menu.YesToRestart);
        Btn("NoToRestart", menu.voteRestartPanel.transform, menu.NoToRestart);
        menu.warningText = Label("MenuWarningText", c);

        list.scorePanel = Obj("ScorePanel", c, false);
        Transform s = list.scorePanel.transform;
        list.roomNameText = Label("RoomNameText", s);
        list.tNamePanel = Obj("TNamePanel", s);
        list.tScorePanel = Obj("TScorePanel", s);
        list.tDeathPanel = Obj("TDeathPanel", s);
        list.ctNamePanel = Obj("CTNamePanel", s);
        list.ctScorePanel = Obj("CTScorePanel", s);
        list.ctDeathPanel = Obj("CTDeathPanel", s);
        Btn("CloseScore", s, list.ScoreCloseButton);
        list.tNameText = Label("TName", prefabs);
        list.tScoreText = Label("TKills", prefabs);
        list.tDeathText = Label("TDeaths", prefabs);
        list.ctNameText = Label("CTName", prefabs);
        list.ctScoreText = Label("CTKills", prefabs);
        list.ctDeathText = Label("CTDeaths", prefabs);
        list.deadNameText = Label("DeadName", prefabs);
        list.deadScoreText = Label("DeadScore", prefabs);

        cs.bugReportMenu = Obj("BugReportMenu", c, false);
        BugReport bug = cs.bugReportMenu.AddComponent<BugReport>();
        bug.nameField = Field("NameField", cs.bugReportMenu.transform);
        bug.eMailField = Field("EMailField", cs.bugReportMenu.transform);
        bug.messageField = Field("MessageField", cs.bugReportMenu.transform);
        Btn("Send", cs.bugReportMenu.transform, bug.SendMessageButton);
        Btn("CloseBugReport", cs.bugReportMenu.transform, bug.CloseBugReport);
        bug.warningText = Label("BugWarningText", c);

        cs.godCamera = new GameObject("GodCamera");
        cs.godCamera.AddComponent<Camera>();
        // Makes eight spawn points. The first four sit at x -10 and the rest at x 10, and y is i %
        // 4 * 2 - 3, giving -3, -1, 1 and 3.
        cs.spawnPoints = Enumerable.Range(0, 8).Select(i => Solid("SpawnPoint" + i, "Untagged", i < 4 ? -10 : 10, i % 4 * 2 - 3)).ToArray();
        // The buy zones carry the tags TBuy and CTBuy, and tests address them by name in send
        // commands.
        Solid("TBuy", "TBuy", -10, 0);
        Solid("CTBuy", "CTBuy", 10, 0);
        Solid("Wall", "Block", 0, 8);

        // The map camera is a template under Prefabs, and its CameraMover is pointed at its own
        // object.
        cs.mapCam = Obj("MapCamera", prefabs);
        cs.mapCam.AddComponent<Camera>();
        cs.mapCam.AddComponent<Rigidbody2D>();
        cs.mapCam.AddComponent<CameraMover>().camera = cs.mapCam;
        cs.killUIObject = Obj("KillEntry", prefabs);
        DestroyKillObject entry = cs.killUIObject.AddComponent<DestroyKillObject>();
        entry.killerName = Label("KillerName", entry.transform);
        entry.killWeapon = Obj("KillIcon", entry.transform).AddComponent<Image>();
        entry.deadName = Label("DeadName", entry.transform);
        cs.eatenGraphics = Sprites("KillIcon", 28);
        cs.roomListPrefab = Btn("RoomButton", prefabs);
        RoomListTextController roomText = cs.roomListPrefab.gameObject.AddComponent<RoomListTextController>();
        roomText.roomNameText = Label("RoomName", roomText.transform);
        roomText.numberOfPlayersText = Label("RoomPlayers", roomText.transform);
        menu.kickPlayerButton = Btn("KickButton", prefabs);
        menu.kickPlayerButton.gameObject.AddComponent<PlayerListTextController>().playerNameText = Label("PlayerName", menu.kickPlayerButton.transform);
        // The two player templates differ only in name and team tag.
        Cell("PlayerObject", "Terrorist", prefabs, buy.weaponImages);
        Cell("PlayerObject2", "Counter", prefabs, buy.weaponImages);
        GameObject bullet = Obj("Bullet", prefabs);
        bullet.AddComponent<PhotonView>();
        bullet.AddComponent<BoxCollider2D>().isTrigger = true;
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<BulletTransform>().speed = 10;
        // The bullet is registered in Resources.prefabs under its name, as Cell does for the
        // player templates.
        Resources.prefabs["Bullet"] = bullet;
    }

    /// <summary>
    /// Builds a player template: a body with view, sprite, physics, health and match scripts, plus
    /// a Gun child 0.6 to the right whose sprite shows the held weapon. It also adds a Trigger
    /// child with the same tag, whose singleton points back at the body.
    /// </summary>
    static void Cell(string name, string tag, Transform prefabs, Sprite[] weaponImages)
    {
        GameObject cell = Obj(name, prefabs);
        cell.tag = tag;
        cell.AddComponent<PhotonView>();
        cell.AddComponent<SpriteRenderer>();
        cell.AddComponent<Rigidbody2D>();
        cell.AddComponent<PlayerObject>();
        MatchController controller = cell.AddComponent<MatchController>();
        controller.gun = Obj("Gun", cell.transform);
        controller.gun.AddComponent<SpriteRenderer>();
        controller.gun.transform.localPosition = new Vector3(0.6f, 0, 0);
        controller.weaponImages = weaponImages;
        cell.AddComponent<FollowPlayer>();
        GameObject trigger = Obj("Trigger", cell.transform);
        trigger.tag = tag;
        trigger.AddComponent<BoxCollider2D>().isTrigger = true;
        trigger.AddComponent<GameObjectSingleton>().parentObject = cell;
        Resources.prefabs[name] = cell;
    }

    /// <summary>
    /// Falls back to a search of every engine object by exact name when GameObject.Find gives null.
    /// First throws when no name matches, and Program then reports the command as failed.
    /// </summary>
    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? Engine.Objects.First(go => go.name == name);
    }

    /// <summary>
    /// Gives the text a button shows: its first Text, if that is not empty, and otherwise the
    /// object name, so click accepts either one.
    /// </summary>
    static string LabelOf(GameObject go)
    {
        Text label = go.GetComponentInChildren<Text>();
        return label != null && label.text != "" ? label.text : go.name;
    }

    /// <summary>
    /// With x and y after the object name, that is four or more words, those values are used;
    /// otherwise the object's own world position is.
    /// </summary>
    static Vector2 Point(string[] w, GameObject target)
    {
        return w.Length > 3 ? new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)) : (Vector2)target.transform.position;
    }

    /// <summary>
    /// Each handler of type T on the object gets a fresh event at the same position.
    /// </summary>
    static void Pointer<T>(GameObject target, Vector2 at, Action<T, PointerEventData> call)
    {
        foreach (T handler in target.GetComponents<T>()) call(handler, new PointerEventData { position = at });
    }

    // Does one command, then runs one frame; "show" answers with what the player sees.
    public string Do(string line)
    {
        // Splitting drops repeated spaces. rest is everything after the verb, which lets click
        // match labels of several words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", w.Skip(1));
        string output = "";
        int frames = 1;
        switch (w[0])
        {
            case "click":
                // Picks the first active object with a Button whose name or label equals rest.
                // Hidden buttons never match, and no match throws.
                Engine.Objects.First(go => go.activeInHierarchy && go.GetComponent<Button>() != null && (go.name == rest || LabelOf(go) == rest))
                    .GetComponent<Button>().onClick.Invoke();
                break;
            case "type": Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2)); break;
            case "key":
                // Taps a key: the key goes down, one frame runs while it is held, then it comes up
                // before the usual closing frame.
                Input.KeyDown(Enum.Parse<KeyCode>(w[1]));
                Engine.Frame();
                Input.KeyUp(Enum.Parse<KeyCode>(w[1]));
                break;
            // The down and up commands hold or release a key across later commands.
            case "down": Input.KeyDown(Enum.Parse<KeyCode>(w[1])); break;
            case "up": Input.KeyUp(Enum.Parse<KeyCode>(w[1])); break;
            case "press":
            case "drag":
                GameObject target = Find(w[1]);
                Vector2 at = Point(w, target);
                // Input.touches holds only one touch, cleared and refilled here, so it mirrors the
                // latest press or drag.
                Input.touches.Clear();
                Input.touches.Add(new Touch { position = at });
                if (w[0] == "press") Pointer<IPointerDownHandler>(target, at, (h, e) => h.OnPointerDown(e));
                else Pointer<IDragHandler>(target, at, (h, e) => h.OnDrag(e));
                break;
            case "release":
                Input.touches.Clear();
                // Release clears the touches and sends pointer up at (0, 0). UfoController ignores
                // that position and just zeroes its offset.
                Pointer<IPointerUpHandler>(Find(w[1]), new Vector2(0, 0), (h, e) => h.OnPointerUp(e));
                break;
            case "send":
                // Calls the named message on every script of the object, passing the first
                // collider under the fourth word's object, or null when there is no fourth word.
                // So "send X OnTriggerEnter2D TBuy" hands over the TBuy zone's collider.
                Collider2D other = w.Length > 3 ? Find(w[3]).GetComponentInChildren<Collider2D>() : null;
                foreach (MonoBehaviour script in Find(w[1]).GetComponents<MonoBehaviour>()) Engine.Send(script, w[2], other);
                break;
            // Turns seconds into frames. At a frame time of 0.02 s, "wait 1.5" gives 75 frames,
            // and at least one frame always runs.
            case "wait": frames = Math.Max(1, (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.deltaTime)); break;
            case "show": output = w.Length > 1 ? Show(Find(w[1])) : Show(); break;
            case "remote": Remote(w); break;
            default: throw new ArgumentException("unknown command");
        }
        // Stops early once Engine.quit is set, so frames after a quit never run.
        for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
        return output;
    }

    /// <summary>
    /// Maps remote sub-commands to PhotonRemote calls. Words pass as strings, except the room's
    /// count and spawn's two coordinates, which are parsed. rpc passes every word after the method
    /// name as an argument, and too few words throw like any failed command.
    /// </summary>
    static void Remote(string[] w)
    {
        switch (w[1])
        {
            case "room": PhotonRemote.Room(w[2], int.Parse(w[3])); break;
            case "join": PhotonRemote.Join(w[2], w[3]); break;
            case "leave": PhotonRemote.Leave(w[2]); break;
            case "set": PhotonRemote.Set(w[2], w[3], w[4]); break;
            case "rpc": PhotonRemote.Rpc(Find(w[2]), w[3], w.Skip(4).ToArray<object>()); break;
            case "spawn": PhotonRemote.Spawn(w[2], w[3], float.Parse(w[4], CultureInfo.InvariantCulture), float.Parse(w[5], CultureInfo.InvariantCulture)); break;
            default: throw new ArgumentException("unknown remote command");
        }
    }

    // What the player sees: each active text, the input fields, the panels and buttons that are up.
    public static string Show()
    {
        var lines = new List<string>();
        var panels = new List<string>();
        var buttons = new List<string>();
        // Goes through the objects in engine order. An active button is listed by its label, and
        // any other object counts as a panel only when its name ends in Panel, Menu or Table.
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") lines.Add(go.name + ": " + text.text);
            if (go.GetComponent<InputField>() != null) lines.Add(go.name + ": [" + go.GetComponent<InputField>().text + "]");
            if (go.GetComponent<Button>() != null) buttons.Add(LabelOf(go));
            else if (go.name.EndsWith("Panel") || go.name.EndsWith("Menu") || go.name.EndsWith("Table")) panels.Add(go.name);
        }
        lines.Add("panels: " + string.Join(", ", panels));
        lines.Add("buttons: " + string.Join(", ", buttons));
        return string.Join("\n", lines);
    }

    public static string Show(GameObject go)
    {
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        Image image = go.GetComponent<Image>();
        // Takes sprite and colour from a SpriteRenderer first, then from an Image. With neither,
        // it shows none and white.
        Sprite sprite = renderer != null ? renderer.sprite : image != null ? image.sprite : null;
        return go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", scale " + go.transform.localScale
            + ", rotation " + go.transform.rotation + ", sprite " + (sprite == null ? "none" : sprite.name)
            + ", colour " + (renderer != null ? renderer.color : image != null ? image.color : Color.white);
    }
}
