// Network (PUN) stand-in: the views, players, rooms and callbacks of the room service in PhotonNetwork.cs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}

	public class PunBehaviour : MonoBehaviour
	{
		public virtual void OnConnectedToMaster() { }
		public virtual void OnJoinedLobby() { }
		public virtual void OnJoinedRoom() { }
		public virtual void OnDisconnectedFromPhoton() { }
		public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
	}
}

public class PhotonView : Photon.MonoBehaviour
{
	public PhotonPlayer owner;

	// All and AllBuffered run the [PunRPC] methods of this object at once; Others reaches nobody, no other client exists here.
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (target == PhotonTargets.Others)
			return;
		foreach (var b in GetComponents<UnityEngine.MonoBehaviour>())
			foreach (var m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && m.IsDefined(typeof(PunRPC), true))
					m.Invoke(b, parameters);
	}
}

public class PhotonPlayer
{
	public int ID = -1;
	public string NickName = "";
}

public enum PhotonTargets { All, Others, AllBuffered }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class RoomOptions
{
	public byte MaxPlayers;
	public bool IsVisible = true;
}

public class TypedLobby { }

public class Room
{
	internal List<PhotonPlayer> players = new List<PhotonPlayer>();
	public bool IsOpen = true;
	public bool IsVisible = true;
	public byte MaxPlayers;
}

public class PhotonStream
{
	Queue<object> values = new Queue<object>();
	public bool isWriting;
	public void SendNext(object value) { values.Enqueue(value); }
	public object ReceiveNext() { return values.Dequeue(); }
}

public struct PhotonMessageInfo { }

// The room's round timer; the game only switches it on.
public class InRoomRoundTimer : UnityEngine.MonoBehaviour { }
