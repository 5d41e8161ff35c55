/*
 * Drives an AI aircraft as a mode state machine over three child actions: waypoint enroute, climb
 * and attack. Start gives the autopilot AI control and shuts off pilot and throttle input. Each
 * frame, outside Takeoff and Enrouting, Update forces Climb if terrain or water lies within a
 * speed-scaled raycast ahead or altitude is at or below minAGL. On a mode change every action is
 * switched off and the one for the new mode switched on. The actions report back through the
 * On...Completed messages, which return the plane to Enrouting, where CheckDefense polls the radar
 * and moves to Attacking once any target is listed.
 */
using UnityEngine;

public class AIPlane : MonoBehaviour {

	public LayerMask terrainWater;
	
	public enum AIMode { Takeoff, Enrouting, Defending, Climb, Attacking};
	public AIMode aiMode;
	
	public SimRadar radar;
	public ActionWayPoint actionEnrouteWaypoint;
	public ActionClimb actionClimb;
	public ActionTrackTarget actionAttack;
	public SimPlaneAutoPilot autopilot;
	public SimAircraft aircraft;
	public SimAircraftControl aircraftControl;
	
	public float minAGL;
	
	Transform t;
	Transform tLooker;
	Transform tAGL;
	
	public float targetDist;
	public float ang;
	
	public Transform target;
	
	public bool tallyTarget;	//for debug only
	
	AIMode prev_aiMode;
	
	RaycastHit hit;
	
	float controlLimit_factor = 1f;
	float gainPitch_factor = 1f;
	float gainRoll_factor = 1f;
	
	public float checkDefenseBrainSpeed = 0.1f;
	
	public bool testDefend;	//for test purpose;
	
	void Start ()
	{
		terrainWater.value = 256+16;	//layer 8 OR layer 4 == 2^8+2^4 == 272
		
		autopilot.isAI = true;
		autopilot.activate = true;
		
		aircraftControl.enablePilotInput = false;
		aircraftControl.enableThrottleInput = false;
		
		// Seeding prev_aiMode with the starting mode means Update does not switch on the starting
		// mode's action; only a later change enables one.
		prev_aiMode = aiMode;
		
		t = transform;
		
		autopilot.limitStickControl *= controlLimit_factor;
		autopilot.gainPitch *= gainPitch_factor;
		autopilot.gainRoll *= gainRoll_factor;
		
		// Replaces the inspector value with a random radar polling interval of 0.5 to 3 seconds,
		// used when Enrouting starts.
		checkDefenseBrainSpeed = Random.Range(0.5f, 3.0f);
		
		// A child with zero local rotation, so its forward matches the aircraft's forward; Update
		// casts its terrain ray along it.
		tAGL = new GameObject().transform;
		tAGL.parent = transform;
		tAGL.localPosition = Vector3.zero;
		tAGL.localEulerAngles = new Vector3(0,0,0);
	}
	
	void SetActionWaypoint(Transform[] _waypoints)
	{
		actionEnrouteWaypoint.waypoints = _waypoints;
	}
	
	void SetSkillIndex(float _skillIndex)
	{
		actionAttack.skillFactor = _skillIndex;
	}
	
	void OnTakeOffCompleted()
	{
		Debug.Log("AI Takeoff completed");
		aiMode = AIMode.Enrouting;
	}
	
	void OnClimbCompleted()
	{
		Debug.Log("AI Climb completed");
		aiMode = AIMode.Enrouting;
	}
	
	void OnActionTrackCompleted()
	{
		Debug.Log("AI Track completed");
		aiMode =  AIMode.Enrouting;
	}
	
	void OnDefendCompleted()
	{
		aiMode = AIMode.Enrouting;
	}
	
	
	void CheckDefense ()
	{
		if (radar.targetListCount > 0)
		{
			// Stops radar polling once a target is found; entering Enrouting again restarts it.
			CancelInvoke("CheckDefense");
			aiMode = AIMode.Attacking;
			tallyTarget = true;
		}
		else
		{
			tallyTarget = false;
		}
		
		if (testDefend)		//for test purpose
		{
			testDefend = false;
			aiMode = AIMode.Attacking;
		}
	}

	void Update ()
	{		
		if (aiMode != AIMode.Takeoff && aiMode != AIMode.Enrouting)
		{	
			// Look-ahead is ten times forward airspeed, e.g. 250 gives a 2500-unit ray; at zero or
			// negative speed no ray is cast.
			float deltaDist = aircraft.fwdAirspeed * 10;
			
			if (deltaDist > 0 && Physics.Raycast(t.position, tAGL.forward, out hit, deltaDist, terrainWater.value))
			{		
				aiMode = AIMode.Climb;
			}
			
			if (minAGL > 0 && aircraft.altitudeAGL <= minAGL)
			{
				aiMode = AIMode.Climb;
			}
		}
		
		// All actions are switched off, and a pending attack cancelled, before the new one is
		// enabled, so only one action object is ever active after a mode change.
		if (prev_aiMode != aiMode)
		{
			prev_aiMode = aiMode;
			
			CancelInvoke("EngageAttackMode");
			actionEnrouteWaypoint.gameObject.SetActive(false);
			actionClimb.gameObject.SetActive(false);
			actionAttack.gameObject.SetActive(false);
			
			// Takeoff and Defending have no case here, so a change to either leaves all three
			// actions switched off.
			switch (aiMode)
			{
				case AIMode.Enrouting:
				{
					Debug.Log("Init Enroute mode");
					
					actionEnrouteWaypoint.gameObject.SetActive(true);
					if (radar) InvokeRepeating("CheckDefense", checkDefenseBrainSpeed, checkDefenseBrainSpeed);
				}
				break;
				
				case AIMode.Climb:
				{
					Debug.Log("Init Climb mode");
					actionClimb.gameObject.SetActive(true);
				}
				break;
				
				case AIMode.Attacking:
				{
					Debug.Log("Init Attack mode");
					// Random 0 to 5 second delay before attacking; a mode change within that
					// window cancels EngageAttackMode.
					Invoke("EngageAttackMode", Random.Range(0f, 5f));
				}
				break;
			
			}
		}
	}
	
	void EngageAttackMode ()
	{
		actionAttack.gameObject.SetActive(true);
	}
	
	void PilotEjected()
	{
		gameObject.SetActive(false);
	}
}
