// Stand-in for Photon PUN Classic and its game server: an in-process server with one local client.
// The server is not rebuilt; rooms, players, properties, views and RPCs work as the game's scripts expect,
// and callbacks reach every script at the next frame, as PUN delivers them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }

        internal void Merge(Hashtable other)
        {
            if (other != this) foreach (var pair in other.ToList()) this[pair.Key] = pair.Value;
        }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer }

public enum DisconnectCause { ExceptionConnect, DisconnectByServer }

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public bool isVisible = true;
    public int maxPlayers;
}

public class RoomInfo
{
    internal List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal bool visible = true;
    internal int maxPlayers = 8;
    public string name { get; internal set; }
    public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo
{
    public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
    /// <summary>
    /// No properties-changed callback follows, and a null value is stored rather than removing the
    /// key, unlike PUN, which sends that callback and deletes keys set to null.
    /// </summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable properties) { customProperties.Merge(properties); }
}

public class PhotonPlayer
{
    public string name;
    public ExitGames.Client.Photon.Hashtable allProperties = new ExitGames.Client.Photon.Hashtable();
    public PhotonPlayer(string name) { this.name = name; }
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable properties) { allProperties.Merge(properties); }
}

public class PhotonView : MonoBehaviour
{
    public int viewID;
    public PhotonPlayer owner;

    // a scene view belongs to the master client
    public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; } }

    public static PhotonView Find(int viewID)
    {
        return Engine.Objects.Select(go => go.GetComponent<PhotonView>()).FirstOrDefault(v => v != null && v.viewID == viewID);
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // Only this client runs the call. Calls meant for other clients go nowhere, and buffered
        // calls are not kept for players who join later, unlike PUN, which sends them over the
        // network and replays buffered ones.
        if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
            || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient))
            Run(methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer target, params object[] parameters)
    {
        if (target == PhotonNetwork.player) Run(methodName, parameters);
    }

    // Runs the [RPC] methods of that name on this view's object, here on this client.
    public void Run(string methodName, object[] parameters)
    {
        bool found = false;
        foreach (MonoBehaviour script in gameObject.GetComponents<MonoBehaviour>())
        {
            var method = Engine.Find(script.GetType(), methodName);
            if (method == null || !method.IsDefined(typeof(RPC), false)) continue;
            found = true;
            var types = method.GetParameters();
            object[] args = parameters.Select((p, i) => p is IConvertible && p.GetType() != types[i].ParameterType
                ? Convert.ChangeType(p, types[i].ParameterType, CultureInfo.InvariantCulture) : p).ToArray();
            Engine.Send(script, methodName, args);
        }
        if (!found) Debug.Log("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [RPC] attribute");
    }
}

public static class PhotonNetwork
{
    internal static List<Room> rooms = new List<Room>();
    internal static bool connected;
    internal static int lastViewID = 1000;
    public static PhotonPlayer player = new PhotonPlayer("");
    public static Room room;
    public static int sendRate;

    public static string playerName { get { return player.name; } set { player.name = value; } }
    public static bool inRoom { get { return room != null; } }
    public static bool isMasterClient { get { return inRoom && room.master == player; } }
    public static bool isNonMasterClientInRoom { get { return inRoom && !isMasterClient; } }
    public static PhotonPlayer[] playerList { get { return inRoom ? room.players.ToArray() : new[] { player }; } }
    public static PhotonPlayer[] otherPlayers { get { return playerList.Where(p => p != player).ToArray(); } }
    public static int countOfPlayers { get { return 1 + rooms.Sum(r => r.players.Count(p => p != player)); } }
    public static int countOfPlayersOnMaster { get { return inRoom ? 0 : 1; } }
    /// <summary>
    /// Always 0 here, unlike PUN, which measures the round trip to the server.
    /// </summary>
    public static int GetPing() { return 0; }

    internal static void Callback(string method, params object[] args) { Engine.Later(() => Engine.Broadcast(method, args)); }

    public static void ConnectUsingSettings(string version)
    {
        if (connected) return;
        connected = true;
        Callback("OnJoinedLobby");
        Callback("OnReceivedRoomListUpdate");
    }

    public static RoomInfo[] GetRoomList() { return rooms.Where(r => r.visible).ToArray(); }

