/*
 * Turns dogfight decisions into set points for a SimPlaneAutoPilot each frame. It copies the
 * gunner's target, derives that target's height, speed and distance, and decides from distance
 * bands whether to fly home. It then writes heading, altitude and airspeed. Low altitude and low
 * airspeed rules override the rest, and the home object is looked up by name every 5 seconds.
 */
using UnityEngine;

public class AI_PilotDogFight : MonoBehaviour {
	
	public SimAircraft aircraft;
	
	public SimPlaneAutoPilot AP;
	
	public float aircraftAGL;
	public float aircraftASL;
	public float aircraftAS;
	public float aircraftHDG;
	
	public float targetASL;
	
	public float targetAGL;
	public float targetGS;
	public float targetDist;
	
		
	public float homeDist;
	
	public AIGunner gunner;
	
	public Transform tTargetLooker;
	
	public Transform tHomeLooker;
	
	public Transform myTarget;
	
	public Transform myHome;
	public string myHomeName;
	public bool allowSetHomeName;
	
	public float minASL = 1000f;
	public float minAS = 100f;
	public float maxAS = 298f;
	
	public bool goHome;
	public float cruiseAS = 240f;
	public float cruiseASL = 5000f;
	public float maxBank = 80f;
	public float maxPitch = 30f;
	public float gainRoll = .01f;
	
	public float targetAttackDist = 1000f;
	public float attackRelativeSpeed = 10f;
	
	public float homeMaxDist = 25000f;
	public float homeMinDist = 24000f;
	
	private Transform t;
	
	private Transform tSeaLevel;

	void Start () {
		// An object tagged SeaLevel must exist at start.
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
		
		t = transform;
		
		AP.activate = true;
		AP.setHeadingVector = Vector3.zero;
		AP.maxBankAngle = maxBank;
		AP.maxPitchAngle = maxPitch;
		AP.gainRoll = gainRoll;
		
		InvokeRepeating("FindHome", 5f, 5f);
	}
	
	void FindHome () {
		if(myHomeName != null && myHomeName != string.Empty) {
			GameObject go = GameObject.Find(myHomeName);
			if (go) {
				myHome = go.transform;
			}
		}
	}
	
	void SetNewHomeName (string newHomeName) {
		if (allowSetHomeName) {
			myHomeName = newHomeName;
		}
	}
	
	void Update () {
		if(gunner) {
			myTarget = gunner.myTarget;
		}
		
		if (myTarget) {
			targetASL = myTarget.position.y - tSeaLevel.position.y;
			// The expression aircraftASL − aircraftAGL is the ground elevation under this
			// aircraft, using last frame's values. A target at 3000 with the aircraft at 2000 ASL
			// and 1500 AGL gives a target AGL of 2500.
			targetAGL = targetASL - (aircraftASL - aircraftAGL);
			
			if(myTarget.rigidbody != null) {
				targetGS = myTarget.rigidbody.velocity.magnitude;
			}
	
			targetDist = Vector3.Distance(t.position, myTarget.position);		
		}
		
		if(myHome) {
			homeDist = Vector3.Distance(t.position, myHome.position);
			// The band between homeMinDist and homeMaxDist keeps the previous decision. Beyond
			// homeMaxDist the aircraft heads home; inside homeMinDist it resumes only if a target
			// exists.
			if(homeDist > homeMaxDist) {
				goHome = true;
			}
			
			if(homeDist < homeMinDist) {
				if(myTarget) {
					goHome = false;
				} else {
					goHome = true;
				}
			}
		}
		

		aircraftAGL = aircraft.altitudeAGL;
		aircraftASL = aircraft.altitude;
		aircraftAS = aircraft.fwdAirspeed;
		
		aircraftHDG = t.eulerAngles.y;
				
		if (aircraftASL < minASL) {	
			AP.headingLCK = false;
			AP.setASL = minASL + 500;
		} else {		
			AP.headingLCK = true;
			
			if(myTarget != null && !goHome) {		
				tTargetLooker.LookAt(myTarget);
				
				AP.setHeadingVector = tTargetLooker.localEulerAngles;
				
				if(targetASL > minASL)
				{
					AP.setASL = targetASL;
				}
				
				// Beyond targetAttackDist the aircraft flies at maxAS, or at cruise when banked
				// past maxBank − 10. Closer in, it flies at target speed + 10, or at minAS + 15 if
				// the target is slower than minAS.
				if(targetDist > targetAttackDist) {		
					if (Mathf.Abs(aircraft.bankAngle) > maxBank - 10f) {
						AP.setAirSpeed = cruiseAS;
					} else {
						AP.setAirSpeed = maxAS;
					}
				} else {			
					if(targetGS < minAS) {
						AP.setAirSpeed = minAS + 15f;
					} else {
						AP.setAirSpeed = targetGS + attackRelativeSpeed;
					}
				}
			}
		

			// Going home replaces the target heading, speed and altitude set above.
			if (goHome) {
				tHomeLooker.LookAt(myHome);
	
				AP.setHeadingVector = tHomeLooker.localEulerAngles;
				AP.setAirSpeed = cruiseAS;
	
				AP.setASL = cruiseASL;
				AP.maxBankAngle = maxBank;
			}
		}
		
		// This check runs last, so it overrides all other speed, heading and altitude choices.
		if (aircraftAS < minAS) {
			AP.setAirSpeed = minAS + 15f;
			AP.headingLCK = false;
			AP.setASL = aircraftASL;
		}
		
	}
	
	void SetHome (Transform home) {
		myHome = home;
	}
	
	/// <summary>
	/// Waypoints share myHome, so the next waypoint also drives the home distance bands.
	/// </summary>
	public void SetWaypoint (Transform nextWP) {
		myHome = nextWP;
	}
}
