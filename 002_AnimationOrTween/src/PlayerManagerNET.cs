/*
 * Spawns and networks one aircraft for a networked player object. OnPhotonInstantiate broadcasts
 * "Instantiate", which starts a coroutine. On the owning client the coroutine spawns a player
 * prefab; on other clients it spawns an observer prefab at the spawn spot named in the
 * instantiation data. OnPhotonSerializeView streams the owner's rigidbody state and stores each
 * received packet in m_BufferedState[0]. On remote clients, FixedUpdate then steers the observer's
 * rigidbody toward a position extrapolated from that state. Game messages such as pause, restart
 * and home are forwarded to the spawned aircraft, and OnDestroy removes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerManagerNET : Photon.MonoBehaviour {
	
	/// <summary>
	/// Set by the spawn coroutine as the inverse of photonView.isMine; it picks both the prefab to
	/// spawn and the read or write branch of serialization.
	/// </summary>
	public bool isRemote = false;
	/// <summary>
	/// Path and name are joined with no separator, so the name must supply one, e.g. "/Jet" gives
	/// "MainPrefabs/Aircrafts/Players/Jet".
	/// </summary>
	public string playerPrefabPath = "MainPrefabs/Aircrafts/Players";
	public string playerPrefabName;
	public string obsrvrPrefabPath = "MainPrefabs/Aircrafts/Observers";
	public string obsrvrPrefabName;
	/// <summary>
	/// The spawned aircraft, a separate object rather than a child; it stays null until the spawn
	/// coroutine reaches Instantiate.
	/// </summary>
	public GameObject player;
	
	private int m_TimestampCount;
	public Vector3 playerPosition = Vector3.zero;
	public Vector3 correctPlayerPos = Vector3.zero;
	public Quaternion correctPlayerRot = Quaternion.identity;
	public Vector3 correctVelocity = Vector3.zero;
	public double m_InterpolationBackTime = 0.1;
	public double m_ExtrapolationLimit = 0.5;
	private Transform playerTransform;
	private Rigidbody playerRigid;
	
	
	// We store twenty states with "playback" information
	State[] m_BufferedState = new State[20];
	
	/// <summary>
	/// Counts consecutive fixed steps in which the observer is 200 or more units from the predicted
	/// position.
	/// </summary>
	int farFrameCount = 0;
	
	private void Start () {
		InvokeRepeating("SlowUpdate", 0, 0.25F);
		
	}

	/// <summary>
	/// Photon calls this once the networked object exists; BroadcastMessage also reaches components
	/// on children.
	/// </summary>
	private void OnPhotonInstantiate ( PhotonMessageInfo info) {
		BroadcastMessage("Instantiate");
	}
	
	/// <summary>
	/// Spawns only while no aircraft is held.
	/// </summary>
	private void spawnUnit() {
		if(player == null) {
			BroadcastMessage("Instantiate");
		}
	}
	
	/// <summary>
	/// A parameterless message target; the coroutine's calls with arguments resolve to
	/// Object.Instantiate instead.
	/// </summary>
	private void Instantiate(){
		StartCoroutine("InstantiateCoroutine");
	}
	
	IEnumerator InstantiateCoroutine() {
		isRemote = !photonView.isMine;
		if(isRemote) {
			object[] objs = photonView.instantiationData;
			// instantiationData[0] must be the name of a spawn-spot object; if it is not found the
			// coroutine ends and player stays null.
			GameObject spawnSpot = GameObject.Find( (string) objs[0] );
			if(spawnSpot){
				transform.position = spawnSpot.transform.position;
			} else {
				yield break;
			}
			yield return new WaitForSeconds(0.5f);
			Debug.Log ("Loading observer resource: " + obsrvrPrefabPath + obsrvrPrefabName);
			player = (GameObject) Instantiate( Resources.Load(obsrvrPrefabPath + obsrvrPrefabName), transform.position, transform.rotation);
			player.BroadcastMessage("SetOwnerName", photonView.owner.name, SendMessageOptions.DontRequireReceiver);
			player.BroadcastMessage("SetObserverMode", SendMessageOptions.DontRequireReceiver);
			StateSyncRemoteNET targetStateSyncRemote = player.GetComponent<StateSyncRemoteNET>();
			// Back-reference so the observer's sync component can reach this manager.
			targetStateSyncRemote.parentNETManager = gameObject.GetComponent<PlayerManagerNET>();
		} else {
			Debug.Log ("Loading player resource: " + playerPrefabPath + playerPrefabName);
			player = (GameObject) Instantiate( Resources.Load(playerPrefabPath +  playerPrefabName), transform.position, transform.rotation);
			StateSyncNET  targetStateSync= player.GetComponent<StateSyncNET>();	
			targetStateSync.parentNETManager = gameObject.GetComponent<PlayerManagerNET>();
		}
		// Store the OWNER transform
		playerTransform = player.transform;
		// playerRigid is what FixedUpdate moves, so the prefab needs a Rigidbody.
		playerRigid = player.rigidbody;
		// Appends a suffix such as "~1001", which PlayerMessageManagerNET.FindTarget matches by
		// name.
		player.name += "~" + photonView.viewID.ID;
		yield return new WaitForSeconds(0);
	}
	
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting && !isRemote)
		{
			if(playerTransform)
			{
				// Sent relative to this manager's position. Example: rigidbody at (110,0,0) and
				// manager at (100,0,0) sends (10,0,0), and the receiver adds its own manager
				// position back.
				stream.SendNext(playerTransform.rigidbody.position - gameObject.transform.position);
				stream.SendNext(playerTransform.rigidbody.rotation);
				stream.SendNext(playerTransform.rigidbody.velocity);
			}
		}//if
		else if(isRemote)
		{
			Vector3 ownerPosition = Vector3.zero;
			Vector3 velocity = Vector3.zero;
			Quaternion pRotation = Quaternion.identity;
			Vector3 angularVelocity = Vector3.zero;
			
			// Reads must follow the send order: position, rotation, velocity.
			ownerPosition = (Vector3) stream.ReceiveNext() + gameObject.transform.position;
			pRotation = (Quaternion) stream.ReceiveNext();
			velocity = (Vector3) stream.ReceiveNext();
			
			// Record current state in slot 0
			State state;
			state.timestamp = info.timestamp;
			state.pos = ownerPosition;
			state.velocity = velocity;
			state.rot = pRotation;
			state.angularVelocity = angularVelocity;
			// Only slot 0 is written, so each packet replaces the previous state.
			m_BufferedState[0] = state;
		}//else if
   }
	
		

    void FixedUpdate ()
    {
		// Waits for the first received state; until then its timestamp is 0.
		if(isRemote && playerTransform != null && m_BufferedState[0].timestamp != 0){
			// Interpolation
			State state = m_BufferedState[0];
			// Seconds since the sender stamped the state; the position is extrapolated linearly
			// from it.
			float dTime = (float) (PhotonNetwork.time - state.timestamp);
			Vector3 predictPos = state.pos + state.velocity * dTime;
			float distance = Vector3.Distance(playerTransform.rigidbody.position, predictPos);
			float lerpFactor;
			// Example with dt 0.02 and distance 10: below speed 5 the factor is 0.2, otherwise
			// 0.001. Lerp clamps the factor to 1, so in the slow case a distance of 50 or more
			// snaps.
			if(state.velocity.magnitude < 5){
				lerpFactor = distance * Time.deltaTime;
			} else {
				lerpFactor = distance * Time.deltaTime * 0.005f;
			}
			
			// Beyond 200 units the observer is left in place until 50 consecutive far steps, then
			// teleported to the prediction.
			if(distance < 200f){
				playerTransform.rigidbody.position = Vector3.Lerp(playerRigid.position, predictPos, lerpFactor);
				farFrameCount = 0;
			} else {
				farFrameCount++;
				if(farFrameCount >= 50){
					playerRigid.position = predictPos;
					farFrameCount = 0;
				}
			}
			playerRigid.rotation = Quaternion.Lerp(playerRigid.rotation, state.rot, Time.deltaTime * 5);
			// Velocity is copied directly so physics carries the observer between corrections.
			playerRigid.velocity = state.velocity;
		}
    }

	protected void SlowUpdate() {
	}

    void AccelerometerCalibrate ()
    {
        player.BroadcastMessage("AccelerometerCalibrate");
    }

	void GamePause ()
    {
		player.BroadcastMessage("GamePause");
    }
	
	void GameResume ()
    {
		player.BroadcastMessage("GameResume");
    }

    void OnDestroy ()
    {
        // The aircraft is not a child, so it must be destroyed explicitly.
        Destroy(player);
		Resources.UnloadUnusedAssets();
    }

	void PlayerDestroyed()
	{
		// Removes this networked object on all clients; its OnDestroy then removes the aircraft.
		PhotonNetwork.Destroy(gameObject);
	}

	void GameRestart ()
    {
		if(player)
		{
			// Uses the same spawn-spot name from the instantiation data as the initial spawn.
			Transform tSpawnSpot = GameObject.Find((string) photonView.instantiationData[0]).transform;
			//Respawn the player
			player.transform.position = tSpawnSpot.position;
			player.transform.rotation = tSpawnSpot.rotation;
			player.BroadcastMessage("GameRestart");
		}
    }
	
	void SetHome (Transform home)
    {
		if(player)
		{
			//Set home add score
			player.BroadcastMessage("SetHome", home, SendMessageOptions.DontRequireReceiver);
		}
    }
	
	// Represent the networked state of the GameObject
	internal struct State
	{
		// Time sent from sender
		internal double timestamp;
		// Sent state values
		internal Vector3 pos;
		internal Vector3 velocity;
		internal Quaternion rot;
		/// <summary>
		/// Not part of the stream, so it is always stored as zero.
		/// </summary>
		internal Vector3 angularVelocity;
	}
}
