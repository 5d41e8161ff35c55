/*
 * Each frame, turns a yaw and pitch turret toward the target chosen by an AIGunner, easing each
 * axis toward a clamped angle. A child helper, tLooker, is pointed at the target. When
 * calcLeadTime is on and the target has a rigidbody, it is pointed at a lead point ahead of the
 * target instead. The helper's local angles are wrapped to signed form, clamped, and lerped into
 * tYaw and tPitch, and the transforms in tYaws and tPitchs copy the result.
 */
using UnityEngine;

public class SimSAMpod_controller : MonoBehaviour 
{
	public Rigidbody myRigid;
	public AIGunner 		aiGunner;
	public Transform		myTarget;
	
	public Transform	tYaw;
	public Transform	tPitch;
	
	public Transform[]	tYaws;
	public Transform[]	tPitchs;
	
	public float maxPitch = 350;
	public float minPitch = 290;
	
	public float maxYaw = 180;
	public float minYaw = -180;
	
	public float	turnSpeed = 0.5f;
	
	public bool calcLeadTime;
	
	private Transform tLooker;
	private Transform tAimPoint;
	
	private Transform t;
	private Vector3 yawTarget 	= new Vector3();
	private Vector3 pitTarget 	= new Vector3();
	
	void Start () 
	{
		t = transform;
		
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		tLooker.name = "SAM_tLooker";
		
		tAimPoint = new GameObject().transform;
		tAimPoint.name = "tAimPoint";
		tAimPoint.parent = t;
		tAimPoint.localPosition = Vector3.zero;
	}
	
	void Update () 
	{
		if(aiGunner == null){
			myTarget = null;
			return;
		}
		
		myTarget = aiGunner.myTarget;
		
		if(myTarget) {
			if(calcLeadTime && myTarget.rigidbody != null){
				// calculate lead time to estimated aim point ahead of the target
				float vProj = 480;
				float dist = Vector3.Distance(t.position, myTarget.position);
				float leadTime = dist/vProj;
				
				if(myRigid){
					// Uses relative velocity, so a pod on a moving carrier leads by the
					// difference; without myRigid the target's own velocity is led.
					tAimPoint.position = myTarget.position + (myTarget.rigidbody.velocity - myRigid.velocity) * leadTime;
				}else{
					tAimPoint.position = myTarget.position + myTarget.rigidbody.velocity * leadTime;
				}
				
				tLooker.LookAt(tAimPoint);
			}else{
				tLooker.LookAt(myTarget);
			}
			
			// Euler angles come back in 0..360. Subtracting 360 above 180 turns 350 into -10, so
			// the clamp compares signed angles.
			float pitAng = tLooker.localEulerAngles.x;
			if(pitAng > 180){
				pitAng -= 360;
			}
			
			// The wrapped pitch is clamped between the limits wrapped alike; with defaults -70..-10.
			pitAng = Mathf.Max(Mathf.Min(pitAng, Mathf.DeltaAngle(0, maxPitch)), Mathf.DeltaAngle(0, minPitch));
		
			float yawAng = tLooker.localEulerAngles.y;
			if(yawAng > 180){
				yawAng -= 360;
			}

			// Unlike pitch, the yaw limits are used as given, so they must already be in signed
			// -180..180 form.
			yawAng = Mathf.Max(Mathf.Min(yawAng, maxYaw), minYaw);
			
			// Returning here also leaves pitch untouched when no yaw transform is set.
			if(tYaw == null){
				return;
			}
			// Each frame closes the fraction deltaTime*turnSpeed of the remaining gap. At 60 fps
			// with a turnSpeed of 0.5, that is about 0.8% per frame.
			tYaw.localEulerAngles = new Vector3(tYaw.localEulerAngles.x,  Mathf.LerpAngle(tYaw.localEulerAngles.y, yawAng, Time.deltaTime * turnSpeed), tYaw.localEulerAngles.z);
			foreach(Transform otYaw in tYaws){
				if(otYaw){
					otYaw.localEulerAngles = tYaw.localEulerAngles;
				}
			}
			if(tPitch == null){
				return;
			}
			tPitch.localEulerAngles = new Vector3(Mathf.LerpAngle(tPitch.localEulerAngles.x, pitAng, Time.deltaTime * turnSpeed),  tPitch.localEulerAngles.y, tPitch.localEulerAngles.z);
			foreach(Transform otPitch in tPitchs){
				if(otPitch){
					otPitch.localEulerAngles = tPitch.localEulerAngles;
				}
			}
		}
	}
}
