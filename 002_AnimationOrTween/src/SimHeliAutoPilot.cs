/*
 * While active, takes throttle, elevator, rudder and aileron away from the pilot each frame. It
 * drives them with clamped proportional terms that hold the altitude, pitch and heading captured
 * by StartAutoPilot, or that steer toward posTarget. While inactive, it hands input back every
 * frame. The autopilot button toggles it by broadcasting StartAutoPilot or StopAutoPilot from the
 * aircraft's parent.
 */
using UnityEngine;

public class SimHeliAutoPilot : MonoBehaviour {
	
	public bool activate = false;
	public SimAircraft simAircraft;
	public SimAircraftControl simAircraftControl;
	
	public float aircraftASL;
	public float aircraftAirSpeed;
	public float aircraftHeading;
	public float setAGL;
	public float setPitchAngle;
	public float setHeading;
	public float outPitch;
	public float outRoll;
	public float outThrottle;
	public float outYaw;
	public float limitThrottleMin;
	
	public Vector3 posTarget = new Vector3 (0,0,0);
	
	TouchReceiver btnAuto;
	GameObject flightENV; 
	
	Transform t;
	Transform tHeadingRef;
	
	public float gainThrottle = 1;
	public float gainPitch = 0.01f;
	public float gainRoll = 0.01f;
	public float gainYaw = 0.01f;
	public float limitCyclicControl = 1;
	public float limitThrottleMax = 1;
	public float limitYaw = 0.25f;
	public float limitPitchAngle = 30;
	public float APhoverAirspeed = 20;
	
	void Start () {
	
		tHeadingRef = new GameObject("tHeadingRef").transform; 
		tHeadingRef.parent = transform;
		tHeadingRef.localPosition = Vector3.zero;
		t = transform; 
		if(t.parent.tag =="Player"){
			btnAuto=GameObject.FindGameObjectWithTag("uiControlAuto").GetComponent<TouchReceiver>();
			btnAuto.touchEventTarget = gameObject;
		}
		flightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	
	void Update () {
		aircraftASL = simAircraft.altitude;
		aircraftAirSpeed = simAircraft.fwdAirspeed;
		aircraftHeading =t.eulerAngles.y;
		
		if (activate == false) {
			simAircraftControl.enablePilotInput = simAircraftControl.enableThrottleInput = true;
			return;
		}
		
		simAircraftControl.enablePilotInput = simAircraftControl.enableThrottleInput = false;
		// Altitude error minus vertical speed, then clamped: setAGL 100, altitude 95 and a climb
		// of 2 give 3, which is clamped to limitThrottleMax 1.
		outThrottle = Mathf.Min(Mathf.Max((setAGL - aircraftASL - simAircraft.verticalSpeed)* gainThrottle, limitThrottleMin),limitThrottleMax);

		simAircraftControl.inputThrottle = outThrottle;
		
		outPitch = (simAircraft.pitchAngle - setPitchAngle)*0.03f;
		
		simAircraftControl.inputEle = outPitch;
		
		// A zero vector means no target, so a target placed exactly at the origin is ignored.
		if(posTarget.magnitude != 0){
			tHeadingRef.LookAt (posTarget) ;
		} else {
			tHeadingRef.eulerAngles = new Vector3(0,setHeading,0);
		}
		
		// Heading error minus yaw rate, scaled and clamped to ±limitYaw; the rudder takes the
		// negated value.
		outYaw = Mathf.Min(Mathf.Max((Utils.ContAngle(tHeadingRef.forward,t.forward,t.up) - simAircraft.vFuseAngular.y)* gainYaw, -limitYaw),limitYaw);
		simAircraftControl.inputRud = -outYaw;

		// Bank angle minus sideways ground speed, clamped to ±limitCyclicControl, so sideways
		// drift also feeds the aileron.
		outRoll = Mathf.Min(Mathf.Max((simAircraft.bankAngle - simAircraft.vFuseGndSpeedLocal.x)* gainRoll, -limitCyclicControl),limitCyclicControl);
		simAircraftControl.inputAil = outRoll;

	}
	
	
	
	void StartAutoPilot() {
		setHeading = simAircraft.transform.eulerAngles.y;
		setAGL = simAircraft.altitude;
		// Pitch is clamped between -limitPitchAngle and 0: a pitch of 10 gives 0 and -45 gives
		// -30; at or below APhoverAirspeed it is set to 0.
		setPitchAngle = Mathf.Max (Mathf.Min (simAircraft.pitchAngle, 0), -limitPitchAngle);
		if(simAircraft.fwdAirspeed <= APhoverAirspeed) {
			setPitchAngle = 0;
		}
		activate = true;
	}
		
	void StopAutoPilot() {
		activate = false;
	}
	void TouchTap(string source) {
		if(source=="tapAuto") {
			if(activate) {
				t.parent.BroadcastMessage("StopAutoPilot");
				flightENV.BroadcastMessage ("showText","Auto Pilot OFF");
			} else {
				t.parent.BroadcastMessage("StartAutoPilot");
				flightENV.BroadcastMessage ("showText","Auto Pilot ON");
			}
		}
	}
}
