/*
 * Each physics step, takes aileron, elevator, rudder and throttle values from
 * InputModuleController, unless ejection has disabled them. It turns them into SimAirfoil settings
 * through one of two control laws. v1 sets surface angles with rate damping; v2 sets control tabs
 * scaled down by airspeed. HealthUpdate may randomly null one surface, after which every law skips
 * it.
 */
using UnityEngine;

public class SimAircraftControl : MonoBehaviour 
{
	public SimAircraft aircraft;
	public LayerMask tesLayerMask;
	
	public float bankGain;
	public float bankOffset = 0;
	public float pitchGain;
	public float pitchOffset = 0;
	
	public SimAirfoil ailLeft;
	public SimAirfoil ailRight;
	public SimAirfoil eleLeft;
	public SimAirfoil eleRight;
	public SimAirfoil rudder;
	public SimAirfoil[] flaps;
	
	// control input
	public float inputAil = 0;
	public float inputEle = 0;
	public float inputRud = 0;
	public float inputThrottle = 0;
	private GameObject FlightENV;
	

	
	
	// debug
	public float v_angle_Forward;
	public float v_angle_Right;
	
	// control speed smoothing
	private float controlSpeedSens = 1;

	public float AilInputGain = -200f;
	public float EleInputGain = -2000f;
	public float RuddInputGain = -10f;

	
	public bool isV2 = false;
	public bool isFullMovingTail = false;
	private bool isAI;
	public bool enablePilotInput = true;
	public bool enableThrottleInput = true;
	public float eleTrimFactor = 1f;
	
	private void SetAIAircraft()
	{
		isAI = true;
	}
	
	private void Start()
	{
		FlightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");;
	}
	
	private void PilotEjected()
	{
		enablePilotInput = false;
		enableThrottleInput = false;
	}
	
	private void HealthUpdate(float health)
	{
		// The chance of damage is (100 - health) percent; at health 70 a surface fails about 30%
		// of the time.
		if(Random.Range(0f, 100f) > health)
		{
			// The integer overload excludes the upper bound, so the selector is 1, 2 or 3.
			int randomSelector = Random.Range(1, 4);
			switch(randomSelector)
			{
				case 1:
					ailLeft = null;
					if(FlightENV != null && !GlobalNetwork.isNoHUD && !isAI)
					{
						FlightENV.BroadcastMessage("showText", "Left aileron damaged!");
					}
				break;
				
				case 2:
					ailRight = null;
					if(FlightENV != null && !GlobalNetwork.isNoHUD && !isAI)
					{
						FlightENV.BroadcastMessage("showText", "Right aileron damaged!");
					}
				break;
				
				case 3:
					eleLeft = null;
					if(FlightENV != null && !GlobalNetwork.isNoHUD && !isAI)
					{
						FlightENV.BroadcastMessage("showText", "Elevator damaged!");
					}
				break;
			}
			
			// Only an AI aircraft with both ailerons gone ejects and reports a crash to its
			// parent's hierarchy.
			if(ailRight == null && ailLeft == null && isAI)
			{
				transform.parent.BroadcastMessage("EjectNow");
				transform.parent.BroadcastMessage("CrashReport");
			}
		}
	}
	

	
	private void FixedUpdate () 
	{
		// When input is disabled the last values stay in place, so surfaces hold their final
		// deflection.
		if(enablePilotInput)
		{
			inputAil = InputModuleController.aileronControl;
			inputEle = InputModuleController.elevatorControl;
			inputRud = InputModuleController.rudderControl;
		}
		
		if(enableThrottleInput)
		{
			inputThrottle = InputModuleController.throttleControl;
		}
			
		if(!isV2)
		{
			v1_control();
		}
		else
		{
			v2_control();
		}
	}
	
	private void v2_control()
	{
		float airSpeed = aircraft.vFuseAirSpeed.magnitude;
		// Dividing by airspeed shrinks deflection at speed, and the +1 keeps it finite at rest;
		// input 0.5 with gain -200 at 99 m/s gives -100.
		float ailDeflection = inputAil * AilInputGain / ((airSpeed + 1) * 0.01f);
		
		if (ailLeft) ailLeft.controlTab = ailDeflection;
		if (ailRight) ailRight.controlTab = -ailDeflection;
		
		if(isFullMovingTail)
		{
			// A full-moving tail sets the surface angle directly instead of a tab; v2 drives only
			// eleLeft either way.
			if (eleLeft) eleLeft.alpha_control = inputEle * EleInputGain / ((airSpeed + 1) * 0.01f);
		}
		else
		{
			if(eleLeft) eleLeft.controlTab = inputEle * EleInputGain / ((airSpeed + 1) * 0.008f);
		}
		
		// The rudder divisor 0.003 makes it far more speed-sensitive than the ailerons at equal
		// airspeed.
		if (rudder) rudder.controlTab = inputRud * RuddInputGain / ((airSpeed + 1) * 0.003f);
	}
	
	private void v1_control()
	{
		// bank and pitch control
		float airSpeed = aircraft.vFuseAirSpeed.magnitude;
		// Same speed scaling as v2, but with a quarter of the aileron gain and 0.4 of the elevator
		// gain.
		bankOffset = inputAil * (AilInputGain * 0.25f) / ((airSpeed + 1) * controlSpeedSens);
		pitchOffset = inputEle * (EleInputGain * 0.4f) / ((airSpeed + 1) * controlSpeedSens);
		
		Vector3 v_angle = transform.InverseTransformDirection(aircraft.myRigid.angularVelocity);
		v_angle_Forward = v_angle.z;
		v_angle_Right = v_angle.x;
		
		// Subtracting roll rate times bankGain damps rotation: a steady roll reduces aileron angle
		// until it balances the pilot offset.
		float ailDeflection = -v_angle_Forward * bankGain + bankOffset;
		if (ailLeft) ailLeft.alpha_control = ailDeflection;
		if (ailRight) ailRight.alpha_control = -ailDeflection;
		
		if (eleLeft) eleLeft.alpha_control = v_angle_Right * pitchGain + pitchOffset;
		if (eleRight) eleRight.alpha_control = v_angle_Right * pitchGain + pitchOffset;
		
		// In v1 the rudder angle is not scaled by airspeed.
		if (rudder) rudder.alpha_control = inputRud * RuddInputGain;
	}
}
