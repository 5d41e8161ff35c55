/*
 * Eases a wheel's brake torque toward a target each physics step for non-AI aircraft. The target
 * is maxBrakeTorque when throttle is below 0.1 or Z is held and forward airspeed is at most
 * maxAirspeed; otherwise it is minBrakeTorque.
 */
using UnityEngine;

public class WheelBrake : MonoBehaviour {

	public SimAircraft aircraft;
	public SimAircraftControl aircraftControl;
	public WheelCollider wc;
	public float maxBrakeTorque = 250f;
	public float minBrakeTorque;
	float throttle_min_activated = 0.1f;
	TouchReceiver touchBrakeButton;
	public float targetBrakeTorque;
	public float brakeSense = 1.0f;
	public float maxAirspeed = 25.0f;

	public bool isAI;

	void SetAIAircraft() {
		isAI = true;
	}

	void FixedUpdate () {
		if(!isAI) {
			// Each step closes deltaTime × brakeSense of the gap, so 0.02 × 1 closes 2%; the
			// target set below takes effect on the next step.
			wc.brakeTorque = Mathf.Lerp (wc.brakeTorque, targetBrakeTorque, Time.deltaTime*brakeSense);
			if(aircraftControl.inputThrottle < throttle_min_activated || Input.GetKey(KeyCode.Z)) {
				if(aircraft.fwdAirspeed <= maxAirspeed) {
					targetBrakeTorque = maxBrakeTorque;
				} else {
					targetBrakeTorque = minBrakeTorque;
				}
			} else {
				targetBrakeTorque = minBrakeTorque;
			}
		}
	}
}
