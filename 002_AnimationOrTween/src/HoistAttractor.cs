/*
 * Pulls a hoist hook toward tTarget while the hook stays in this trigger. A helper transform
 * parented to the hook is aimed at the target, and force is applied along its forward axis to the
 * hook's rigidbody.
 */
using UnityEngine;

public class HoistAttractor : MonoBehaviour {
	
	public Transform tTarget;
	public Transform tHook;
	private Transform tLooker;
	public float force = 1000;

	// Use this for initialization
	void Start () {
		 tLooker = new GameObject().transform;
	}
	
	void OnTriggerStay (Collider other) {
		if(other.gameObject.tag == "Hoist"){
			tHook = other.transform;
			tLooker.parent = tHook;
			tLooker.localPosition = Vector3.zero;
		}
	}
	
	void OnTriggerExit(Collider other){
		// Any collider leaving the trigger clears the hook, whatever its tag.
		tHook = null;	
	}
	
	void Update(){
		if(tHook && tTarget){
			tLooker.LookAt(tTarget.position);
			tHook.rigidbody.AddForce(tLooker.forward * force);
		}
	}
}
