/*
 * Holds altitude, airspeed and bank angle by writing stick and throttle inputs into
 * SimAircraftControl every physics step while activate is true. Each step first copies the
 * aircraft's altitude, airspeed and heading into public fields, then runs the auto throttle, works
 * out a target bank angle, drives the elevator from a smoothed altitude error, and drives the
 * ailerons toward the target bank. StartAutoPilot and StopAutoPilot pass control between pilot and
 * autopilot through the enable flags on SimAircraftControl. TouchTap toggles between them by
 * broadcasting to the parent.
 */
using UnityEngine;



public class SimPlaneAutoPilot : MonoBehaviour
{
	public bool	 		isAI;
	public bool 		activate;
	public bool 		headingLCK;
	public SimAircraft 	simAircraft;
	public SimAircraftControl 	simAircraftControl;
	public TFR_Display 	TFR_Radar;	
	public bool  		TFRModeOn;
	
	public Vector3		setHeadingVector = Vector3.zero;
	
	public float		aircraftAGL;
	public float		aircraftASL;
	public float		aircraftAirSpeed;
	public float		aircraftHeading;
	
	public float		setASL;
	public float		setAirSpeed;
	public float		setBankAngle;
	
	public float		outPitch;
	public float		outRoll;
	public float		outThrottle;
	public float		outYaw;
		
	public float		outBankAngle;
	public float		outBearing;
	
	public float		limitThrottleMin;
	
	private float 		altError;
	/// <summary>
	/// Pitch gain captured in Start so the speed-based scaling and StopAutoPilot can restore it.
	/// </summary>
	private	float		orgPitchGain;
	
	public Vector3 	posTarget;

	// SAS, Ajustable Auto Pilot Parameters 	
	public float	gainThrottle				=1.0f; 				// stick/airspeed (throttle)
	public float	gainPitch					=0.01f;				// stick/altitude (A.P pitch)
	
	public float	gainPitchDamper				=1.00f;				// angle error (V.S damping)
	public float	verticalSpeedLimit			=300;				// angle error (Climb/Descend limit)
	
	public float 	gainRoll					=0.01f;				// stick/delta bank angle (A.P roll)
	public float 	gainYaw						=0.01f;				// not used
	public float 	gainHeading					=7.5f;
	
	public float 	maxPitchAngle				=30.0f;				// not used
	public float	maxBankAngle				=70.0f;
	
	public float 	limitStickControl			=0.2f;
	public float	limitThrottleMax			=1.0f;
	
	public	bool	enable_AutoThrottle			=true;
	public	bool	enableElevatorControl		=true;
	public	bool	enableAileronControl		=true;
	
	public 	float	APmaxAirSpeed				= 200f;
	
	private	TouchReceiver	btnAuto;
	private	GameObject flightENV;
	private Transform t;
	
	void Start ()
	{	
		flightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
		headingLCK = false;
		t=transform;
		// Must run before any FixedUpdate scaling, or the scaled value would be captured as the
		// original.
		orgPitchGain = simAircraftControl.pitchGain;
		
		// Expects a parent transform; only the player's autopilot binds the on-screen auto button
		// to this object.
		if (t.parent.tag == "Player"){
			btnAuto = GameObject.FindGameObjectWithTag("uiControlAuto").GetComponent<TouchReceiver>();
			btnAuto.touchEventTarget = this.gameObject;
		}
		
		if(Global.onlineMode == Global.OnlineMode.OFFLINE){			
			// In offline mode the autopilot engages on its own half a second after start.
			Invoke("StartAutoPilot",0.5f);			
		}
		
	}
	
	void RequestSyncConnnect(GameObject source){
		// DontRequireReceiver avoids an error when the source hierarchy has no SetAutoPilotSync
		// handler.
		source.BroadcastMessage("SetAutoPilotSync",gameObject,SendMessageOptions.DontRequireReceiver);		
	}
	
