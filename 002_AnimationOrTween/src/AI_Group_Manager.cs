/*
 * Keeps every child object inactive until a collider tagged playerTag enters this object's
 * trigger, and deactivates them again when it leaves.
 */
using UnityEngine;

public class AI_Group_Manager : MonoBehaviour {
	
	public string playerTag = "Player";
	
	private Transform t;
	
	void Start () {
		t = transform;
		enable_AI(false);
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == playerTag) {
			enable_AI(true);
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.tag == playerTag) {
			enable_AI(false);
		}
	}
	
	void enable_AI (bool status) {
		for (int i = 0; i < t.childCount; i++) {
			Transform tChild = t.GetChild(i);
			tChild.gameObject.SetActive(status);
		}
	}
}