    public static void CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
        // The failure callback carries no error code or message, unlike PUN's, which passes both.
        if (rooms.Any(r => r.name == roomName)) { Callback("OnPhotonCreateRoomFailed"); return; }
        Room room = new Room { name = roomName, visible = options.isVisible, maxPlayers = options.maxPlayers };
        rooms.Add(room);
        Enter(room);
    }

    public static void JoinRoom(string roomName)
    {
        Room room = rooms.FirstOrDefault(r => r.name == roomName && r.playerCount < r.maxPlayers);
        if (room == null) Callback("OnPhotonJoinRoomFailed");
        else Enter(room);
    }

    public static void JoinRandomRoom()
    {
        Room room = rooms.FirstOrDefault(r => r.visible && r.playerCount < r.maxPlayers);
        if (room == null) Callback("OnPhotonRandomJoinFailed");
        else Enter(room);
    }

    static void Enter(Room joined)
    {
        joined.players.Add(player);
        if (joined.master == null) joined.master = player;
        room = joined;
        Callback("OnJoinedRoom");
    }

    public static void LeaveRoom()
    {
        if (room == null) return;
        room.players.Remove(player);
        if (room.master == player) room.master = room.players.FirstOrDefault();
        if (room.playerCount == 0) rooms.Remove(room);
        room = null;
        Callback("OnLeftRoom");
        Callback("OnJoinedLobby");
        Callback("OnReceivedRoomListUpdate");
    }

    public static void SetPlayerCustomProperties(ExitGames.Client.Photon.Hashtable properties) { player.SetCustomProperties(properties); }

    /// <summary>
    /// The group argument is ignored, unlike PUN, which uses it for interest groups.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        return Spawn(player, prefabName, position, rotation);
    }

    // The view gets its id and owner before the copy wakes, so that its scripts' Awake sees them.
    internal static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        // The copy gets no OnPhotonInstantiate message, unlike PUN, which sends one to the new
        // object's scripts.
        PhotonView view = Resources.Load(prefabName).GetComponent<PhotonView>();
        view.viewID = ++lastViewID;
        view.owner = owner;
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(view.gameObject, position, rotation);
        view.viewID = 0;
        view.owner = null;
        return copy;
    }

    /// <summary>
    /// Destroys only on this client and does not check that the view belongs to this client or the
    /// master, unlike PUN, which refuses others' objects and removes the object on every client.
    /// </summary>
    public static void Destroy(GameObject target) { UnityEngine.Object.Destroy(target); }
}

// The other players on the stand-in server, played by the host program: just what they need to take part.
public static class PhotonRemote
{
    public static void Reset()
    {
        PhotonNetwork.rooms.Clear();
        PhotonNetwork.connected = false;
        PhotonNetwork.room = null;
        PhotonNetwork.player = new PhotonPlayer("");
    }

    static PhotonPlayer NewPlayer(string name, string team)
    {
        PhotonPlayer p = new PhotonPlayer(name);
        p.allProperties["team"] = team;
        p.allProperties["status"] = team == "spectator" ? "dead" : "alive";
        p.allProperties["kill"] = 0;
        p.allProperties["death"] = 0;
        return p;
    }

    public static void Room(string name, int count)
    {
        Room room = new Room { name = name };
        for (int i = 1; i <= count; i++) room.players.Add(NewPlayer(name + "-player" + i, "spectator"));
        room.master = room.players.FirstOrDefault();
        PhotonNetwork.rooms.Add(room);
        if (!PhotonNetwork.inRoom) PhotonNetwork.Callback("OnReceivedRoomListUpdate");
    }

    public static PhotonPlayer Find(string name) { return PhotonNetwork.otherPlayers.First(p => p.name == name); }

    // joins the local player's room on a free spawn point of the team, as that player's client would
    public static void Join(string name, string team)
    {
        PhotonPlayer p = NewPlayer(name, team);
        p.allProperties["spawn"] = Enumerable.Range(team == "t" ? 0 : 4, 4).Select(i => i.ToString())
            .First(s => PhotonNetwork.playerList.All(o => !s.Equals(o.allProperties["spawn"] + "")));
        PhotonNetwork.room.players.Add(p);
        PhotonNetwork.Callback("OnPhotonPlayerConnected", p);
    }

    public static void Leave(string name)
    {
        PhotonPlayer p = Find(name);
        Room room = PhotonNetwork.room;
        room.players.Remove(p);
        foreach (GameObject go in Engine.Objects.ToList())
            if (go.GetComponent<PhotonView>() != null && go.GetComponent<PhotonView>().owner == p) UnityEngine.Object.Destroy(go);
        if (room.master == p)
        {
            room.master = room.players.First();
            PhotonNetwork.Callback("OnMasterClientSwitched", room.master);
        }
        PhotonNetwork.Callback("OnPhotonPlayerDisconnected", p);
    }

    public static void Set(string name, string key, string value)
    {
        int number;
        Find(name).allProperties[key] = int.TryParse(value, out number) ? (object)number : value;
    }

    public static void Rpc(GameObject target, string method, object[] args) { target.GetComponent<PhotonView>().Run(method, args); }

    public static GameObject Spawn(string name, string prefab, float x, float y)
    {
        GameObject go = PhotonNetwork.Spawn(Find(name), prefab, new Vector3(x, y, 0), Quaternion.identity);
        go.name = name + "." + prefab;
        return go;
    }
}
