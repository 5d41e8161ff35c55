/*
 * Keeps a water surface under the main camera. Each LateUpdate, once the camera is more than
 * distanceThreshold away, it moves to the camera's x and z at sea level plus fixedAltitude.
 */
using UnityEngine;

public class WaterFollowPlayer : MonoBehaviour {

	public GameObject player ;
	public float fixedAltitude;
	public float distanceThreshold = 200;
	private Transform t;
	public Transform seaLevel;
	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	void LateUpdate () {
		if( seaLevel==null) { seaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;}
		player = Camera.main.gameObject;
		// Distance is measured in 3D, so altitude counts too; with 200, the water stays put until
		// the camera is 200 units off.
		if(  player !=null &&
		     Vector3.Distance( player.transform.position, transform.position) > distanceThreshold) {
			t.position = new Vector3( player.transform.position.x,
	                         seaLevel.position.y + fixedAltitude,
	                          player.transform.position.z);
		}
	}
}
