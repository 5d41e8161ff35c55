/*
 * Sets a legacy particle emitter's smoke rate each frame from engine output, or from body speed
 * when no engine is set, and stops emission while the afterburner object is active.
 */
using UnityEngine;

public class EngineSmokeTrailController : MonoBehaviour {
	
	public Rigidbody obsRig;
	public SimTurbineEngine turbineEngine;
	public ParticleEmitter particleEmitter;
	public GameObject afterBurner;
	
	public float eMission;
	public float localVelocity = -10f;
	
	public float min_smokeDensity = 10;
	public float smokeDensityFactor = 1f;
	
	void Update () {
		if( particleEmitter == null ) {
			return;
		}
		if( afterBurner ) {
			particleEmitter.emit = !afterBurner.activeSelf;
		}
		
		// Example: enginePercent 0.5 at minimum RPM with min_smokeDensity 10 gives 50 + 10 = 60;
		// without an engine, 50 m/s gives 50, capped at 100.
		if( turbineEngine ) {
			eMission = 100f * turbineEngine.enginePercent + min_smokeDensity * turbineEngine.engineRPM / turbineEngine.engineMinRPM;
		} else {
			eMission = Mathf.Min( 100 * (obsRig.velocity.magnitude / 100f), 100);
		}
		
		particleEmitter.localVelocity = new Vector3(0, 0, localVelocity);
		particleEmitter.minEmission = eMission * smokeDensityFactor;
		// Equal minimum and maximum give a fixed rate.
		particleEmitter.maxEmission = particleEmitter.minEmission;
	}
}
