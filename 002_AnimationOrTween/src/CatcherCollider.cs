using UnityEngine;

//attach to the GO that its collider enable/disable to disable the arresting tailhook
public class CatcherCollider : MonoBehaviour {
	/// <summary>
	/// Turns the collider on after ten seconds and removes whatever enters it.
	/// </summary>
	void Start () {
		InvokeRepeating("SlowStart", 10, 0);
	}

	void SlowStart () {
		collider.enabled = true;			
	}

	void OnTriggerEnter (Collider other) {
		// Destroys the entering object itself, not only the collider.
		Destroy(other.gameObject);
	}
}
