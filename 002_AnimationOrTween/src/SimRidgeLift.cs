/*
 * Casts a ray straight down from the aircraft, with a range proportional to the wind speed stored
 * on the previous step. On a terrain hit it only draws debug rays for the surface normal and the
 * wind, applying no force.
 */
using UnityEngine;

public class SimRidgeLift : MonoBehaviour {

	public SimAircraft 	aircraft;
	public LayerMask 	terrainLayer;
	
	private Transform t;
	private RaycastHit hit;
	private Vector3 vWind;
	
	private float 		maxAGLfactor = 30f;
	
	
	void Start () {
		t=transform;
	}
	
	void FixedUpdate () {

		// Uses the previous step's wind, so the ray starts only one step after wind appears; wind
		// 2 gives a 60-unit range.
		float lastVWind = vWind.magnitude;
		vWind = aircraft.vWind;
		
		if( lastVWind > 0f && Physics.Raycast(t.position, Vector3.down, out hit, lastVWind * maxAGLfactor , terrainLayer.value))
		{
			Debug.DrawRay (t.position, hit.normal, Color.red);
			Debug.DrawRay (t.position, vWind, Color.blue);
			
		}
	}
	
	
}
