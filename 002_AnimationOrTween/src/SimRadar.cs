/*
 * Scans every 1/scanFreq seconds, starting after 0.5 seconds. It collects colliders on targetLayer
 * within radarRange and keeps those farther than minDistance, inside the yaw and pitch fields of
 * view, with the wanted tag, and with no radarBlockLayer hit on the way. It stores them in
 * targetList and then broadcasts RadarUpdate to this object and its children so that the displays
 * read the fresh list.
 */
using UnityEngine;
using System.Collections;

public class SimRadar : MonoBehaviour {
	
	public float radarRange = 20000.0f; 
	
	public float scanFreq = 5.0f;
	public float minDistance = 10;
	public LayerMask targetLayer;
	
	public LayerMask radarBlockLayer;
	
	public float maxPitchFOV=25;
	public float maxYawFOV=25;
	public float pitchOffset = 0;
	
	
	public string targetTag="Aircraft";
	public ArrayList targetList = new ArrayList();
	public int targetListCount;
	
	private Transform t,tLooker;
	public Transform closestTarget;
	// Use this for initialization
	void Start () {
		t = transform;
		// A zero frequency would make the repeat interval infinite, so a random rate of 0.1 to 0.9
		// scans per second is used instead.
		if(scanFreq == 0)
			scanFreq = UnityEngine.Random.Range(0.1f,0.9f);
		
		InvokeRepeating("SlowUpdate",0.5f,1/scanFreq);
		// tLooker is a child with a zero local pose, so after LookAt its local angles give the
		// target's direction in the radar's own frame.
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		tLooker.localEulerAngles = Vector3.zero;
		
	}
	
	void SlowUpdate () {
		targetList.RemoveRange(0,targetList.Count);
		
		Collider[] possibleColliders = Physics.OverlapSphere(t.position , radarRange, targetLayer.value);
		
		Transform tCollider;
		
		float signedPitch;
		float tmpPitch, tmpYaw;
		float minDist= radarRange;
		Transform myTarget = null;
		foreach(Collider col in possibleColliders){
			tCollider = col.transform;
			float vDist = Vector3.Distance(tCollider.position, t.position);
			
			if(vDist >minDistance){
				tLooker.LookAt(tCollider);
				tmpPitch = tLooker.localEulerAngles.x;
				// Euler angles come back in the range 0..360; subtracting 360 above 180 makes them
				// signed, so 350 becomes -10.
				if(tmpPitch > 180)
					tmpPitch-=360;
				// tmpPitch is reused for yaw from the next lines on.
				signedPitch = tmpPitch;
				tmpYaw = tLooker.localEulerAngles.y;
				if(tmpYaw > 180)
					tmpYaw-=360;
				tmpPitch = tmpYaw;
				
				// The field of view is centred, so maxYawFOV 25 accepts a yaw of up to 12.5 on
				// either side.
				if(Mathf.Abs(tmpPitch) <= maxYawFOV/2){
					if(tCollider.tag == targetTag || targetTag =="Untagged"){
						if(CanSeeTarget(tCollider, vDist)){
							if(pitchOffset==0){
								if(Mathf.Abs(signedPitch) <= maxPitchFOV/2)
									targetList.Add(tCollider);
							}else{
								// Negating makes upward positive, because a positive x rotation
								// pitches down; with offset 10 and FOV 25 the window runs from
								// -2.5 to 22.5.
								signedPitch=-signedPitch;
								if( signedPitch<=maxPitchFOV/2+pitchOffset && signedPitch >= pitchOffset-maxPitchFOV/2)
									targetList.Add(tCollider);
							}
							
							// This runs whether or not the pitch check admitted the target, so
							// closestTarget can be a target that is not in targetList.
							if(vDist<minDist){
								myTarget = tCollider;
								minDist=vDist;
							}
							
						}
					}
				}
			}
			
		}
		
		closestTarget = myTarget;
		targetListCount = targetList.Count;
		
		BroadcastMessage("RadarUpdate",SendMessageOptions.DontRequireReceiver);
		
	}
	
	private bool CanSeeTarget(Transform myTarget, float dist){
		
		
		// Relies on the caller having just aimed tLooker at the target; the ray reaches the target
		// distance plus the global interference distance.
		if(Physics.Raycast(new Ray(tLooker.position,tLooker.forward),dist+Global.radarTerrainInterferenceDist,radarBlockLayer))
			return false;			
		
		return true;
		
		
		
	}
}
