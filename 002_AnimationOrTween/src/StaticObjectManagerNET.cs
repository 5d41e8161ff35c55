/*
 * Network-spawned placeholder that builds a local actor object and tracks whether it still exists.
 * Photon instantiation, or spawnUnit when no actor exists, sends the Instantiate message.
 * Instantiate reads rotation, a position relative to sea level, a name suffix and a side code from
 * the instantiation data, then spawns the actor a second later. A two-second poll then checks the
 * actor; once it is gone, every client runs RPC_Destroyed. The master client removes the network
 * object, and OnDestroy removes the local actor.
 */
using UnityEngine;
using System.Collections;

public class StaticObjectManagerNET : Photon.MonoBehaviour {

	public	GameObject	actorPrefab;
	public	GameObject	actor;

	public	bool	isRemote;
	public	float	InitialSpeed;
	
	Transform t;
	Transform tSeaLevel;
	public bool random_Y_Rotation= true;
	
	void Start () {
		t	=	transform;	
	}
	
	/// <summary>
	/// The five-second wait, like the two-second one in SetSkillIndex, lets the actor spawned one
	/// second into Instantiate exist before the message is passed on.
	/// </summary>
	IEnumerator SetActionWaypoint (Transform[] _waypoints) {
		yield return new WaitForSeconds(5);
		if(actor)
			actor.BroadcastMessage("SetActionWaypoint", _waypoints);
	}
	
	IEnumerator SetSkillIndex(float _skillIndex)
	{
		yield return new WaitForSeconds(2);
		if(actor)
			actor.BroadcastMessage("SetSkillIndex", _skillIndex);
	}
	
	void SetHome (Transform tHome) {
		if(actor)
			actor.BroadcastMessage("SetHome", tHome, SendMessageOptions.DontRequireReceiver);			
	}
	
	// Photon Instantiate system
	void OnPhotonInstantiate(PhotonMessageInfo info) {		
		BroadcastMessage ("Instantiate", SendMessageOptions.RequireReceiver);
	}
	
	void spawnUnit() {
		if(actor == null)
			BroadcastMessage ("Instantiate", SendMessageOptions.RequireReceiver);
	}
	
	/// <summary>
	/// The instantiation data is read by index: 0 a Quaternion, 1 a Vector3 offset added to the
	/// SeaLevel position, 2 a name suffix and 3 an int side code.
	/// </summary>
	IEnumerator Instantiate () {
		
		t	= transform;			
		isRemote = !photonView.isMine;
		
		object[] objs = photonView.instantiationData;
		tSeaLevel	= GameObject.FindGameObjectWithTag("SeaLevel").transform;
				
		t.rotation = (Quaternion)objs[0];
		t.position = (Vector3)objs[1] + tSeaLevel.position;
				
		yield return new WaitForSeconds(1);
		
		actor	= (GameObject)Instantiate(actorPrefab, t.position, t.rotation);
		if(actor.rigidbody != null)
		{
			actor.rigidbody.velocity = actor.transform.forward * InitialSpeed;
		}
		
		actor.BroadcastMessage("RequestSyncConnnect", gameObject,SendMessageOptions.DontRequireReceiver);
		// The side code must be stored as an int, because the unboxing cast fails on any other
		// type.
		actor.BroadcastMessage("PrimaryTargetSideCode",(int)objs[3],SendMessageOptions.DontRequireReceiver);
		
		// RECORD PLAYER NAME
		actor.name = actor.name + "~" +  objs[2];
		
		float tY = 0;
		
		// Only the yaw is replaced, either randomised or copied from the placeholder; the actor's
		// pitch and roll are kept.
		if(random_Y_Rotation)
			tY = Random.Range(0f,360f);
		else
			tY = transform.eulerAngles.y;
		
		
		actor.transform.eulerAngles =  new Vector3(	actor.transform.eulerAngles.x, 
													tY, 
													actor.transform.eulerAngles.z);
		
		
		
		InvokeRepeating("SlowUpdate",2, 2);
		yield return new WaitForSeconds(0);
	}
	
	/// <summary>
	/// Offline there is no network to send through, so the handler runs directly.
	/// </summary>
	void SlowUpdate() {
		if(actor == null)	
		{
			if(PhotonNetwork.offlineMode)	RPC_Destroyed();
			else							photonView.RPC("RPC_Destroyed", PhotonTargets.All);
		}			
	}

	/// <summary>
	/// Every client breaks up its own actor, but only the master client destroys the networked
	/// object.
	/// </summary>
	[RPC] void RPC_Destroyed(){
		if(actor)
			actor.BroadcastMessage("TotalDamage");
		
		if(PhotonNetwork.isMasterClient)
			PhotonNetwork.Destroy(gameObject);
	}
	
	void OnDestroy () {
		Destroy(actor);
	}
}
