/*
 * The master client streams its rigidbody's offset from this transform, plus its rotation and
 * velocity; other clients store the target and ease their rigidbody toward it in FixedUpdate.
 */
using UnityEngine;

public class SyncMovement : Photon.MonoBehaviour {
 	public StaticObjectManagerNET objManager;
	public Rigidbody rigActor;
	
	Transform t;
	Vector3 targetPos;
	Quaternion targetRot;
	int farSteps;
	
	public float updatePeriod=1;
 
	// Use this for initialization
	void Awake () {
		t = transform;
		targetPos = t.position;
	}
	
void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.isWriting && PhotonNetwork.isMasterClient)
		{
			//We own this player: send the others our data
			if (rigActor){
				// The position is sent relative to this transform, and each receiver adds its own
				// transform position back.
				stream.SendNext(rigActor.position - t.position);
				stream.SendNext(rigActor.rotation);
				stream.SendNext(rigActor.velocity);
			}
		}
		else
		{
			if (!PhotonNetwork.isMasterClient && rigActor){
				targetPos = (Vector3)stream.ReceiveNext() + t.position;
	            targetRot = (Quaternion)stream.ReceiveNext();
	            rigActor.velocity = (Vector3)stream.ReceiveNext();
			}
		}
	}

	
	void FixedUpdate () {
		
		if (rigActor==null && objManager.actor!=null){
		 	rigActor = objManager.actor.rigidbody;
		}
		
		if (!PhotonNetwork.isMasterClient && rigActor != null){
			float dist = Vector3.Distance(rigActor.position, targetPos);
			
			float blend;
			// Slow bodies close in by distance times deltaTime per step, fast ones by 0.005 of
			// that: at 10 units and 0.02 s this gives 0.2 versus 0.001.
			if (rigActor.velocity.magnitude < 5){
				 blend = dist * Time.deltaTime;
			}else{
			 	blend = dist * Time.deltaTime * 0.005f;
			}
			
			if (dist<200){
		 		rigActor.position = Vector3.Lerp(rigActor.position,targetPos,blend);
		 		farSteps=0;
			}else{
			 	farSteps++;
			 	// Beyond 200 units the body is left alone until it has been far for 50 steps in a
			 	// row, then it snaps to the target.
			 	if (farSteps>=50){
			 	 	rigActor.position = targetPos;
			 	 	farSteps=0;
			 	}
			}
	        rigActor.rotation = Quaternion.Lerp(rigActor.rotation, targetRot, Time.deltaTime * 5);
		}
	}
}
