/*
 * Drives a bombing steering display. A ground-radar fix moves a detached target marker, which the
 * AI bombardier shares as its target. Each frame, the bearing to that marker positions the
 * steering bar, and the bombardier's distances rotate the two range bars.
 */
using UnityEngine;

public class SimBombardierComputer : MonoBehaviour
{
	public GNDRadarDisplay gndRadar;
	public AI_Bombardier ai_bombardier;
	public Transform tTargetMarker;
	public Transform tLooker;
	public Transform tSteeringBar;
	public Transform tRangeBar;
	public Transform tRangeBar2;
	
	float bearing;
	public float steeringBarLimit = 0.0065f;
	float steeringBarSenseFactor = 0.001f;

	// Use this for initialization
	void Start ()
	{
		// The marker is unparented so it stays at the fixed ground position while the aircraft
		// moves.
		tTargetMarker.parent = null;
		ai_bombardier.myTarget = tTargetMarker;
	}
	
	// Update is called once per frame
	void Update () {
		if(gndRadar.fixTarget != null)
		{
			tTargetMarker.position = gndRadar.fixTarget.position;
			// The fix is cleared after it is copied, so each new radar fix moves the marker only
			// once.
			gndRadar.fixTarget = null;
		}

		tLooker.LookAt(tTargetMarker);
		bearing = tLooker.localEulerAngles.y;
		// The bearing is mapped into the range -180 to 180, so a target on the left gives a
		// negative value.
		if (bearing > 180f) bearing -= 360f;

		// Example: 3° gives 0.003, and 30° gives 0.03, which is clamped to 0.0065.
		tSteeringBar.localPosition = new Vector3(Mathf.Max( Mathf.Min(bearing * steeringBarSenseFactor, steeringBarLimit), -steeringBarLimit), 0, 0);
		// The distance is capped at 10,000 m and scaled by 0.01, so the bar turns at most 100°;
		// 2,500 m gives 25°.
		tRangeBar.localEulerAngles = new Vector3(0, 0, Mathf.Min(ai_bombardier.distToDrop, 10000) * 0.01f);
		tRangeBar2.localEulerAngles = new Vector3(0, 0, Mathf.Min(ai_bombardier.targetDist2D, 10000) * 0.01f);
	}


}
