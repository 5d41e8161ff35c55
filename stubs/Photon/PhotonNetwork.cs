// Stand-in for Photon PUN's PhotonNetwork: an in-process cloud, no server. Rooms, players and their
// properties live in memory; the answers a server would give arrive as PUN callbacks on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
	static readonly List<Room> rooms = new List<Room>();
	static readonly List<KeyValuePair<string, object>> callbacks = new List<KeyValuePair<string, object>>();
	static readonly List<GameObject> instantiated = new List<GameObject>();
	static PhotonPlayer localPlayer = new PhotonPlayer(true, -1, "");
	static bool isConnected;
	static bool offline;
	static string gameVersion;
	static Room currentRoom;
	static int lastViewID;
	static PhotonHandler handler;

	public static int sendRate = 20;
	public static int sendRateOnSerialize = 10;

	public static bool connected { get { return offline || isConnected; } }

	/// <summary>Offline, this client is alone and master; RPCs and Instantiate work without a room.</summary>
	public static bool offlineMode { get { return offline; } set { offline = value; } }

	public static PhotonPlayer player { get { return localPlayer; } }
	public static string playerName { get { return localPlayer.name; } set { localPlayer.name = value; } }
	public static Room room { get { return currentRoom; } }

	public static PhotonPlayer masterClient
	{
		get { return offline ? localPlayer : currentRoom != null ? currentRoom.master : null; }
	}

	public static bool isMasterClient { get { return masterClient == localPlayer; } }
	public static bool isNonMasterClientInRoom { get { return currentRoom != null && !isMasterClient; } }

	public static PhotonPlayer[] playerList
	{
		get { return currentRoom != null ? currentRoom.players.ToArray() : new PhotonPlayer[] { localPlayer }; }
	}

	/// <summary>Server time in seconds, to the millisecond: the frame clock here.</summary>
	public static double time { get { return Math.Round((double)Time.time, 3); } }

	public static int countOfRooms { get { return rooms.FindAll(r => r.gameVersion == gameVersion).Count; } }

	/// <summary>Connects to the cloud of this game version and enters its lobby.</summary>
	public static void ConnectUsingSettings(string gameVersion)
	{
		if (isConnected) { Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: already connected"); return; }
		offline = false;
		isConnected = true;
		PhotonNetwork.gameVersion = gameVersion;
		Callback("OnConnectedToPhoton", null);
		Callback("OnJoinedLobby", null);
		Callback("OnReceivedRoomList", null);
	}

	public static void Disconnect()
	{
		if (offline)
		{
			offline = false;
			LeaveRoom();
			Callback("OnDisconnectedFromPhoton", null);
			return;
		}
		if (!isConnected) return;
		if (currentRoom != null) Callback("OnLeftRoom", null);
		LeaveRoom();
		isConnected = false;
		Callback("OnDisconnectedFromPhoton", null);
	}

	/// <summary>The visible rooms of this game version, open or closed.</summary>
	public static RoomInfo[] GetRoomList()
	{
		if (!isConnected) return new RoomInfo[0];
		return rooms.FindAll(r => r.gameVersion == gameVersion && r.visible).ToArray();
	}

	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
	{
		if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
		if (!isConnected || currentRoom != null || FindRoom(roomName) != null)
		{
			Debug.LogWarning("PhotonNetwork.CreateRoom failed: " + roomName);
			Callback("OnPhotonCreateRoomFailed", null);
			return;
		}
		Room r = new Room(gameVersion, roomName, maxPlayers);
		r.visible = isVisible;
		r.open = isOpen;
		rooms.Add(r);
		currentRoom = r;
		r.Join(localPlayer);
		Callback("OnCreatedRoom", null);
		Callback("OnJoinedRoom", null);
	}

	public static void JoinRoom(RoomInfo listedRoom)
	{
		JoinRoom(listedRoom.name);
	}

	public static void JoinRoom(string roomName)
	{
		Room r = FindRoom(roomName);
		if (!isConnected || currentRoom != null || r == null || !r.open || (r.maxPlayers > 0 && r.playerCount >= r.maxPlayers))
		{
			Debug.LogWarning("PhotonNetwork.JoinRoom failed: " + roomName);
			Callback("OnPhotonJoinRoomFailed", null);
			return;
		}
		currentRoom = r;
		r.Join(localPlayer);
		Callback("OnJoinedRoom", null);
	}

	/// <summary>Builds the Resources prefab of that name, owned by this client.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (!CanSend("Instantiate " + prefabName)) return null;
		return Build(localPlayer, prefabName, position, rotation, data);
	}

	/// <summary>Builds a prefab owned by the room rather than a player: only the master client may.</summary>
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
	{
		if (!CanSend("InstantiateSceneObject " + prefabName)) return null;
		if (!isMasterClient) { Debug.LogError("PhotonNetwork.InstantiateSceneObject: only the master client may, not " + localPlayer); return null; }
		return Build(null, prefabName, position, rotation, data);
	}

	/// <summary>Destroys a networked object (for every client): its owner or the master client may.</summary>
	public static void Destroy(GameObject go)
	{
		if (go == null) return;
		PhotonView view = go.GetComponent<PhotonView>();
		if (view != null && !view.isMine && !isMasterClient)
		{
			Debug.LogError("PhotonNetwork.Destroy: " + go.name + " is not this client's to destroy");
			return;
		}
		instantiated.Remove(go);
		UnityEngine.Object.Destroy(go);
	}

	internal static PhotonViewID NewViewID()
	{
		return new PhotonViewID(++lastViewID);
	}

	/// <summary>RPCs and Instantiate need a room, or offline mode.</summary>
	internal static bool CanSend(string what)
	{
		if (offline || currentRoom != null) return true;
		Debug.LogError(what + ": not in a room (and not offline)");
		return false;
	}

	static Room FindRoom(string roomName)
	{
		return rooms.Find(r => r.gameVersion == gameVersion && r.name == roomName);
	}

	static GameObject Build(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) { Debug.LogError("PhotonNetwork: no prefab in Resources named " + prefabName); return null; }
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		// A view added here took a new ID in its Awake; a cloned one still holds the prefab's.
		PhotonView view = go.GetComponent<PhotonView>();
		if (view == null) view = go.AddComponent<PhotonView>();
		else view.viewID = NewViewID();
		view.owner = owner;
		view.instantiationData = data;
		instantiated.Add(go);
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(owner, time), SendMessageOptions.DontRequireReceiver);
		return go;
	}

	/// <summary>Leaving a room removes its networked objects here, as PUN does.</summary>
	static void LeaveRoom()
	{
		foreach (GameObject go in instantiated)
			if (go != null) UnityEngine.Object.Destroy(go);
		instantiated.Clear();
		if (currentRoom == null) return;
		currentRoom.Leave(localPlayer);
		if (currentRoom.playerCount == 0) rooms.Remove(currentRoom);
		currentRoom = null;
		localPlayer.ID = -1;
	}

	// ---- Callbacks: sent to every MonoBehaviour's GameObject, as PUN does, on the handler's next Update.

	static void Callback(string methodName, object arg)
	{
		callbacks.Add(new KeyValuePair<string, object>(methodName, arg));
		if (handler == null)
		{
			GameObject go = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(go);
			handler = go.AddComponent<PhotonHandler>();
		}
	}

	internal static void DispatchCallbacks()
	{
		if (callbacks.Count == 0) return;
		KeyValuePair<string, object>[] now = callbacks.ToArray();
		callbacks.Clear();
		foreach (KeyValuePair<string, object> c in now)
		{
			List<GameObject> targets = new List<GameObject>();
			HashSet<GameObject> seen = new HashSet<GameObject>();
			foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.MonoBehaviour)))
			{
				GameObject go = ((Component)o).gameObject;
				if (seen.Add(go)) targets.Add(go);
			}
			foreach (GameObject go in targets)
				if (go != null) go.SendMessage(c.Key, c.Value, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>An RPC leaving this client for the other clients of its room (none offline).</summary>
	internal static void Sent(string methodName, object[] args)
	{
		if (offline || currentRoom == null) return;
		HostSent.Add(methodName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
	}

	// ---- Host side, not PUN API: tests and the example play the cloud and the other clients with these.

	/// <summary>The RPCs this client sent to the other clients, as "Method(arg, ...)", oldest first.</summary>
	public static readonly List<string> HostSent = new List<string>();

	/// <summary>Forgets every room, player and queued callback; a new local player, disconnected.</summary>
	public static void HostReset()
	{
		rooms.Clear();
		callbacks.Clear();
		instantiated.Clear();
		HostSent.Clear();
		localPlayer = new PhotonPlayer(true, -1, "");
		isConnected = false;
		offline = false;
		gameVersion = null;
		currentRoom = null;
		lastViewID = 0;
		handler = null;
		sendRate = 20;
		sendRateOnSerialize = 10;
	}

	/// <summary>A room that other clients of that game version made; the first player named is its master.</summary>
	public static Room HostAddRoom(string gameVersion, string roomName, int maxPlayers, params string[] playerNames)
	{
		Room r = new Room(gameVersion, roomName, maxPlayers);
		foreach (string n in playerNames) r.Join(new PhotonPlayer(false, -1, n));
		rooms.Add(r);
		return r;
	}

	/// <summary>Another client joins this client's room: OnPhotonPlayerConnected(player) follows.</summary>
	public static PhotonPlayer HostAddPlayer(string playerName)
	{
		if (currentRoom == null) { Debug.LogError("PhotonNetwork.HostAddPlayer: this client is in no room"); return null; }
		PhotonPlayer p = currentRoom.Join(new PhotonPlayer(false, -1, playerName));
		Callback("OnPhotonPlayerConnected", p);
		return p;
	}

	/// <summary>Another client leaves this client's room: OnPhotonPlayerDisconnected(player) follows.</summary>
	public static void HostRemovePlayer(PhotonPlayer p)
	{
		if (currentRoom == null || !currentRoom.players.Contains(p) || p.isLocal) return;
		currentRoom.Leave(p);
		Callback("OnPhotonPlayerDisconnected", p);
	}

	/// <summary>Another client's PhotonNetwork.Instantiate arriving here: the object is built, owned by that player.</summary>
	public static GameObject HostInstantiate(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation, object[] data)
	{
		return Build(owner, prefabName, position, rotation, data);
	}

	/// <summary>Another client's serialized state of that view arriving here: its components' OnPhotonSerializeView
	/// read the values, in order.</summary>
	public static void HostSerialize(PhotonView view, PhotonPlayer sender, params object[] data)
	{
		foreach (UnityEngine.MonoBehaviour mb in view.GetComponents<UnityEngine.MonoBehaviour>())
		{
			System.Reflection.MethodInfo m = mb.GetType().GetMethod("OnPhotonSerializeView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			if (m != null) m.Invoke(mb, new object[] { new PhotonStream(false, data), new PhotonMessageInfo(sender, time) });
		}
	}

	/// <summary>Another client's RPC on that view arriving here.</summary>
	public static void HostRPC(PhotonView view, PhotonPlayer sender, string methodName, params object[] parameters)
	{
		view.Deliver(sender, methodName, parameters);
	}
}
