/*
 * Sets engine, exhaust, distant-plane and cockpit wind sounds each frame from engine RPM, engine
 * percent and rigidbody speed. Everything is scaled by a listener volume that depends on canopy
 * state and camera layer.
 */
using UnityEngine;

public class SimSoundEffectPlanes : MonoBehaviour {
	
	public SimAircraft 		simAircraft;
	public Rigidbody 		aircraftRidgid;	
	public SimTurbineEngine turbineEngine;
	public AudioSource	turbineSound;
	public AudioSource	exhaustSoundNear;
	
	public AudioSource	planeSoundFar1;	
	public AudioSource	planeSoundFar2;	
	
	public AudioSource	cockpit_wind;
	public AudioSource	cockpit_wind_highspeed;
	public AudioSource	cockpit_turbine;
	
	public float pitchMin =0.8f;
	public float pitchTravel = 0.5f;
	public float volumeMin = 0.25f;
	public float volumeTravel= 0.5f;
	
	public bool isPistonEngine;
	public bool isAI;
	
	
	private float exhaustFarMinDist = 100f;
	
	float engineMinRPM;
	float engineIdlePercent;
	float enginePercent;
	float aircraftSpd;
	
	float listenerVolume = 1f;
	float aircraftTopSpd = 100f;
	
	GameObject mainCam;
	private Transform t;
	
	
	void SetAIAircraft(){
		isAI = true;
	}

	// Use this for initialization
	void Start () {
		
		t=transform;
		
		if(turbineEngine){
			engineMinRPM = turbineEngine.engineMinRPM;		
				
		}
		
		if(simAircraft){
			// When simAircraft is set, its rigidbody replaces any assigned aircraftRidgid, and
			// Update reads speed from it.
			aircraftRidgid = simAircraft.myRigid;
			aircraftTopSpd = simAircraft.topSpeed;
		}

	}
	
	// Update is called once per frame
	void Update () {
		
		aircraftSpd = aircraftRidgid.velocity.magnitude;
		
		if(turbineEngine){
			// Ratio of current RPM to minimum RPM, so at idle it is 1.
			engineIdlePercent = turbineEngine.engineRPM / engineMinRPM;		
			enginePercent = turbineEngine.enginePercent;
		}
		else{
			// Without a turbine, fixed values are used: full engine percent and an idle ratio of
			// 0.3.
			enginePercent = 1.0f;
			engineIdlePercent = 0.3f;
		}
		
		// INSIDE DUCT
		mainCam = Camera.main.gameObject;
		if(GlobalInput.isCanopyOpen)
		{
			listenerVolume = 1.0f;
		}
		else if( Camera.main.gameObject.layer == 10 ){
			if( isAI == true){
				listenerVolume = GlobalInput.soundInsideDuct*3.0f;
			}
			else{
				listenerVolume = GlobalInput.soundInsideDuct;
			}
		}else{
			listenerVolume = 1.0f;
		}
		
		
					
		if(isPistonEngine)
		{
			turbineSound.pitch = pitchMin + enginePercent*pitchTravel;			
		}
		else
		{
			// With pitchMin 0.8, idle ratio 1, enginePercent 0.5 and travel 0.5, the turbine pitch
			// is 0.8 + 0.25 = 1.05.
			turbineSound.pitch = pitchMin*engineIdlePercent + enginePercent*pitchTravel;
		}
		turbineSound.volume = listenerVolume * engineIdlePercent;
			
		
		if(exhaustSoundNear){
			exhaustSoundNear.volume = (volumeMin*engineIdlePercent + enginePercent*volumeTravel)*listenerVolume;
		}			
		
		// Aircraft Sound Control
		
		if(planeSoundFar1){
			// Speed 50 gives volume 1; below 25 the value goes negative.
			planeSoundFar1.volume = (aircraftSpd - 25f) / 25f * listenerVolume;
		}
		if(planeSoundFar2){
			// Reads planeSoundFar1, so Far2 expects Far1 to be assigned.
			planeSoundFar2.volume = planeSoundFar1.volume;
		}
		
		if(cockpit_turbine){
			cockpit_turbine.pitch = turbineSound.pitch;	
		}
		if(cockpit_wind){
			cockpit_wind.volume = aircraftSpd/100f;	
		}
		
		if(cockpit_wind_highspeed){
			cockpit_wind_highspeed.volume = aircraftSpd/aircraftTopSpd;
			// Pitch never goes below 1: at 80% of top speed it is 1.2.
			cockpit_wind_highspeed.pitch = Mathf.Max(1, 1.50f* cockpit_wind_highspeed.volume);
		}
	}
}
