/*
 * Takeoff action: full throttle, heading lock, and a target altitude of levelOffAlt_AGL plus 100
 * above the start, e.g. 0 + 150 + 100 = 250. Stage1 is polled from 1 second at a random 1 to 3
 * second interval. Past landingGearUp_AGL it raises the vertical speed limit and toggles the gear
 * once. After levelOffAlt_AGL is gained it schedules the switch-off a whole 0 to 4 seconds later,
 * and the switch-off reports OnTakeOffCompleted.
 */
using UnityEngine;

public class ActionTakeOff : MonoBehaviour {

	public SimAircraft aircraft;
	public SimPlaneAutoPilot autopilot;
	public SimAircraftControl controls;
	
	float initial_ALT;

	
	public float takeoffSpeed = 1000;
	public float levelOffAlt_AGL = 150;
	public float verticalSpeedLimitTakeoff = 5;
	public float verticalSpeedLimitInitialClimb = 50;
	public float landingGearUp_AGL = 5;
	
	bool gearDown = true;
	
	void OnEnable ()
	{
		autopilot.headingLCK = true;
		initial_ALT = aircraft.altitude;
		autopilot.setAirSpeed = takeoffSpeed;
		controls.inputThrottle = 1.0f;
		autopilot.setASL = initial_ALT + levelOffAlt_AGL + 100;
		autopilot.verticalSpeedLimit = verticalSpeedLimitTakeoff;
	
		InvokeRepeating("Stage1", 1, Random.Range(1f, 3f));
	}
	
	void Stage1 ()
	{
		if (gearDown && aircraft.altitudeAGL >= landingGearUp_AGL)
		{
			autopilot.verticalSpeedLimit = verticalSpeedLimitInitialClimb;
			gearDown =false;
			aircraft.BroadcastMessage("ToggleGear", SendMessageOptions.DontRequireReceiver);
		}
		
		if (aircraft.altitude >= initial_ALT + levelOffAlt_AGL)
		{
			Invoke ("LateDisable", Random.Range(0, 5));			//some slight delays for randomization
		}
	}
	
	void LateDisable ()
	{
		gameObject.SetActive(false);
	}

	void OnDisable ()
	{
		SendMessageUpwards("OnTakeOffCompleted", SendMessageOptions.DontRequireReceiver);
	}
}
