/*
 * Each frame, places this object at the aircraft's local ground velocity, each axis scaled by its
 * own factor, so the spot leads the aircraft along its motion.
 */
using UnityEngine;

public class AimSpotScript : MonoBehaviour {
	public SimAircraft	simAircraft;
	
	Transform			t;

	public float		fwdFactor		=	1.0f;
	public float		rightFactor		=	1.0f;
	public float		upFactor		=	1.0f;
	
	// Use this for initialization
	void Start () {
		t		=	transform;
	}
	
	// Update is called once per frame
	void Update () {
		t.localPosition		=	new Vector3(
			simAircraft.vFuseGndSpeedLocal.x * rightFactor, 
            simAircraft.vFuseGndSpeedLocal.y * upFactor, 
            simAircraft.vFuseGndSpeedLocal.z * fwdFactor);
	}
}
