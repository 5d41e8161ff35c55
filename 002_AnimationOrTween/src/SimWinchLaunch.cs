using UnityEngine;
using System.Collections;

/// <summary>
/// Pulls a glider toward this winch while attached and releases it by angle or altitude.
/// </summary>
public class SimWinchLaunch : MonoBehaviour
{
	public GameObject FlightEnvironment;
	public Rigidbody glider;
	public bool release = true;
	public Transform winchHook;
	public float powerFactor = 0.4f;
	public TouchReceiver touchHookRelease;
	public float angle = 0;
	private float maxAltitude = 1000;
	private Transform t;

	/// <summary>
	/// Requires objects tagged uiControlHook and FlightEnvironment in the scene, otherwise Start
	/// throws.
	/// </summary>
	void Start () {
		t = transform;
		touchHookRelease = GameObject.FindGameObjectWithTag("uiControlHook").GetComponent<TouchReceiver>();
		touchHookRelease.touchEventTarget = gameObject;
		FlightEnvironment = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	
	IEnumerator StartLauncher()
	{
		// Tow force stays off for two seconds after the coroutine starts.
		yield return new WaitForSeconds(2);
		release = false;
	}
	
	void TouchTap(string source)
	{
		if(source == "tapHook")
		{
			FlightEnvironment.BroadcastMessage("ReleaseHook");
		}
	}
	
	
	void FixedUpdate () {
		if(glider)
		{
			// Pointing the winch at the glider makes forward the tow line direction, so the angle
			// below is the line's climb angle.
			t.LookAt(glider.gameObject.transform);
			angle = -ContAngle(t.forward, Vector3.up, t.right);
			// Releases once the line is flatter than 20 degrees during a tow, or once the glider
			// is more than maxAltitude above the winch.
			if(angle < 20.0f && !release || 
			   (glider.position.y - t.position.y > maxAltitude))
			{
				FlightEnvironment.BroadcastMessage("ReleaseHook");
			}
			if(!release && winchHook != null)
			{
				// Force points from the glider back toward the winch and is applied at the hook so
				// it also produces torque.
				var force = -t.forward * powerFactor;
				glider.AddForceAtPosition(force, winchHook.position);
			}
		}
	}
	
	/// <summary>
	/// Clearing glider stops FixedUpdate, so a later ReleaseHook broadcast has no effect.
	/// </summary>
	void ReleaseHook()
	{
		if(glider)
		{
			glider.gameObject.BroadcastMessage("hookReleased", true, SendMessageOptions.DontRequireReceiver);
			glider = null;
			if (winchHook)
			{
				winchHook = null;
			}
			release = true;
		}
	}
	
	void GameRestart()
	{
		if(glider)
		{
			glider = null;
			if (winchHook)
			{
				winchHook = null;
			}
			release = true;
		}
	}
	
	private float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
	{
	    // the vector that we want to measure an angle from
	    float angle = Vector3.Angle(fwd, targetDir);
	    // get a normal that will indicate the left/right of the target
	    if(AngleDir(fwd, targetDir, upDir) == -1.0f)
	       return -angle;  // if it is to the left, return it as negative
	    else
	       return angle;  // otherwise return it as positive
	}

	//# determine the turn direction
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
	    // The sign of the cross product along up tells which side the target lies on; zero means
	    // parallel.
	    var cp = Vector3.Cross(fwd, targetDir);  // a normal perpendicular to the surface
	    var dir = Vector3.Dot(cp, up);
	    if (dir > 0.0f) {          // +1 = target on right, forward unchanged
	       return 1.0f;
	    } else if (dir < -0.0f) {  // -1 = target on left, forward becomes back
			return -1.0f;
		} else {
			return 0.0f;
		}
	}
}
