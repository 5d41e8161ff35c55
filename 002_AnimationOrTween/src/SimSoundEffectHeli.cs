/*
 * Drives the engine and rotor blade audio from turbine RPM and rotor lift, each expressed as a
 * fraction of the maximum taken once in Start.
 */
using UnityEngine;

public class SimSoundEffectHeli : MonoBehaviour {
	
	public SimAtmosphere atmosphere;
	public SimTurbineEngine turbineEngine;
	public SimHeliRotor rotorSimulator;
	
	public AudioSource audioBlade;
	public AudioSource audioEngine;
	
	public float maxLiftForce;
	public float maxEngineRPM;
	public float rotorGearRatio;
	
	public float enginePercent;
	public float rotorPercent;
	public float bladePercent;	
		
	public float enginePitchFactor = 1f;
	public float bladePitchFactor = 1f;
	public float bladePitchMax = 1f;
	public float bladePitchMin = 0.7f;
	
	public float engineVolumeFactor = 1f;
	public float bladeVolumeFactor = 1f;
	private float volume_factor=1f;
	
	// Use this for initialization
	void Start () {
		
		rotorGearRatio = rotorSimulator.gearRatio;
		maxEngineRPM = turbineEngine.engineMaxRPM;
		// The maximum lift is assumed to be max engine RPM times the rotor lift factor;
		// bladePercent is measured against it.
		maxLiftForce = maxEngineRPM * rotorSimulator.liftFactor;
				
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		enginePercent = turbineEngine.engineRPM / maxEngineRPM;
		rotorPercent = rotorSimulator.RotorRPM / (rotorGearRatio * maxEngineRPM);
		bladePercent = rotorSimulator.liftForce / maxLiftForce;
				
		audioEngine.pitch = enginePercent * enginePitchFactor;
		// Blade pitch is clamped to [bladePitchMin, bladePitchMax]: a bladePercent of 0.5 is
		// raised to 0.7.
		audioBlade.pitch = Mathf.Min( Mathf.Max( bladePercent * bladePitchFactor , bladePitchMin ) , bladePitchMax );
		
		audioEngine.volume = enginePercent * engineVolumeFactor * volume_factor;
		// Blade volume never drops below 0.2, even with no lift.
		audioBlade.volume = Mathf.Max( bladePercent * bladeVolumeFactor * volume_factor , 0.2f );
		
		// volume_factor is updated after the volumes are set, so a camera switch to layer 10
		// reaches the volume one step later.
		if(Camera.main.gameObject.layer == 10){
			volume_factor = 0.25f;
		}else{
			volume_factor = 1f;
		}
		
	}


}
