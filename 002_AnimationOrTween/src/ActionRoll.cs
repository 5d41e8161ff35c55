using UnityEngine;

public class ActionRoll : MonoBehaviour {

	public SimPlaneAutoPilot autopilot;
	public SimAircraft aircraft;
	
	public float timeMin, timeMax;
	public bool reportCompleted;
	
	public bool maintainALT;
	public bool pullElevator;
	
	public float minBankAngle, maxBankAngle;
	
	float time;
	public float bankAngle = 45;  //for non-randomized specific roll moves, angle in degrees
	
	void OnEnable ()
	{
		// Duration limit only when set; otherwise the roll lasts until something else disables it.
		if (timeMin > 0 || timeMax > 0)
		{
			time = Random.Range(timeMin, timeMax);
			Invoke("StopAction", time);
		}
		
		////Do some range randomization for the roll:
		if (minBankAngle > 0 || maxBankAngle > 0)
		{
			bankAngle = Random.Range(minBankAngle, maxBankAngle);
		}
		
		autopilot.headingLCK = false;
		autopilot.maxBankAngle = bankAngle;
		
		if (maintainALT)
		{
			autopilot.enableElevatorControl = true;
			autopilot.setASL = aircraft.altitude;
			
			autopilot.enable_AutoThrottle = true;
			// Speed target 1000 above current keeps the auto throttle at full power while the
			// altitude is held.
			autopilot.setAirSpeed = aircraft.fwdAirspeed+1000;
		}
		else
		{
			autopilot.enableElevatorControl = false;
		}
		
		if (pullElevator)
		{
			// Cancelled on disable, so it cannot raise setASL after the roll ends.
			Invoke ("PullElevator", 3);
		}
		
		autopilot.setBankAngle = bankAngle;
	}
	
	void PullElevator ()
	{
		autopilot.setASL = aircraft.altitude + 2000;		//pull up the elevator - not too much though to prevent failed stall recovery
	}

	void StopAction ()
	{
		gameObject.SetActive(false);
	}
	
	void OnDisable ()
	{
		CancelInvoke();
		autopilot.setBankAngle = 0;
		autopilot.maxBankAngle = 20;
		autopilot.enableElevatorControl = true;
		
		
		if (reportCompleted)	//Meaning - if this AI needed to be notified of the completion of this action
		{	
			Debug.Log ("AI Completed a roll");
			SendMessageUpwards ("ActionCompleted");
		}
	}
}
