/*
 * Steers a fired weapon toward a point marked by a targeting pod, and switches the pod's camera
 * back on when the weapon is destroyed. Fire sets isFired, after which SetTGPTarget accepts only
 * the first target offered. Above minSpeed, FixedUpdate eases the orientation toward a child
 * looker aimed at the target and turns the velocity to match.
 */
using UnityEngine;

public class SimTVGuided : MonoBehaviour 
{
	public Camera guideCamera;
	public GameObject goTGP;

	public Transform tTarget;
	public Transform t;
	public bool isFired;
	
	private Transform tLooker;
	
	public float minSpeed = 50;
	private float manuFactor = 4;
	
	void Start () 
	{
		t = transform;
		
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
	}
	
	void ActivateGuide () 
	{
		if(guideCamera){
			guideCamera.enabled = true;
		}
	}
	
	void DeActivateGuide () 
	{
		if(guideCamera){
			guideCamera.enabled = false;
		}
	}
	
	void OnDestroy () 
	{
		if(goTGP){
			goTGP.BroadcastMessage("ActivateCamera", SendMessageOptions.DontRequireReceiver);
		}
		if(tTarget){
			// The marker object goes with the weapon that took it.
			Destroy(tTarget.gameObject);
		}
	}

	void SetTGPController (GameObject tgp) 
	{
		goTGP = tgp;
	}
	
	void SetTGPTarget (Transform target) 
	{
		if(isFired && tTarget == null){
			tTarget = target;
		}
	}
	
	void FixedUpdate ()
	{
		if(tTarget != null){
			if(rigidbody.velocity.magnitude > minSpeed){
				tLooker.LookAt(tTarget);
				
				float xAng = Mathf.LerpAngle(t.eulerAngles.x, tLooker.eulerAngles.x, Time.deltaTime * manuFactor);
				float yAng = Mathf.LerpAngle(t.eulerAngles.y, tLooker.eulerAngles.y, Time.deltaTime * manuFactor);
				float zAng = Mathf.LerpAngle(t.eulerAngles.z, tLooker.eulerAngles.z, Time.deltaTime * manuFactor);
				t.eulerAngles = new Vector3(xAng ,yAng ,zAng);
				
				// Speed is kept and only direction changes, so steering neither adds nor removes
				// speed.
				rigidbody.velocity = t.forward * rigidbody.velocity.magnitude;
			}
		}
	}
	
	void Fire () 
	{
		isFired = true;
	}
	
}
