/*
 * Moves this object with a target found by tag, stepping in FixedUpdate or, in hard-mount mode, in
 * Update. Each step places it at the target's position plus the distance the target moved since
 * the previous step.
 */
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour {

	public string targetTag = "PlayerAircraft";
	public bool hardMountMode;
	
	public float distance = 10.0f;
	public float height = 5.0f ;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	
	public bool enableLookAtTarget = true;
	public bool isFollowing = true;
	

	public Transform target;
	private Transform t;
	Vector3 prePos;
	Vector3 offset;
	
	void Start () {	
		t = transform;
	}	
	
	void OnDestroy () {
	}
	
	void FixedUpdate () {
		if (!hardMountMode){
			followTarget();
		}
	}
	
	void Update () {
		
		if (hardMountMode){
			followTarget();
		}		
	}

	void followTarget () {
		if (!target)
	    {
			// While there is no target, a step only searches and records the start position, so
			// the first real step measures a true displacement.
			GameObject go = GameObject.FindWithTag(targetTag); 
			if (go){
	 			target = go.transform;
	 			prePos = target.position;
			}
			return;
		}
		
		if (!isFollowing){return;}
		
		Vector3 velo = target.position - prePos;
		// A jump of 200 units or more keeps the old offset; a step of (0,0,3) places this object 3
		// units ahead.
		if (velo.magnitude < 200){
		 	offset = velo;
		}
		
		t.position = target.position + offset;
		
		prePos = target.position;
	}
	
	void SetFollowHeight(float h){
	 	height = h;
	}
	void SetFollowDistance(float d){
	 	distance = d;
	}
}
