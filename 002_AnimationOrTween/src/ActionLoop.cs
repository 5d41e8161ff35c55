using UnityEngine;

public class ActionLoop : MonoBehaviour {

	public SimPlaneAutoPilot autopilot;
	public SimAircraft aircraft;
	
	public bool halfLoop; // if false, then this is a full loop
	public bool reportComplete;
	
	public float minSpeed = 200;    //not able to do Loop roll at too low a speed
	
	bool overTheTop;	// full loop: the nose has come down past 20 below on the back side
	
	void OnEnable ()
	{
		if (aircraft.fwdAirspeed < minSpeed)		//not able to do a loop at too low a speed
		{
			gameObject.SetActive(false);		
			return;
		}
		
		autopilot.maxPitchAngle = 180;
		autopilot.setASL = aircraft.altitude+10000;			//deliberately overshooting the ASL so that the loop will not end half way:		
		autopilot.maxBankAngle = 180;
		autopilot.headingLCK = false;		//don't lock the heading for loop - so that the AI can make a full circle vertically:
		autopilot.enableElevatorControl = true;
		overTheTop = false;
		
		InvokeRepeating("Update_Stage1", 0.1f, 0.1f);
	}
	
	void Update_Stage1 ()
	{
		// Stage 1 waits for the nose to pass 80 degrees, so the pitch checks in stage 2 only apply
		// over the top.
		if (aircraft.pitchAngle > 80)
		{
			CancelInvoke("Update_Stage1");
			
			InvokeRepeating("Update_Stage2", 0.1f, 0.1f);
		}
	}
	
	void Update_Stage2 ()
	{
		if (halfLoop)
		{
			if (aircraft.pitchAngle <= 20)
			{
				CancelInvoke("Update_Stage2");
				gameObject.SetActive(false);
			}
		}
		else
		{
			if (aircraft.pitchAngle < -20)
				overTheTop = true;
			
			if (overTheTop && aircraft.pitchAngle >= -20)
			{
				// Full loop, once the nose comes back up after the dive down the back: holds
				// current altitude instead of the 10000 overshoot so the plane does not keep climbing.
				autopilot.setASL = aircraft.altitude;
				CancelInvoke("Update_Stage2");
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnDisable ()
	{
		CancelInvoke();
		// Restores a 10 degree pitch limit regardless of what was set before the loop.
		autopilot.maxPitchAngle = 10;
		autopilot.setBankAngle = 0;
		
		if (reportComplete)
		{	
			Debug.Log ("AI Completed a loop");
			SendMessageUpwards ("ActionCompleted");
		}
			
	}
}
