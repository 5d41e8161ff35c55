/*
 * Reports a finished waypoint by sending WaypointCompleted up the hierarchy, under one of several
 * modes. Destroy polls each second until every listed target is gone, Reach fires when an aim-spot
 * collider enters, and the two Transportable modes fire on their matching message while enabled.
 * DoNothing never reports.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class WayPoint : MonoBehaviour {
	
	public enum WaypointMode {Reach, Destroy, DoNothing, TransportableFulled, TransportableEmptied};
	public WaypointMode waypointMode;
	public GameObject[] DestroyTargets;
	public bool testReach;
	
	public GameObject nextWP;

	public bool detachChildrenOnStart;

	void Start() {
		if( waypointMode == WaypointMode.Destroy) {
			InvokeRepeating("CheckDestroy", 1,1);
		}
		if( detachChildrenOnStart) {
			// Start also runs in edit mode, so children are detached only during play.
			if( Application.isPlaying) {
				transform.DetachChildren();
			}
		}
	}
	
	void CheckDestroy() {
		foreach( GameObject go in DestroyTargets) {
			// Any remaining target ends this tick, and an empty list counts as all destroyed on
			// the first tick.
			if( go != null) { return;}
		}
		// all destroyed 
		CancelInvoke("CheckDestroy");
		SendMessageUpwards("WaypointCompleted");
	}

	void OnTriggerEnter( Collider other) {
		if( waypointMode == WaypointMode.Reach) {
			if( other.tag == "aimSpotUSA" || other.tag == "aimSpotNVA") {
				SendMessageUpwards("WaypointCompleted");
			}
		}
	}

	void TransportableFulled() {
		if( enabled) {
			if( waypointMode == WaypointMode.TransportableFulled) {
				SendMessageUpwards("WaypointCompleted");
			}
		}
	}

	void TransportableEmptied() {
		if( enabled) {
			if( waypointMode == WaypointMode.TransportableEmptied) {
				SendMessageUpwards("WaypointCompleted");
			}
		}
	}
}
