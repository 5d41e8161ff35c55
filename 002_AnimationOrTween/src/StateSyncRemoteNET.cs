/*
 * Runs on a remote copy of a player and sends requests to the client that owns its photonView
 * rather than to all clients. That owner handles the damage and radar-warning events raised on
 * this copy. Start waits two seconds before asking the owner for the initial state. Every call is
 * skipped when no manager is assigned.
 */
using UnityEngine;

public class StateSyncRemoteNET : MonoBehaviour {

	public	PlayerManagerNET	parentNETManager;

	/// <summary>
	/// The two-second delay gives the manager and its photonView time to be set up before the first
	/// RPC.
	/// </summary>
	void Start () {
		Invoke("SlowStart",2);
	}
	
	void SlowStart () {
		if(parentNETManager)
			parentNETManager.photonView.RPC("RPC_InitialStateSync", parentNETManager.photonView.owner);
	}
	
	/// <summary>
	/// Damage goes only to the owner, which is expected to apply it and share the result.
	/// </summary>
	void Damage(Vector2 vDamage)
	{
		if(parentNETManager)
			parentNETManager.photonView.RPC("RPC_Damage", parentNETManager.photonView.owner, vDamage);
	}
	
	void SetLastDamageByPlayer(PhotonPlayer _lastDamageByPlayer)
	{
		if(parentNETManager)
			parentNETManager.photonView.RPC("RPC_SetLastDamageByPlayer", parentNETManager.photonView.owner, _lastDamageByPlayer);
	}
	
	/// <summary>
	/// The lock, launch and search variants differ only in RPC name, each passing the relative
	/// position unchanged.
	/// </summary>
	void RWR_Vector_LOCK(Vector3 relPos)
	{
		if(parentNETManager)
			parentNETManager.photonView.RPC("RPC_RWR_Vector_LOCK", parentNETManager.photonView.owner, relPos);
	}
	
	void RWR_Vector_LAUNCH(Vector3 relPos)
	{
		if(parentNETManager)
			parentNETManager.photonView.RPC("RPC_RWR_Vector_LAUNCH", parentNETManager.photonView.owner, relPos);
	}
	
	void RWR_Vector_SEARCH(Vector3 relPos)
	{
		if(parentNETManager)
			parentNETManager.photonView.RPC("RPC_RWR_Vector_SEARCH", parentNETManager.photonView.owner, relPos);
	}
}
