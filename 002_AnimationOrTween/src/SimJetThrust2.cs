/*
 * Thrust is the RPM fraction of max times engineMILThrust_N times air density. It is recomputed
 * each frame and applied each physics step along this object's forward axis, so half RPM at
 * density 1 gives 16900 N.
 */
using UnityEngine;

public class SimJetThrust2 : MonoBehaviour {

	public SimAtmosphere atmosphere;
	public SimTurbineEngine turbineEngine;
	public SimAircraft aircraft;
	public float engineMILThrust_N= 33800;
	public float thrustForce = 0;
	
	Rigidbody aircraftRig;
	Transform t;
	float engineMaxRPM;
	
	void Start () {
		t = transform;
		aircraftRig = aircraft.myRigid;  
		engineMaxRPM = turbineEngine.engineMaxRPM;
	}
	
	void Update () {
		thrustForce = turbineEngine.engineRPM/engineMaxRPM * engineMILThrust_N * atmosphere.density;
	}
	       
	
	void FixedUpdate () {
		aircraftRig.AddForceAtPosition(thrustForce * t.forward, t.position);
	}
}
