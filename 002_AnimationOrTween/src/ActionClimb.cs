/*
 * Climb action: on enable it sets full throttle, turns auto-throttle off and has the autopilot fly
 * wings level toward climbDeltaALT above the current altitude. A check every 0.5 seconds switches
 * it off once vertical speed is positive, and OnDisable then reports OnClimbCompleted upward.
 */
using UnityEngine;

public class ActionClimb : MonoBehaviour {
	
	public SimAircraft aircraft;
	public SimAircraftControl control;
	public SimPlaneAutoPilot auto;
	
	public float climbDeltaALT = 1000;
	public float verticalSpeedLimit = 1000;
	
	void OnEnable ()
	{
		control.inputThrottle = 1.0f;
		auto.enable_AutoThrottle = false;
		auto.enableElevatorControl = true;
		auto.enableAileronControl = true;
		
		auto.setASL = aircraft.altitude + climbDeltaALT;
		auto.setBankAngle = 0;
		auto.maxBankAngle = 20;
		auto.verticalSpeedLimit = verticalSpeedLimit;
		
		InvokeRepeating("CheckAlt", 0.5f, 0.5f);
	}
	
	void CheckAlt () 
	{
		if (aircraft.verticalSpeed > 0)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke("CheckAlt");
		Debug.Log("AI Completed a climb");
		SendMessageUpwards("OnClimbCompleted", SendMessageOptions.DontRequireReceiver);
	}
}
