/*
 * Chooses a heat-seek target after each radar scan and tells the missiles about it. Meanwhile,
 * Update plays a looping seek tone that switches to the lock tone while a target is held. On each
 * RadarUpdate it takes the nearest SimRadar target within radarRange and within
 * Global.maxHeatSeekLockAngle of the radar's forward axis.
 */
using UnityEngine;
using System.Collections;

public class SimHeatSeekTone : MonoBehaviour {
	
	public SimRadar radar;
	public float radarRange;
	public float distance;
	public Transform lockedTarget;
	public GameObject heatSeekMissiles;
	public GameObject[] heatSeekMissiles2;

	public AudioClip seekTone;
	public AudioClip lockTone;
	
	public int prevLockedTargetID;	

	private Transform t;
	private ArrayList targetList;
	
	public bool setTarget;
	// Use this for initialization
	void Start () {
		t = transform;
		audio.loop = true;
		audio.clip = seekTone;
		audio.Play();
	}
	
	void Update(){
		
		// Play restarts only when the clip actually changes, so the tone is not retriggered every
		// frame.
		if(lockedTarget != null && audio.clip ==seekTone){
			audio.clip = lockTone;
			audio.Play();
		
		}else if(lockedTarget == null && audio.clip ==lockTone){
			audio.clip = seekTone;
			audio.Play();
		}
		
	}

	void RadarUpdate (){
		lockedTarget = null;
		
		radarRange = radar.radarRange;
		// Because the search starts at radarRange, distance reads radarRange when no target
		// qualifies.
		float min_dist = radarRange;
		targetList = radar.targetList;
		for(int i=0;i<targetList.Count;i++ ){
			Transform tTarget = targetList[i] as Transform;
			if (tTarget !=null){
				// The angle between the radar's forward and the line of sight to the target.
				float angle = Vector3.Angle(radar.transform.forward, tTarget.position - t.position);
				float vDist = Vector3.Distance(tTarget.position,t.position);
				if(vDist<min_dist && angle<=Global.maxHeatSeekLockAngle){
					lockedTarget = tTarget;
					min_dist = vDist;
				}
			}
		}
		
		distance=min_dist;
		
		
		
		if(lockedTarget){
			// A different target clears setTarget, so the set messages go out again; for the same
			// target they are not resent.
			if(prevLockedTargetID != lockedTarget.GetInstanceID()){
				setTarget=false;
			}
			
			if(!setTarget){
				setTarget=true;
				if(heatSeekMissiles)
					heatSeekMissiles.BroadcastMessage("SetHeatSeekTarget",lockedTarget,SendMessageOptions.DontRequireReceiver);
				
				// heatSeekMissiles2 is iterated without a null check, so it must be assigned, even
				// if it is empty.
				foreach(GameObject HS in heatSeekMissiles2)
					HS.BroadcastMessage("SetHeatSeekTarget",lockedTarget,SendMessageOptions.DontRequireReceiver);
				
				SendMessageUpwards("SetHeatSeekTarget",lockedTarget);
			}
			prevLockedTargetID = lockedTarget.GetInstanceID();
		}
		else{
			// The clear messages go out once, on the first scan after a lock is lost.
			if(setTarget){
				setTarget = false;
				if(heatSeekMissiles)
					heatSeekMissiles.BroadcastMessage("ClearHeatSeekTarget",SendMessageOptions.DontRequireReceiver);
				
				foreach(GameObject HS in heatSeekMissiles2)
					HS.BroadcastMessage("ClearHeatSeekTarget",SendMessageOptions.DontRequireReceiver);
				
				SendMessageUpwards("ClearHeatSeekTarget");
			}
		}
		
		
		
	}
	
}
