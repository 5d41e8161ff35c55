/*
 * On start, flings this rigidbody with an explosion impulse at its own position and adds a random
 * spin.
 */
using UnityEngine;

public class ExplosionOnStart : MonoBehaviour {
	void Start () {
		rigidbody.AddExplosionForce(10000f, transform.position, 5f );
		rigidbody.AddRelativeTorque(Random.Range(0f, 2000f), Random.Range(0f, 2000f), Random.Range(0f, 2000f));
	}	
}
