/*
 * Sets audio volume each frame to the body's speed over 100, so 50 gives 0.5.
 */
using UnityEngine;

public class WindNoiseController : MonoBehaviour {
	public Rigidbody rig;
	private float maxSpeed = 100;

	void Update() {
		audio.volume = rig.velocity.magnitude / maxSpeed;
	}
}
