/*
 * Turns engine RPM, throttle and controls into rotor lift and body torques on the aircraft
 * rigidbody. Update works out rotor RPM, lift and the tail rotor setting, and drives the rotor
 * visuals and sound. FixedUpdate then applies lift at the rotor, extra lift while descending,
 * pitch and roll torque from the cyclic, and yaw torque balanced by the tail rotor, while slowly
 * levelling the aircraft.
 */
using UnityEngine;

public class SimHeliRotor : MonoBehaviour {
	
	//Local Var
	Transform t;
	Transform t_aircraft;
	Rigidbody aircraftRig;
	
	public Animation rotorsAnimation;
	public AnimationClip rotorsAnimationClip;
	public Renderer[] rotorSpinRender;
	public Renderer[] rotorStaticRender;
	public float rotorMaxRenderStaticRPM = 100;
	public float rotorAnimationFactor = 0.75f;  
	public float rotorSoundPitchFactor = 0.0025f;  
	public float rotorSoundVolumeFactor = 0.0025f;  
	public float bladeSoundPitchFactor = 0.00001f;  
	public float bladeSoundVolumeFactor = 0.00001f;  
	
	public SimAtmosphere atmosphere;
	public SimAircraftControl aircraftControl;
	public SimAircraft aircraft;
	public SimTurbineEngine heliEngine;
	public float gearRatio = 0.1f;
	public float liftFactor = 1;
	public float stablizeConst = .1f;
	public float max_Rotor_Force = 40000;
	public float max_tail_Rotor_Force = 200000; // must be biggee than max_rotor_force at least 5 times, otherwize , helicopter will rotation against tail rotor.
	public float forward_Rotor_Torque_Multiplier = 4;
	public float sideways_Rotor_Torque_Multiplier = 1;
	
	public AudioSource rotorSoundEffect;
	public AudioSource bladeSoundEffect;
	public bool isRotorFailed = false;
	public float TailRotorFailedFactor = 10;
	public float EngineRPM;
	public float RotorRPM;
	public float liftForce;
	public float rotor_Velocity;
	public float tail_Rotor_Velocity;
	float maxRotorRPM;

	//Drift Angle
	float maxAlpha = 30;
	float alpha;
	Vector3 vLocal;
	
	void Start () {
		aircraftRig = aircraft.myRigid;
		t = transform;
		t_aircraft = aircraft.myRigid.transform;
		maxRotorRPM = heliEngine.engineMaxRPM* gearRatio;
		rotorsAnimation[rotorsAnimationClip.name].blendMode = AnimationBlendMode.Blend;
		rotorsAnimation.Blend (rotorsAnimationClip.name);
	}
	
	void Update () {
		//Drift Angle
		vLocal = transform.InverseTransformDirection( aircraftRig.velocity); 
		// Descent angle divided by 30 degrees and clamped to 0 to 1: sinking at 15 degrees below
		// horizontal gives 0.5, and climbing gives 0.
		alpha = - Mathf.Atan2( vLocal.y, new Vector2( vLocal.z, vLocal.x ).magnitude  ) * Mathf.Rad2Deg/maxAlpha;
		if(alpha<0) alpha = 0;
		if(alpha>1) alpha = 1;
		
   		EngineRPM = heliEngine.engineRPM;
		// Forward airspeed adds 10 RPM per unit; the total is then capped at engine max RPM times
		// gearRatio.
		RotorRPM = EngineRPM * gearRatio + aircraft.fwdAirspeed*10;
		if (RotorRPM > maxRotorRPM) { RotorRPM =  maxRotorRPM; }
		float ratio = max_Rotor_Force * 1 / max_tail_Rotor_Force; //force ratio 
		rotor_Velocity = (aircraftControl.inputThrottle*RotorRPM)/ maxRotorRPM;
		// With the defaults, ratio is 40000/200000 = 0.2, so at zero rudder the tail term cancels
		// the main rotor's +1 y term in FixedUpdate.
		tail_Rotor_Velocity = ratio - aircraftControl.inputRud;
		
		
		 if(RotorRPM > rotorMaxRenderStaticRPM) {
				 foreach (var spinrend in rotorSpinRender) {
				 	spinrend.enabled = true;
			 	}
				 foreach (var staticrend in rotorStaticRender) {
				 	staticrend.enabled = false;
			 	}
			} else {
				 foreach (var spinrend in rotorSpinRender) { 
				 	spinrend.enabled = false;
			 	} 
				 foreach (var staticrend in rotorStaticRender) {
				 	staticrend.enabled = true;
			 	}
			}
	 
		rotorsAnimation[rotorsAnimationClip.name].speed = RotorRPM * rotorAnimationFactor;
		
		if(rotorSoundEffect) {
			rotorSoundEffect.pitch = RotorRPM * rotorSoundPitchFactor;
		}
		
		if(rotorSoundEffect) {
			rotorSoundEffect.volume = RotorRPM * rotorSoundVolumeFactor ;
		}
		
		liftForce = EngineRPM * liftFactor * aircraftControl.inputThrottle * atmosphere.density;
		
		if(bladeSoundEffect) {
			bladeSoundEffect.pitch = liftForce * bladeSoundPitchFactor + EngineRPM*0.0001f; 
		}
		
		if(bladeSoundEffect) {
			bladeSoundEffect.volume = liftForce * bladeSoundVolumeFactor +  EngineRPM*0.0001f; 
		} 
	}
	
	void FixedUpdate() { 
		Vector3 localForce = Vector3.zero;
		// The cyclic gives pitch torque from the elevator on x and roll torque from the aileron on
		// z. The y value of 1 is the main rotor's reaction, max_Rotor_Force, which the tail rotor
		// then offsets.
		Vector3 local_cyclic_Force = new Vector3(aircraftControl.inputEle*forward_Rotor_Torque_Multiplier , 1, -aircraftControl.inputAil*sideways_Rotor_Torque_Multiplier);
		localForce += local_cyclic_Force *max_Rotor_Force;
		
		// Base lift is max_Rotor_Force times rotor_Velocity along the aircraft's up axis, applied
		// at the rotor; descending adds alpha times horizontal speed times 0.1 of the maximum
		// force.
		aircraftRig.AddForceAtPosition(t_aircraft.up * max_Rotor_Force * rotor_Velocity  + t_aircraft.up * max_Rotor_Force* alpha * new Vector2(vLocal.x , vLocal.z).magnitude*0.1f , t.position);
		// Blends from the rotor's rotation toward the same heading with zero pitch and roll; a
		// larger stablizeConst or heliStabConstant levels the aircraft faster.
		t_aircraft.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0,transform.rotation.eulerAngles.y,0), Time.deltaTime * stablizeConst  *GlobalInput.heliStabConstant*0.3f);
		
		if(!isRotorFailed){
			// Net yaw torque comes to max_tail_Rotor_Force × inputRud, so a rudder of 0.1 gives
			// 20000. After RotorFailed, the main term of 40000 goes unopposed.
			localForce -= Vector3.up * max_tail_Rotor_Force * tail_Rotor_Velocity;
		}
		
		aircraftRig.AddRelativeTorque (localForce);
	}
	
	void RotorFailed() {
		isRotorFailed=true;
	}
}
