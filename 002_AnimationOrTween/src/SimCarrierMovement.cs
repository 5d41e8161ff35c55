/*
 * Applies a constant force against the object's forward axis each physics step.
 */
using UnityEngine;

public class SimCarrierMovement:MonoBehaviour {

  Transform t;

	// Use this for initialization
	void Start () {
		t=transform;
	}
	
	void FixedUpdate () {
    rigidbody.AddForce(-t.forward*500000,ForceMode.Force);
	}
}