	void FixedUpdate ()
	{
		
		aircraftAGL 	= simAircraft.altitudeAGL;
		aircraftASL 	= simAircraft.altitude;
		aircraftAirSpeed= simAircraft.fwdAirspeed;
		aircraftHeading	= t.eulerAngles.y;
		
		// The state fields above keep updating even while the autopilot is off.
		if(!activate) return;
		
		
		///////////////////////////////////////////////
		////////////  AUTO THROTTLE ///////////////////
		///////////////////////////////////////////////
		if (enable_AutoThrottle)
		{
			simAircraftControl.enableThrottleInput = false;	
			// Speed error times gain, clamped to the throttle limits. With setAirSpeed 150,
			// airspeed 140 and gain 1, the result is 10, clamped to limitThrottleMax 1.0; at
			// airspeed 160 it is -10, raised to limitThrottleMin.
			outThrottle = Mathf.Min ( Mathf.Max( (setAirSpeed - aircraftAirSpeed) * gainThrottle, limitThrottleMin ) , limitThrottleMax);
			simAircraftControl.inputThrottle = outThrottle;			
		}// end of auto throttle
		
		
		///////////////////////////////////////////////
		////////////  HEADING CONTROL /////////////////
		///////////////////////////////////////////////
		if (headingLCK)
		{
			outBearing = setHeadingVector.y;
			
			if(outBearing > 180f)
			{
				// Wraps 181–360 to -179–0, so a y of 270 becomes -90.
				outBearing = outBearing - 360f;
			}			
			// -90 times 4 is -360, clamped to -70 and negated to 70. The bank then eases toward 70
			// at a rate of Time.deltaTime*0.25 instead of jumping.
			outBankAngle = Mathf.Lerp(outBankAngle, -Mathf.Min (Mathf.Max( ( outBearing* 4f ) , -maxBankAngle ) , maxBankAngle) , Time.deltaTime * 0.25f);			

		}
		else
		{			
			
			float INS_bankTrim = 0f;
			// Only a player aircraft adds rudder input as bank trim; a rudder value of 0.01 adds
			// -10 degrees.
			if( !isAI) INS_bankTrim= InputModuleController.rudderControl * -1000f;
			
			outBankAngle = Mathf.Min (Mathf.Max( INS_bankTrim + setBankAngle , -maxBankAngle ) , maxBankAngle);			
			
		}
		
		///////////////////////////////////////////////
		////////////  ELEV CONTROL ////////////////////
		///////////////////////////////////////////////
		if (enableElevatorControl)
		{
						
			if(TFRModeOn)
			{
				setASL = TFR_Radar.target_ASL;
				
				// In terrain-following mode the error is clamped to ±verticalSpeedLimit and
				// tracked four times faster than in normal hold.
				altError = Mathf.Lerp (altError, Mathf.Max (Mathf.Min(setASL-aircraftASL,verticalSpeedLimit),-verticalSpeedLimit),Time.deltaTime * 2f);
				
				outPitch = Mathf.Min ( Mathf.Max( (altError - simAircraft.verticalSpeed * gainPitchDamper) * gainPitch , -limitStickControl ) , limitStickControl) * 3f;
		
			}
			else
			{	

				// Outside terrain-following mode, descent may use up to twice the limit: with the
				// default 300, the error stays within -600 to 300.
				altError = Mathf.Lerp (altError, Mathf.Max (Mathf.Min(setASL-aircraftASL,verticalSpeedLimit),-verticalSpeedLimit*2f),Time.deltaTime * 0.5f);
		
				// The damped error times gainPitch is clamped to ±limitStickControl and then
				// tripled. With altError 300, vertical speed 0 and gain 0.01, the result is 3,
				// clamped to 0.2, then 0.6.
				outPitch = Mathf.Min ( Mathf.Max( (altError - simAircraft.verticalSpeed * gainPitchDamper) * gainPitch , -limitStickControl ) , limitStickControl) * 3f;
		
			}
			
			// The sign is flipped, so positive outPitch (climb needed) becomes negative elevator
			// input.
			simAircraftControl.inputEle = -outPitch;			
		}// end of auto elev
		///////////////////////////////////////////////
		////////////  AILE CONTROL ////////////////////
		///////////////////////////////////////////////
		if (enableAileronControl)
		{
			// With bank 0, target 30 and gain 0.01, the result is -0.3, clamped to -0.2.
			outRoll = Mathf.Min (Mathf.Max( (simAircraft.bankAngle - outBankAngle) * gainRoll , -limitStickControl) , limitStickControl);
			simAircraftControl.inputAil = outRoll;
		}// end of auto aile
		
	
		// Pitch authority drops at high speed: 0.4 times at 600 and above, 0.5 times strictly
		// between 480 and 600, and full at 480 or below.
		if (aircraftAirSpeed >= 600f)
		{
			simAircraftControl.pitchGain = orgPitchGain*0.4f;		
		}
		else if(aircraftAirSpeed > 480f && aircraftAirSpeed < 600f)
		{
			simAircraftControl.pitchGain = orgPitchGain*0.5f;			
		}
		else
		{
			simAircraftControl.pitchGain = orgPitchGain;
		}
		

	}
	
	void StartAutoPilot () 
	{
		setHeadingVector = Vector3.zero;
		
		// Terrain following engages only if a radar exists and the current AGL is within its
		// engage altitude; otherwise the current altitude becomes the hold target.
		if(TFR_Radar != null && simAircraft.altitudeAGL <= TFR_Radar.max_TFR_engage_ALT)
		{
			TFR_Radar.isActive = true;
			TFRModeOn = true;
		}
		else
		{
			if (TFR_Radar) TFR_Radar.isActive = false;
			TFRModeOn = false;
			setASL = simAircraft.altitude;
		}
		
		// The current airspeed becomes the target, capped: at 250 with APmaxAirSpeed 200 the
		// target is 200.
		setAirSpeed = Mathf.Min( simAircraft.fwdAirspeed , APmaxAirSpeed);
		
		
		activate = true;
		
		simAircraftControl.enablePilotInput = false;
		
		if(enable_AutoThrottle)
		{
			simAircraftControl.enableThrottleInput = false;		
		}
		else
		{
			simAircraftControl.enableThrottleInput = true;		
		}
	
	}
	
	void StopAutoPilot () 
	{
		
		if (TFR_Radar) TFR_Radar.isActive = false;
		TFRModeOn = false;
		
		// Undoes any speed-based scaling left from the last active step.
		simAircraftControl.pitchGain = orgPitchGain;
		activate = false;
		simAircraftControl.enablePilotInput = true;
		simAircraftControl.enableThrottleInput = true;
	
	}
	
	void TouchTap(string source){

		if( source == "tapAuto"){
			if (activate){
				// Broadcasts to the parent so every component under it with a StartAutoPilot or
				// StopAutoPilot handler, this one included, switches together.
				transform.parent.BroadcastMessage("StopAutoPilot");	
				flightENV.BroadcastMessage("showText","Auto Pilot OFF");
			}
			else{
				transform.parent.BroadcastMessage("StartAutoPilot");	
				flightENV.BroadcastMessage("showText","Auto Pilot ON");			
			}
			
		}
		
	}
	
			
	void PilotEjected(){		
		// Disabling stops FixedUpdate but leaves the SimAircraftControl enable flags as they were.
		gameObject.GetComponent<SimPlaneAutoPilot>().enabled = false;
	}
	
}
