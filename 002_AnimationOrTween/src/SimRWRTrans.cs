/*
 * Sends radar warnings from a missile or radar to the aircraft it targets. It forwards a launch
 * when the missile fires, a lock when a target is set directly or semi-actively, and a search for
 * each radar contact. Each warning carries this object's position relative to SeaLevel and goes to
 * the target, or to its Player-tagged parent if it has one. Only the master client or a player
 * radar sends. With forceLock on, launch and search go out as locks.
 */
using UnityEngine;

public class SimRWRTrans : MonoBehaviour {
	
	public SimHeatSeekMissile simHeatSeek;
	public SimRadar simRadar;

	public bool forceLock;
	
	public bool isPlayerRadar;
	
	private Transform target;
	
	private Transform tSeaLevel;
	
	void Start () {
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	void SetObserverMode () {
		// Observer copies drop this component entirely so they emit no warnings.
		Destroy(gameObject.GetComponent<SimRWRTrans>());
	}
	
	void Fire () {
		if (simHeatSeek) {
			// The target is whatever the missile holds at firing time; a missing missile reference
			// sends nothing.
			target = simHeatSeek.myTarget;
			Send_Launch();
		}
	}
	
	void FireWithTarget (Transform myTarget) {
		target = myTarget;
		Send_Lock();
	}
	
	void RadarUpdate () {
		if (simRadar) {
			
			for (int i = 0; i < simRadar.targetList.Count; i++) {
				// Every valid contact gets its own search warning, and target is left at the last
				// one.
				Transform targ = (Transform)simRadar.targetList[i];
				if (targ) {
					if (targ.parent != null && targ.parent.tag == "Player") {
						target = targ.parent;
					} else {
						target = targ;
					}
					Send_Search();
				}
			}
		}
	}
	
	void SetSemiActiveTarget (Transform _target) {
		
		target = _target;
		
		Send_Lock();
	}
	
	void Send_Lock () {
		// Relative to SeaLevel, e.g. this at (100,50,0) with sea level at (0,-10,0) sends
		// (100,60,0), which the receiver adds back to get (100,50,0).
		Vector3 selfPos = transform.position - tSeaLevel.position;
		
		// Non-master clients stay silent unless this is a player's radar.
		if( !PhotonNetwork.isMasterClient && !isPlayerRadar)
			return;
		
		if (target == null) {
			return;
		}
		
		if (target.parent != null && target.parent.tag == "Player") {
			target.parent.BroadcastMessage("RWR_Vector_LOCK", selfPos, SendMessageOptions.DontRequireReceiver);
		} else {
			target.BroadcastMessage("RWR_Vector_LOCK", selfPos, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Send_Launch () {
		if (forceLock) {
			Send_Lock();
		} else {
			Vector3 selfPos = transform.position - tSeaLevel.position;
			
			if( !PhotonNetwork.isMasterClient && !isPlayerRadar)
				return;
			
			if (target == null) {
				return;
			}
			
			if (target.parent != null && target.parent.tag == "Player") {
				target.parent.BroadcastMessage("RWR_Vector_LAUNCH", selfPos, SendMessageOptions.DontRequireReceiver);
			} else {
				target.BroadcastMessage("RWR_Vector_LAUNCH", selfPos, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void Send_Search () {
		
		if (forceLock) {
			Send_Lock();
		} else {
			Vector3 selfPos = transform.position - tSeaLevel.position;
			
			if( !PhotonNetwork.isMasterClient && !isPlayerRadar)
				return;
			
			if (target == null) {
				return;
			}
			
			if (target.parent != null && target.parent.tag == "Player") {
				target.parent.BroadcastMessage("RWR_Vector_SEARCH", selfPos, SendMessageOptions.DontRequireReceiver);
			} else {
				target.BroadcastMessage("RWR_Vector_SEARCH", selfPos, SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}
}
