/*
 * Adds pitch torque about the aircraft's local x axis, proportional to elevator input times
 * forward airspeed and smoothed over time.
 */
using UnityEngine;

public class SimTorqueControl : MonoBehaviour {

	public SimAircraftControl 	aircraftControl;
	public SimAircraft 	aircraft;

	public float elevatorTorqueFactor	= 100f;
	public float elevatorTorqueSmooth	= 0.50f;
	
	public float elevatorTorque;

	private Rigidbody aircraft_rig;
	
	void Start () {
		aircraft_rig = aircraft.myRigid;
	}
	

	void FixedUpdate () {
	
		// With input 0.5, airspeed 100 and factor 100, the target is 5000; at a fixed step of 0.02
		// the lerp moves 1% of the gap each step.
		elevatorTorque = Mathf.Lerp( elevatorTorque, aircraftControl.inputEle * aircraft.fwdAirspeed * elevatorTorqueFactor, Time.fixedDeltaTime * elevatorTorqueSmooth);		
		aircraft_rig.AddRelativeTorque( new Vector3(elevatorTorque , 0f , 0f));	
	}
}
