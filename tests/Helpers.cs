// Test helper: each test starts the game as the example does, clean: its own PlayerPrefs file, a fresh Photon
// stand-in, a fresh scene, and the scripts' static state as at a new start.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public abstract class GameTest
{
    protected Game game;

    protected GameTest()
    {
        // Each test gets its own PlayerPrefs file; later calls to Start keep using it, so prefs
        // set before them are read by the fresh scene.
        Environment.SetEnvironmentVariable("CELLS_PLAYERPREFS", Path.GetTempFileName());
        Start();
    }

    protected void Start()
    {
        Engine.Reset();
        PhotonRemote.Reset();
        // Ads fail unless a test sets another result after its last Start.
        Advertisement.result = ShowResult.Failed;
        // Clears every static bool of the game's assembly, private ones too; static fields of
        // other types keep their values.
        foreach (FieldInfo f in typeof(ConnectServer).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)))
            if (f.FieldType == typeof(bool)) f.SetValue(null, false);
        game = new Game();
        // One short step runs the scene's start, so the lobby is up before the test acts.
        game.Do("wait 0.02");
    }

    /// <summary>
    /// Gives the output of the last command only.
    /// </summary>
    protected string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands) output = game.Do(command);
        return output;
    }

    /// <summary>
    /// Without a team no cell is spawned.
    /// </summary>
    protected void EnterRoom(string team = null)
    {
        Do("type NickField alice", "type RoomNameField roomA", "click CreateRoom");
        if (team != null) Do("click " + team);
    }

    // bob, a counter terrorist, is in the room before alice picks the terrorists
    protected void WithBob()
    {
        EnterRoom();
        Do("remote join bob ct", "click Terrorist");
    }

    protected static GameObject Find(string name) { return Game.Find(name); }
    protected static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Only objects active in the whole hierarchy count, so a child of a hidden panel is not shown.
    /// </summary>
    protected static bool Shown(string name) { return Engine.Objects.Any(go => go.name == name && go.activeInHierarchy); }
    protected static object Prop(string key) { return PhotonNetwork.player.allProperties[key]; }
    /// <summary>
    /// Terrorist cells are PlayerObject(Clone), counter cells PlayerObject2(Clone).
    /// </summary>
    protected static GameObject[] Cells() { return Engine.Objects.Where(go => go.name == "PlayerObject(Clone)" || go.name == "PlayerObject2(Clone)").ToArray(); }
    protected static int Health() { return Cells()[0].GetComponent<PlayerObject>().GetHealth(); }
    protected static T Canvas<T>() { return Find("Canvas").GetComponent<T>(); }

    // a bullet of another player, with its gun's damage and id, touches the own cell
    protected void HitBy(string player, int power, int weapon)
    {
        // The bullet's collision is sent straight to the own cell; the wait lets the damage land.
        Do("remote spawn " + player + " Bullet 0 0", "remote rpc " + player + ".Bullet SetBullet " + power + " " + weapon,
            "send " + Cells()[0].name + " OnTriggerEnter2D " + player + ".Bullet", "wait 0.02");
    }
}
