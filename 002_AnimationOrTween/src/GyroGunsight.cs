/*
 * Shifts a gunsight reticle from its rest position to lead the target by the aircraft's local
 * angular rate and the target distance, clamped to limit*multiply and eased there each frame, but
 * only while GlobalNetwork.isNoOutsideView is set.
 */
using UnityEngine;

public class GyroGunsight : MonoBehaviour
{
	public SimAircraft aircraft;
	public SimRangeDisplay rangeDisplay;
    public float targetDistance = 1000.0f;
	public float limit = 0.2f;
	public Vector2 centerOffset = Vector2.zero;
	
	private Vector3 orgPos;
	private float compuFactor = 0.00275f;
	private Transform t;
	
	public int codeVersion = 0;
	public float multiply = 1;
	public float bulletSpeed = 480;
	public float pilotEyeToGunsightDist = 0.65f;
	
	void Start(){
		t = transform;
		orgPos = t.localPosition;
	}
	
	void Update(){
        if (GlobalNetwork.isNoOutsideView)
        {
		    if(rangeDisplay) targetDistance = rangeDisplay.distance;

		    Vector3 angularRate = aircraft.vFuseAngularLocal;
		    float compuX = 0;
		    float compuY = 0;
		    switch(codeVersion){
		    case 0:
			// Linear lead: a yaw rate of 0.1 at distance 1000 with multiply 1 gives -0.275, which
			// the clamp limits to -0.2.
			compuX = -(aircraft.vFuseAngularLocal.y * compuFactor * targetDistance * multiply);
			compuY = (aircraft.vFuseAngularLocal.x * compuFactor * targetDistance * multiply);
			break;
		
		    case 1:
			// distance/bulletSpeed is the flight time, 1000/480 ≈ 2.08, so the lead angle is rate
			// times flight time, projected through the eye-to-sight distance.
			compuX = -Mathf.Tan(angularRate.y*targetDistance/bulletSpeed)*pilotEyeToGunsightDist;
			compuY = Mathf.Tan(angularRate.x*targetDistance/bulletSpeed)*pilotEyeToGunsightDist;	
			break;
		}
		t.localPosition = Vector3.Lerp(t.localPosition, new Vector3(orgPos.x + Mathf.Min(Mathf.Max(compuX, -(limit*multiply)), (limit*multiply)) + (centerOffset.x*multiply), orgPos.y + Mathf.Min(Mathf.Max(compuY, -(limit*multiply)), (limit*multiply)) + (centerOffset.y*multiply), orgPos.z), Time.fixedDeltaTime*2.5f);
        }
	}
}
