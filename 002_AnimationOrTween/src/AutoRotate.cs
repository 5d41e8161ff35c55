/*
 * Rotates its object 0.5 degrees about its own up axis every physics step.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {

	float rotateSpeed = 0.5f;
	
	void FixedUpdate () {
		transform.Rotate(Vector3.up, rotateSpeed);

	}
}
