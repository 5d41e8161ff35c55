/*
 * A debris piece that spawns each camera pivot prefab at its own pose two seconds after start; on
 * its first contact with layer 4 it spawns the splash and destroys itself.
 */
using UnityEngine;

public class FragmentScript : MonoBehaviour {
	
	public GameObject[] CameraPivot_prefabs;	
	public GameObject waterSplash;
	
	private void Start () {
		Invoke("SlowStart", 2);		
	}
	void SlowStart () {
		foreach( GameObject CameraPivot_prefab in CameraPivot_prefabs){
		Instantiate(CameraPivot_prefab, transform.position, transform.rotation);
		}
	}
	void OnCollisionEnter (Collision collision) {
		foreach (ContactPoint contact in collision.contacts) {
			if( contact.otherCollider.gameObject.layer == 4 ) {
				if( waterSplash ) {
					Instantiate( waterSplash, contact.point, Quaternion.identity );
				}
				Destroy(gameObject);
				break;
			}
		}
	}
}
