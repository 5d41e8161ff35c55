using UnityEngine;

public class ActionLevel : MonoBehaviour {

	public SimPlaneAutoPilot autopilot;
	public SimAircraft aircraft;
	
	public bool glideMode;
	
	public bool reportCompleted;
	
	
	void OnEnable ()
	{
		// One-shot action: sets a level hold at current speed and altitude, then disables itself
		// in the same call.
		autopilot.setAirSpeed = aircraft.fwdAirspeed;
		autopilot.enable_AutoThrottle = true;
		autopilot.headingLCK = false;
		autopilot.setBankAngle = 0;
		
		if (glideMode)
		{
			autopilot.enableElevatorControl = false;
		}
		else
		{
			autopilot.enableElevatorControl = true;
		}
		
		autopilot.setASL = aircraft.altitude;
		
		if (reportCompleted)	//Meaning - if this AI needed to be notified of the completion of this action
		{	
			Debug.Log ("AI Completed leveling");
			SendMessageUpwards ("ActionCompleted");
		}
		
		gameObject.SetActive(false);
	}
}
