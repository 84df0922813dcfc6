// Network (PUN) stand-in: a room service of this one process, with this client alone in its room and no server.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ClientState { Uninitialized, ConnectingToMasterserver, ConnectedToMaster, Joining, Joined, Disconnecting, Disconnected }

public static class PhotonNetwork
{
	static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	static List<Room> rooms = new List<Room>();
	static List<GameObject> instantiated = new List<GameObject>();
	static Queue<Action> pending = new Queue<Action>();
	static GameObject handler;

	public static PhotonPlayer player { get; private set; }
	public static Room room { get; private set; }
	public static bool connected { get; private set; }
	public static ClientState connectionStateDetailed { get; private set; }
	public static bool isMasterClient { get { return room != null && room.players[0] == player; } }
	public static PhotonPlayer[] playerList { get { return room != null ? room.players.ToArray() : new PhotonPlayer[0]; } }
	// milliseconds, from the engine's unscaled clock
	public static int ServerTimestamp { get { return (int)(Time.unscaledTime * 1000f); } }

	static PhotonNetwork()
	{
		Reset();
		Engine.onReset += Reset;
	}

	static void Reset()
	{
		prefabs.Clear();
		rooms.Clear();
		instantiated.Clear();
		pending.Clear();
		player = new PhotonPlayer();
		room = null;
		connected = false;
		connectionStateDetailed = ClientState.Uninitialized;
	}

	// The scene registers the prefabs that the game's resources would hold.
	public static void RegisterPrefab(string prefabName, GameObject prefab)
	{
		prefabs[prefabName] = prefab;
	}

	public static bool ConnectUsingSettings(string gameVersion)
	{
		connectionStateDetailed = ClientState.ConnectingToMasterserver;
		Later(() =>
		{
			connected = true;
			connectionStateDetailed = ClientState.ConnectedToMaster;
			Callback("OnConnectedToMaster");
		});
		return true;
	}

	public static bool JoinRandomRoom()
	{
		connectionStateDetailed = ClientState.Joining;
		Later(() =>
		{
			Room found = rooms.Find(r => r.IsOpen && r.IsVisible && r.players.Count < r.MaxPlayers);
			if (found != null)
				Join(found);
			else
			{
				connectionStateDetailed = ClientState.ConnectedToMaster;
				Callback("OnPhotonRandomJoinFailed");
			}
		});
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		var r = new Room { IsVisible = roomOptions.IsVisible, MaxPlayers = roomOptions.MaxPlayers };
		rooms.Add(r);
		connectionStateDetailed = ClientState.Joining;
		Later(() => Join(r));
		return true;
	}

	static void Join(Room r)
	{
		room = r;
		r.players.Add(player);
		// The ID is the player's place in the room, 1 for its first player, where PUN takes it
		// from the server.
		player.ID = r.players.Count;
		connectionStateDetailed = ClientState.Joined;
		Callback("OnJoinedRoom");
	}

	public static void Disconnect()
	{
		if (room != null)
		{
			room.players.Remove(player);
			if (room.players.Count == 0)
				rooms.Remove(room);
			room = null;
		}
		foreach (var g in instantiated)
			UnityEngine.Object.Destroy(g);
		instantiated.Clear();
		connected = false;
		connectionStateDetailed = ClientState.Disconnecting;
		Later(() =>
		{
			connectionStateDetailed = ClientState.Disconnected;
			Callback("OnDisconnectedFromPhoton");
		});
	}

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
	{
		return Spawn(prefabName, position, rotation, player);
	}

	// owned by the room, not by a player; only the master may make one
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
	{
		// A client that is not master gets null here with no log, where PUN logs an error before
		// returning null.
		return isMasterClient ? Spawn(prefabName, position, rotation, null) : null;
	}

	static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner)
	{
		// An unregistered name throws KeyNotFoundException here; PUN instead logs an error and
		// returns null.
		GameObject g = UnityEngine.Object.Instantiate(prefabs[prefabName], position, rotation);
		PhotonView view = g.GetComponent<PhotonView>();
		view.owner = owner;
		instantiated.Add(g);
		return g;
	}

	// The answers come on a later frame, as from a server.
	static void Later(Action answer)
	{
		pending.Enqueue(answer);
		if (handler == null)
		{
			handler = new GameObject("PhotonMono");
			handler.AddComponent<PhotonHandler>();
		}
	}

	internal static void RunPending()
	{
		for (int n = pending.Count; n > 0; n--)
			pending.Dequeue()();
	}

	// to every active MonoBehaviour, by name
	static void Callback(string methodName)
	{
		var targets = new List<GameObject>();
		foreach (var b in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
			if (b.enabled && !targets.Contains(b.gameObject))
				targets.Add(b.gameObject);
		foreach (var g in targets)
			g.SendMessage(methodName);
	}
}

class PhotonHandler : UnityEngine.MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.RunPending();
	}
}
