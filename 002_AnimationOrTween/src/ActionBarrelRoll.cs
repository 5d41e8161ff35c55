using UnityEngine;

public class ActionBarrelRoll : MonoBehaviour {
	
	public SimAircraftControl control;
	public SimAircraft aircraft;
	public SimPlaneAutoPilot auto;
	public ActionController ac;
	
	public float minSpeed = 200;    //not able to do barrel roll at too low a speed
	
	void OnEnable ()
	{
		if (aircraft.fwdAirspeed < minSpeed)		//not able to do barrel roll at too low a speed
		{
			gameObject.SetActive(false);		
			return;
		}
		
		auto.enable_AutoThrottle = false;
		control.inputThrottle = 0;
		
		InvokeRepeating("Update_Stage1", 0.1f, 0.1f);

		// Safety timeout: the roll ends after 20 seconds even if a stage never reaches its angle.
		Invoke ("Stage4", 20);
	}
	
	void Update_Stage1 ()
	{
		if (aircraft.pitchAngle >= 50)
		{
			auto.enableElevatorControl = false;			
			// Hands the ActionController index 1 or 2 (upper bound excluded), switching to another
			// pilot action mid-roll.
			ac.brainActionIndex = Random.Range(1, 3);
			
			InvokeRepeating("Update_Stage2", 0.1f, 0.1f);
			
			CancelInvoke("Update_Stage1");
		}
	}
	
	void Update_Stage2 ()
	{
		if (aircraft.bankAngle >= 90 || aircraft.bankAngle <= -90)
		{
			InvokeRepeating("Update_Stage3", 0.1f, 0.1f);
			
			CancelInvoke("Update_Stage2");
		}
	}
	
	void Update_Stage3 ()
	{
		if (aircraft.bankAngle <= 20 && aircraft.bankAngle >= -20)
		{
			auto.enableElevatorControl = true;
			// Index 3 assumes ActionController has at least four pilotActions.
			ac.brainActionIndex = 3;
			
			Invoke("Stage4", 1);
			
			CancelInvoke("Update_Stage3");
		}
	}
	
	void Stage4 ()
	{
		gameObject.SetActive(false);
	}
	
	void OnDisable ()
	{
		CancelInvoke();
		auto.enable_AutoThrottle = true;
		
		SendMessageUpwards ("ActionCompleted");		//This will also end the action
		
		Debug.Log("AI Completed a Barrel Roll");
	}
	
}
