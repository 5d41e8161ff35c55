/*
 * Each physics step pulls exhaustTemp toward 1000 at a rate that grows with the square of the RPM
 * fraction. It then pulls it toward 0 at a rate that grows with the square of forward airspeed,
 * plus a fixed cooler term.
 */
using UnityEngine;

public class SimEngineExhaustTemp : MonoBehaviour {
	
	public SimAircraft simAircraft;
	public SimTurbineEngine turbineEngine;
	public float exhaustTemp = 0;
	
	public float coolDownFactor = .005f;
	public float coolerSystemFactor = .01f;
	public float heatUpFactor = .1f;
	
	private float enginePower;
	private float ramAir;
	private float tempMax = 1000f;
	
	
	void FixedUpdate() {
		enginePower = turbineEngine.engineRPM/turbineEngine.engineMaxRPM;
		ramAir = simAircraft.fwdAirspeed;
		exhaustTemp = Mathf.Lerp(exhaustTemp, tempMax , Time.deltaTime * enginePower * enginePower * heatUpFactor ) ;
		exhaustTemp = Mathf.Lerp(exhaustTemp, 0  , Time.deltaTime * (ramAir * ramAir * coolDownFactor + coolerSystemFactor) ) ;
	}
}
