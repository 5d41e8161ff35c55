/*
 * Fills a simple GPS readout every updatePeriod seconds: ground track from the aircraft's
 * horizontal velocity, and the name, scaled distance and relative bearing of the current turn
 * point. Start builds a child helper transform for aiming at the turn point and puts the
 * wpHome-tagged object into slot 0, so turnPoints needs at least one element. ContAngle and
 * AngleDir together give a signed angle about an up axis.
 */
using UnityEngine;

public class GPSsimple : MonoBehaviour 
{
	//--------------------------------
	public SimAircraft aircraft;
	public Transform [] turnPoints;
	public int curTPIndex;

	public TextMesh textTrack;
	public TextMesh textTP;
	public TextMesh textDist;
	public TextMesh textBrg;

	public float updatePeriod = 0.5f;

	private float trk;
	private float dist;
	private float brg;
	private Transform t;

	private Transform tLooker;
	//--------------------------------
	void Start () 
	{
		InvokeRepeating("SlowUpdate", 0f, updatePeriod);
		t = transform;
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		tLooker.localEulerAngles = Vector3.zero;

		turnPoints[0] = GameObject.FindGameObjectWithTag("wpHome").transform;
	}
	

	void SlowUpdate () 
	{
		if (aircraft.myRigid == null)
		{
			return;
		}

		// Velocity is flattened to the ground plane. Heading along +x gives 90 and along -x gives
		// -90, which the wrap below turns into 270.
		trk = Mathf.RoundToInt (ContAngle (Vector3.forward, Vector3.Scale(aircraft.myRigid.velocity, new Vector3(1, 0, 1)), Vector3.up));
		if (trk < 0)
			trk = trk + 360;
		
		if (trk == -1)
			textTrack.text = "___";
		else 
			textTrack.text = string.Format("{0:000}" ,  trk);

		if( turnPoints.Length > 0 )
		{
			textTP.text = turnPoints[curTPIndex].name;
			
			dist = Vector3.Distance (aircraft.transform.position, turnPoints[curTPIndex].position);
			// For example, 10000 units apart shows as 5.4.
			textDist.text = string.Format ("{0: 0.0}",  System.Math.Round(dist * 0.000539957f,1));
			
			tLooker.LookAt (turnPoints[curTPIndex]);
			// Zeroing local pitch keeps the bearing horizontal. The negated signed angle from the
			// looker to the nose, wrapped to 0..359, is the turn point's bearing from the nose.
			tLooker.localEulerAngles = new Vector3(0, tLooker.localEulerAngles.y, tLooker.localEulerAngles.z);
			brg = 0 - Mathf.RoundToInt (ContAngle (tLooker.forward, t.forward, t.up));
			if (brg < 0) 
				brg = brg + 360;
			textBrg.text = string.Format ("{0:000}",  brg);
		}
		else 
		{
			textTP.text = "__________";
			textDist.text = "____";
			textBrg.text = "___";
		}
		//--------
	}
	
	float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
	{
		float ang = Vector3.Angle(fwd, targetDir);
		
		if (AngleDir (fwd, targetDir, upDir) == -1)
		{
			return -ang;
		}
		else
		{
			return ang;
		}
	}
	
	float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		// Forward crossed with right points up in Unity's frame, so a target to the right gives
		// +1. A parallel or opposite target gives 0.
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0f)
		{
			return 1f;
		}
		else if (dir < 0f)
		{
			return -1f;
		}
		else
		{
			return 0f;
		}
	}
}
