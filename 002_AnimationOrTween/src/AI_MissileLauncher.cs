/*
 * Passes targets to missile objects through Unity messages. FireWithTarget sends SetHeatSeekTarget
 * to the receivers, the pods (or this hierarchy when there are none) and the parents, then sends
 * the fire messages one second later. With AutoClearHeatSeekTarget on, a once-a-second check
 * clears seek targets whenever the gunner has no target.
 */
using UnityEngine;
using System.Collections;

public class AI_MissileLauncher : MonoBehaviour {

	public GameObject MissilePods;
	
	public GameObject[] TargetReceivers;
	
	public bool AutoClearHeatSeekTarget;
	
	public AIGunner aiGunner;
	
	void Start () {
		if(AutoClearHeatSeekTarget) {
			InvokeRepeating("SlowUpdate", 1f, 1f);
		}
	}
	
	void SlowUpdate () {
		// Clearing happens only when a gunner is assigned and its target is gone.
		if(aiGunner && aiGunner.myTarget == null) {			
			if(TargetReceivers.Length > 0) {
				foreach(GameObject receiver in TargetReceivers) {
					if(receiver) {
						receiver.BroadcastMessage("ClearHeatSeekTarget", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			
			if(MissilePods) {
				MissilePods.BroadcastMessage("ClearHeatSeekTarget", SendMessageOptions.DontRequireReceiver);
			} else {
				BroadcastMessage("ClearHeatSeekTarget", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// This is a coroutine, so it has effect only when started with StartCoroutine.
	/// </summary>
	IEnumerator FireWithTarget(Transform myTarget) {
		GameObject MissilePod = MissilePods;
		
		if(TargetReceivers.Length > 0) {
			foreach(GameObject receiver in TargetReceivers) {
				// Receivers get the target only when it is non-null, but the pods and parents
				// below get it even when it is null.
				if(myTarget && receiver) {
					receiver.BroadcastMessage("SetHeatSeekTarget", myTarget, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		if(MissilePod) {
			MissilePod.BroadcastMessage("SetHeatSeekTarget", myTarget, SendMessageOptions.DontRequireReceiver);
		} else {
			BroadcastMessage("SetHeatSeekTarget", myTarget, SendMessageOptions.DontRequireReceiver);
		}
			
		SendMessageUpwards("SetHeatSeekTarget", myTarget, SendMessageOptions.DontRequireReceiver);
		// The one-second gap lets the seek target reach every receiver before Trigger and the
		// tapFire TouchDown are sent.
		yield return new WaitForSeconds(1f);
		
		if(MissilePod) {
			MissilePod.BroadcastMessage("Trigger", SendMessageOptions.DontRequireReceiver);
			MissilePod.BroadcastMessage("TouchDown", "tapFire", SendMessageOptions.DontRequireReceiver);
		} else {
			BroadcastMessage("TouchDown", "tapFire", SendMessageOptions.DontRequireReceiver);
		}
	}
}
