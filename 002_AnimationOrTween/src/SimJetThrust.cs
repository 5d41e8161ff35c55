/*
 * Each frame works out thrust from RPM, RPM_Thurst_Ratio and enginePercent, adds AfterBurnerThrust
 * when the afterburner is on, and scales the result by air density plus an altitude bonus. Each
 * physics step pushes the aircraft along this object's forward axis at its position.
 * SimFuelConsumption reads engineThrust for its flow rate.
 */
using UnityEngine;

public class SimJetThrust : MonoBehaviour {
	public float engineDryWeight = 0;
	public string engineName = string.Empty;
	public float RPM_Thurst_Ratio = 1;
	public float AfterBurnerThrust = 29410; 
	public SimAtmosphere atmosphere;
	public SimTurbineEngine turbineEngine;
	public SimAircraft aircraft;
	public float thrustForce = 0;
	public float engineThrust = 0;
	
	Rigidbody aircraftRig;
	Transform t;
	float density ;
	
	float efficiency;
	void Start () {
		t = transform;
		aircraftRig = aircraft.myRigid;
	}
	
	void Update () { 
		// The bonus grows by 0.1 per 2000 units of altitude and caps at 0.2 from 4000 up.
		efficiency = Mathf.Min( aircraft.altitude / 20000, 0.2f);  // higher altitude engine will have more efficency 
		density = atmosphere.density + efficiency;
		engineThrust = turbineEngine.engineRPM * RPM_Thurst_Ratio * turbineEngine.enginePercent;
		
		if(turbineEngine.afterBurner) {
			thrustForce = (engineThrust + AfterBurnerThrust) *density;
		} else {
			thrustForce = (engineThrust) *density; 
		}
	}       
	
	void FixedUpdate () {
		aircraftRig.AddForceAtPosition(thrustForce * t.forward, t.position);
	}
}
