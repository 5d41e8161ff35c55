/*
 * Derives the aircraft's flight state each physics step from its Rigidbody and transform: bank and
 * pitch, world and local ground and air velocities, forward and upward airspeed, altitude above a
 * tagged sea-level object, vertical speed and height above terrain. Other components read these
 * public fields, and SimAirfoil uses surfaceFactor and airfoils_cl_offset. The same step eases
 * Rigidbody drag toward body drag plus gear and airbrake terms. For a non-easy, non-heli, non-AI
 * aircraft it also eases angular drag down near stall. Wind from SetWind is scaled by the
 * surfaceFactor of the latest step.
 */
using UnityEngine;

public class SimAircraft : MonoBehaviour 
{
	public bool isAI;
	public bool isHeli;
	public Rigidbody myRigid;
	public Transform transformCG;
	public float airfoils_cl_offset = 0;
	public float airfoils_cd_offset = 0;

	public Vector3 vFuseAirSpeed = Vector3.zero;
	public Vector3 vFuseAirspeedLocal = Vector3.zero;
	public Vector3 vWind = Vector3.zero;
	public Vector3 vFuseGndSpeed = Vector3.zero;
	public Vector3 vFuseGndSpeedLocal = Vector3.zero;
	public Vector3 vFuseAngular = Vector3.zero;
	public Vector3 vFuseAngularLocal = Vector3.zero;
	public float fwdAirspeed = 0;
	public float upAirspeed = 0;
	public float fwdGndspeed = 0;
	public float verticalSpeed = 0;
	
	public float altitude = 0;
	public float altitudeAGL = 0;
	public LayerMask terrainLayer;
	public float bankAngle = 0;
	public float pitchAngle = 0;
	
	public SimLandingGear simLandingGear;
	public SimAutoAirBrake simAutoAirbrake;
	public float bodyDragCo;
	
	public float stallSpeed = 88;		// in m/s
	public float topSpeed = 200;		// in m/s
	
	public string seaLevelTag = "SeaLevel";
	public float surfaceFactor;
	
	private Transform t;
	private Transform tSeaLevel;
	private RaycastHit hit;
	private float prevAltitude;
	
	private Vector3 savedMyVelocity;
	private float prevHeading;
	
	public float landingGearDrag_coef = 0.025f;
	public float AirbrakeDrag_coef = 0.05f;
	
	public SimAirfoil alphaProbe;
	public float alpha;
	public float maxAOA = 15;
	
	
	private void SetAIAircraft()
	{
		isAI = true;
	}

	// Use this for initialization
	private void Start () 
	{
		t = transform;
	
		if(!GlobalInput.easyFlightModel)
		{
			GlobalInput.heliStabConstant = 20f;
		}
		else
		{
			GlobalInput.jetEngineStartTimeFactor = 2f;
		}
	}
	
	private void GamePause()
	{
		// Velocity is stored before freezing so GameResume can restore it once constraints are
		// lifted.
		savedMyVelocity = myRigid.velocity;
		myRigid.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	private void GameResume()
	{
		myRigid.constraints = RigidbodyConstraints.None;
		myRigid.velocity = savedMyVelocity;
	}
	
	private void GameRestart()
	{
		savedMyVelocity = Vector3.zero;
		myRigid.velocity = savedMyVelocity;
	}
	
	private void SetWind(Vector3 wind)
	{
		// surfaceFactor is read at call time, so wind set 5 m above terrain (factor 0.5) is halved
		// and keeps that scale until set again.
		vWind = wind * surfaceFactor;
	}
	
	private void FixedUpdate () 
	{
		if((GlobalInput.easyFlightModel == false) && (!isHeli) && (!isAI))
		{
			if (alphaProbe)	alpha = alphaProbe.alpha;
			// Below stall speed or at high angle of attack, angular drag slides toward 0 so the
			// aircraft rotates freely; otherwise it recovers toward 3.5.
			if (fwdAirspeed < stallSpeed || alpha >= maxAOA)
				myRigid.angularDrag = Mathf.Lerp(myRigid.angularDrag, 0f, Time.deltaTime * 4f);
			else
				myRigid.angularDrag = Mathf.Lerp(myRigid.angularDrag, 3.5f, Time.deltaTime * 2f);
		}
		float lChangeCD = 0;
		float aBChangeCD = 0;
		if(simLandingGear != null && simLandingGear.gearDown)
		{
			// Lowered gear adds only half of landingGearDrag_coef; with the default 0.025 that is
			// 0.0125.
			lChangeCD = landingGearDrag_coef/2;
		}
		else
		{
			lChangeCD = 0;
		}
		
		if(simAutoAirbrake != null && simAutoAirbrake.AirbrakeDeploy)
		{
			aBChangeCD = AirbrakeDrag_coef;
		}
		else
		{
			aBChangeCD = 0;
		}
		
		// Drag eases toward the target rather than jumping, so deploying gear or airbrake builds
		// up over several steps.
		myRigid.drag = Mathf.Lerp(myRigid.drag, bodyDragCo + lChangeCD + aBChangeCD, Time.fixedDeltaTime * 4);
		
		// bank angle
		float z = t.eulerAngles.z;
		// eulerAngles run 0 to 360; this maps them to -180 to 180, so 350 reads as -10.
		if (z > 180) z -= 360;
		bankAngle = z;
		
		// pitch angle
		float x = t.eulerAngles.x;
		if (x > 180) x -= 360;
		// Unity's positive x rotation pitches the nose down, so the sign is flipped to make
		// nose-up positive.
		pitchAngle = -x;
		
		// velocity
		vFuseAngular = myRigid.angularVelocity;
		vFuseAngularLocal = t.InverseTransformDirection(vFuseAngular);
		
		vFuseGndSpeed = myRigid.velocity;
		vFuseAirSpeed = myRigid.velocity + vWind;
		
		vFuseAirspeedLocal = t.InverseTransformDirection(vFuseAirSpeed);
		vFuseGndSpeedLocal = t.InverseTransformDirection(vFuseGndSpeed);
		
		// Both are floored at zero, so flying backward or sinking reads as 0 rather than a
		// negative speed.
		fwdAirspeed = Mathf.Max(vFuseAirspeedLocal.z, 0);
		upAirspeed = Mathf.Max(vFuseAirspeedLocal.y, 0);
		fwdGndspeed = vFuseGndSpeedLocal.z;
		
		if (transformCG) myRigid.centerOfMass = transformCG.localPosition;
		
		// vertical speed and altitude from sea level
		if (tSeaLevel == null)
		{
			// The sea-level object is searched for on every step until found, and that step
			// returns early, leaving altitude, vertical speed and surfaceFactor unchanged.
			GameObject go = GameObject.FindGameObjectWithTag(seaLevelTag);
			if (go) tSeaLevel = go.transform;
			return;
		}
		else 
		{
			altitude = t.position.y - tSeaLevel.position.y;
			verticalSpeed = (altitude - prevAltitude) / Time.deltaTime;
			prevAltitude = altitude;
		}
		
		// get altitude from terrain
		if(Physics.Raycast(t.position, -Vector3.up, out hit, 50000, 272))
		{
			// When the ray hits nothing, altitudeAGL keeps its previous value.
			altitudeAGL = hit.distance;
		}
		
		// Height above ground over 10 m, capped at 1; 4 m gives 0.4, while 10 m or more gives 1.
		surfaceFactor = altitudeAGL / 10f;
		if (surfaceFactor > 1) surfaceFactor = 1;
	}

}
