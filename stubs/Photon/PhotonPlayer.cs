// Stand-in for Photon PUN's PhotonPlayer, RoomInfo and Room: players and rooms of the in-process cloud
// (see PhotonNetwork), kept in memory.
using System.Collections;
using System.Collections.Generic;

public class PhotonPlayer
{
	public readonly bool isLocal;
	/// <summary>The actor number in the room; -1 outside a room.</summary>
	public int ID { get; internal set; }
	public string name { get; internal set; }
	public Hashtable customProperties { get; private set; }

	internal PhotonPlayer(bool isLocal, int id, string name)
	{
		this.isLocal = isLocal;
		ID = id;
		this.name = name;
		customProperties = new Hashtable();
	}

	/// <summary>Merges the given properties in; a null value removes its key.</summary>
	public void SetCustomProperties(Hashtable propertiesToSet)
	{
		if (propertiesToSet == null) return;
		foreach (DictionaryEntry e in propertiesToSet)
		{
			if (e.Value == null) customProperties.Remove(e.Key);
			else customProperties[e.Key] = e.Value;
		}
	}

	public override string ToString()
	{
		return string.IsNullOrEmpty(name) ? "#" + ID : name;
	}
}

/// <summary>A room as the lobby lists it.</summary>
public class RoomInfo
{
	internal readonly string gameVersion;
	internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
	internal PhotonPlayer master;
	internal int nextActorID = 1;

	public string name { get; private set; }
	public int playerCount { get { return players.Count; } }
	/// <summary>0 means no limit.</summary>
	public int maxPlayers { get; private set; }
	public bool open { get; internal set; }
	public bool visible { get; internal set; }

	internal RoomInfo(string gameVersion, string name, int maxPlayers)
	{
		this.gameVersion = gameVersion;
		this.name = name;
		this.maxPlayers = maxPlayers;
		open = true;
		visible = true;
	}

	internal PhotonPlayer Join(PhotonPlayer p)
	{
		p.ID = nextActorID++;
		players.Add(p);
		if (master == null) master = p;
		return p;
	}

	/// <summary>Takes a player out; the lowest remaining actor number becomes master.</summary>
	internal void Leave(PhotonPlayer p)
	{
		players.Remove(p);
		if (master != p) return;
		master = null;
		foreach (PhotonPlayer o in players)
			if (master == null || o.ID < master.ID) master = o;
	}
}

/// <summary>The room this client is in: open and visible may be changed.</summary>
public class Room : RoomInfo
{
	internal Room(string gameVersion, string name, int maxPlayers) : base(gameVersion, name, maxPlayers) { }

	public new bool open { get { return base.open; } set { base.open = value; } }
	public new bool visible { get { return base.visible; } set { base.visible = value; } }
}
