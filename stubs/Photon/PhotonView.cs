// Stand-in for Photon PUN's PhotonView, its ID, the RPC attribute, PhotonMessageInfo, PhotonStream and
// Photon.MonoBehaviour: an RPC is delivered at once to this client when its targets include it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a method that PhotonView.RPC may call.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute
{
}

public class PhotonViewID
{
	public readonly int ID;
	internal PhotonViewID(int id) { ID = id; }
	public override string ToString() { return ID.ToString(); }
}

public class PhotonMessageInfo
{
	public readonly PhotonPlayer sender;
	public readonly double timestamp;

	public PhotonMessageInfo(PhotonPlayer sender, double timestamp)
	{
		this.sender = sender;
		this.timestamp = timestamp;
	}
}

/// <summary>The values one OnPhotonSerializeView writes or reads, in order.</summary>
public class PhotonStream
{
	readonly bool writing;
	readonly Queue<object> data;

	public PhotonStream(bool write, object[] incomingData)
	{
		writing = write;
		data = new Queue<object>(incomingData ?? new object[0]);
	}

	public bool isWriting { get { return writing; } }
	public void SendNext(object obj) { data.Enqueue(obj); }
	public object ReceiveNext() { return data.Dequeue(); }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	public PhotonViewID viewID;
	/// <summary>The player who instantiated it; null for scene objects.</summary>
	public PhotonPlayer owner;
	public object[] instantiationData;

	/// <summary>Owned by this client; a scene object belongs to the master client.</summary>
	public bool isMine
	{
		get { return PhotonNetwork.offlineMode || (owner != null ? owner.isLocal : PhotonNetwork.isMasterClient); }
	}

	void Awake()
	{
		// A view placed in the scene gets its ID here; an instantiated one gets a new ID after.
		if (viewID == null) viewID = PhotonNetwork.NewViewID();
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		if (!PhotonNetwork.CanSend(methodName)) return;
		bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
		// Others and OthersBuffered go to other clients only: none of them runs here.
		if (!(here && target == PhotonTargets.MasterClient)) PhotonNetwork.Sent(methodName, parameters);
		if (here) Deliver(PhotonNetwork.player, methodName, parameters);
	}

	public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
	{
		if (!PhotonNetwork.CanSend(methodName)) return;
		if (targetPlayer != null && targetPlayer.isLocal)
			Deliver(PhotonNetwork.player, methodName, parameters);
		else if (targetPlayer != null) PhotonNetwork.Sent(methodName, parameters);
	}

	/// <summary>Calls the [RPC] method of that name on each MonoBehaviour of this GameObject whose
	/// parameters take the arguments (plus a PhotonMessageInfo when the method's last parameter is one).</summary>
	internal void Deliver(PhotonPlayer sender, string methodName, object[] args)
	{
		if (args == null) args = new object[0];
		PhotonMessageInfo info = new PhotonMessageInfo(sender, PhotonNetwork.time);
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
		{
			MethodInfo m = FindRPC(mb.GetType(), methodName, args);
			if (m == null) continue;
			found = true;
			object[] call = args;
			if (m.GetParameters().Length == args.Length + 1)
			{
				call = new object[args.Length + 1];
				args.CopyTo(call, 0);
				call[args.Length] = info;
			}
			try
			{
				object r = m.Invoke(mb, call);
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
		if (!found)
			Debug.LogError("PhotonView with ID " + viewID + ": no [RPC] method " + methodName + " takes " + args.Length + " argument(s) on " + name);
	}

	static MethodInfo FindRPC(Type type, string methodName, object[] args)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = type; t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(flags))
				if (m.Name == methodName && m.IsDefined(typeof(RPC), false) && Takes(m.GetParameters(), args))
					return m;
		return null;
	}

	static bool Takes(ParameterInfo[] ps, object[] args)
	{
		int n = ps.Length;
		if (n == args.Length + 1 && ps[n - 1].ParameterType == typeof(PhotonMessageInfo)) n--;
		if (n != args.Length) return false;
		for (int i = 0; i < n; i++)
		{
			Type pt = ps[i].ParameterType;
			if (args[i] == null ? pt.IsValueType && Nullable.GetUnderlyingType(pt) == null : !pt.IsInstanceOfType(args[i])) return false;
		}
		return true;
	}
}

namespace Photon
{
	/// <summary>A MonoBehaviour that reaches the PhotonView on its GameObject.</summary>
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}
