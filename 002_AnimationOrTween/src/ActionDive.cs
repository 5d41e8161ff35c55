/*
 * Dive action: the autopilot descends toward dive_delta_ALT below the current altitude, pitching
 * down by up to maxDiveAngle at full throttle. The action switches itself off on reaching that
 * altitude or when the optional random timer runs out.
 */
using UnityEngine;

public class ActionDive : MonoBehaviour {

	public SimPlaneAutoPilot autopilot;
	public SimAircraft aircraft;
	public SimAircraftControl control;
	
	public bool reportCompleted;
	
	public float dive_delta_ALT = 1000;
	public float maxDiveAngle = 45;
	public float minTimer, maxTimer;	//time limit for sustaining the dive action
	
	float timer;
	float targetAlt;
	
	void OnEnable ()
	{
		// The timer is used only if either bound is positive, e.g. bounds of 2 and 5 stop the dive
		// after 2 to 5 seconds.
		if (minTimer > 0 || maxTimer > 0)
		{
			timer = Random.Range(minTimer, maxTimer);
			Invoke("StopAction", timer);
		}
	
		targetAlt = aircraft.altitude - dive_delta_ALT;
		
		autopilot.enableElevatorControl = true;
		autopilot.setASL = targetAlt;
		autopilot.enable_AutoThrottle = false;
		autopilot.headingLCK = false;
		autopilot.maxPitchAngle = maxDiveAngle;
		
		control.inputThrottle = 1.0f;
		
		InvokeRepeating("CheckAltitude", 0.1f, 0.1f);
	}
	
	void CheckAltitude ()
	{
		if (aircraft.altitude <= targetAlt)
		{
			gameObject.SetActive(false);
		}
	}
	
	void StopAction ()
	{
		gameObject.SetActive(false);
	}
	
	void OnDisable ()
	{
		CancelInvoke();
		autopilot.enable_AutoThrottle = true;
		autopilot.setAirSpeed = aircraft.fwdAirspeed;
		
		
		if (reportCompleted)	//Meaning - if this AI needed to be notified of the completion of this action
		{	
			Debug.Log ("AI Completed a dive");
			SendMessageUpwards ("ActionCompleted");
		}
	}
}
