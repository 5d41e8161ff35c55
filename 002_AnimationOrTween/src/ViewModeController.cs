/*
 * Switches camera view modes. ExecuteMode resets zoom and pan on child objects, then either
 * follows the target or parks this transform ahead along the target's velocity. In every physics
 * step the camera then looks at the chosen target.
 */
using UnityEngine;

public class ViewModeController : MonoBehaviour {

	public Transform		tCamera;
	public int				mode = 1;
	
	public CameraMountZoomPan		camZoomPan;
	public SmoothFollowCS			smoothFollow;

	Transform t;
	Transform tLookTarget;
	
	// Use this for initialization
	void Start () {
		t =	transform;
	}
	
	void FixedUpdate () {
		if(tLookTarget)	tCamera.LookAt(tLookTarget);
	}
	
	/// <summary>
	/// Any mode other than 1 or 2 only resets zoom and pan. Mode 2 needs the target to have a
	/// rigidbody, or it moves nothing.
	/// </summary>
	void ExecuteMode(int _mode){
		BroadcastMessage("ResetZoomPan");
		switch(_mode)
		{
			case 1: // CHASE
				tLookTarget = smoothFollow.target;
				smoothFollow.isFollowing = true;
				break;				
			case 2: //Velocity
				smoothFollow.isFollowing = false;
				tLookTarget = smoothFollow.target;
				
				if(tLookTarget!=null && tLookTarget.rigidbody!=null)
				{
					tCamera.GetComponent<AudioListener>().enabled = false;
					
					float	speed			= tLookTarget.rigidbody.velocity.magnitude;
					Vector3	dirVelocity		= tLookTarget.rigidbody.velocity.normalized;
					
					// Below speed 10 the velocity direction is unreliable, so the position is set
					// 30 units along the target's forward instead. At speed 200 it lands 1000
					// units ahead along the velocity.
					if(speed>=10)
					{
						float	camMoveAmount	= speed*(5);
						t.localPosition = tLookTarget.position + dirVelocity * camMoveAmount;
					}
					else
					{
						t.localPosition = tLookTarget.position + tLookTarget.forward * 30;
					}
				
					tCamera.GetComponent<AudioListener>().enabled = true;
				}
			
				break;
		} 
	}
}
