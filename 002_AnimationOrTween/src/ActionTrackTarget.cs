/*
 * Flies and fires at an enemy through direct aileron and elevator input. RadarUpdate picks a
 * candidate from the radar and asks the team through AITeamWork; TeamEngaging and ClearToEngage
 * decide whether it becomes myTarget and the team's engaged target. Update leads the target by
 * relative velocity, sets airspeed, turns the aim point's local offset into stick input, and
 * triggers the weapon group when aligned and in range. The action switches off when the radar is
 * empty or the target is downed, and OnDisable reports OnActionTrackCompleted upward.
 */
using UnityEngine;

public class ActionTrackTarget : MonoBehaviour {

	public SimAircraft aircraft;
	public SimAircraftControl control;
	public SimPlaneAutoPilot auto;
	public AIPlane aiPlane;
	public SimRadar simRadar;
	public SimRadar friendlyRadar;
	
	public AITeamWork aiTeamWork;
	
	public Transform myTarget;							//enemy target
	Transform t;
	Transform tAimPoint;
	Transform tLooker;		//points to the targeted spot
	 
	public Vector3 steering;
	public float targetDist;
	public bool testFire;
	
	public float inAileron;
	public float inElevator;
	
	public GameObject weaponGroup;
	
	public float rollFactor = 0.5f;
	public float pitFactor = 1;
	
	public float manuverFactor = 1;  //ANTI G-FORCE
	public float skillFactor = 1;  //for AI, this means level of competency
	
	public float firingAngle;
	public float firingMinAgle = 5;
	public float firingRange = 1000;
	float targetRangeMin = 100;
	
	
	Transform temp_myTarget;
	
	Rigidbody tarRigid;
	
	bool isExplode;
	
	void Start ()
	{
		t = transform;
		tAimPoint = new GameObject().transform;
		tAimPoint.name = "tAimPoint";
		tAimPoint.parent = t;
		tAimPoint.localPosition = Vector3.zero;
		
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.name = "tLooker";
		tLooker.localPosition = Vector3.zero;
		
		// A skill of 0 is replaced by a random value from 0.05 to 1.
		if (skillFactor == 0)
		{
			skillFactor = Random.Range(0.05f, 1);
		}
	}
	
	void OnDestroy ()
	{
		if (tAimPoint)
			Destroy(tAimPoint.gameObject);
	}
	
	void OnEnable ()
	{
		auto.enable_AutoThrottle = true;
		auto.headingLCK = false;
		auto.enableAileronControl = false;
		auto.enableElevatorControl = false;
		auto.maxBankAngle = 360;
		
		weaponGroup.BroadcastMessage("JettisonNow", SendMessageOptions.DontRequireReceiver);	//Jetison Bombs:
	}
	
	void OnDisable ()
	{
		auto.enableElevatorControl = true;
		auto.enableAileronControl = true;
		auto.enable_AutoThrottle = true;
		SendMessageUpwards("OnActionTrackCompleted", SendMessageOptions.DontRequireReceiver);
	}
	
	void RadarUpdate ()
	{
	    if (simRadar.targetList.Count == 0)
	    {
	    	gameObject.SetActive(false);
			return;
	    }
		
		if (myTarget == null)
		{
			temp_myTarget = (Transform) simRadar.targetList[Random.Range(0, simRadar.targetList.Count)];
		}
		else
		{
			if (simRadar.closestTarget != null)
			{
				if (myTarget.GetInstanceID() != simRadar.closestTarget.GetInstanceID()) 
				{
					temp_myTarget = simRadar.closestTarget;
				}
			}
		}
		
		// Each teammate's checkEngage replies to this plane's team object, and the reply reaches
		// TeamEngaging or ClearToEngage here by broadcast.
		SendMessageUpwards("sendMessage", "checkEngage");
		
		if (simRadar.targetList.Count == 1 || aiTeamWork.teamMateCount == 0)
		{
			ClearToEngage();
		}
	}
	
	void TeamEngaging (GameObject teamTarget)
	{
		// Keeps the current target only when a teammate reports engaging this same candidate; any
		// other reply accepts the candidate.
		if (teamTarget != null && temp_myTarget != null && temp_myTarget.gameObject.GetInstanceID() == teamTarget.GetInstanceID())
		{}
		else
		{
			ClearToEngage();
		}
	}
	
	void ClearToEngage ()
	{
		myTarget = temp_myTarget;
		if (myTarget != null)
		{
		aiTeamWork.targetEngaging = myTarget.gameObject;
		}
	}
	
	void Update ()
	{
		if (myTarget != null && !isExplode)
	    {
			if (myTarget.name.Contains("Downed"))
			{
				myTarget = null;
				aiTeamWork.targetEngaging = null;
				gameObject.SetActive(false);
				return;
			}
			
			targetDist = Vector3.Distance (t.position, myTarget.position);
			
			if (myTarget.name == "AimSpot")
			{
				tarRigid = myTarget.parent.rigidbody;
			}
			else
			{
				tarRigid = myTarget.rigidbody;
			}
			
			if (tarRigid != null)
			{				
				float predictionTime = 0; 
				
				// Lead time assumes closing at 480 units per second: at 960 units the aim point is
				// 2 seconds of relative velocity ahead of the target.
				predictionTime = targetDist / 480;
				
				tAimPoint.position = myTarget.position +  ( tarRigid.velocity - aircraft.myRigid.velocity) * predictionTime;
				
				if (targetDist <= firingRange/2)	//match the speed of the target to hover relative position:
				{
					auto.setAirSpeed = Mathf.Max(tarRigid.velocity.magnitude, aircraft.stallSpeed) +  Random.Range(-50.0f, 50.0f);
				}
				else
				{
					auto.setAirSpeed = aircraft.topSpeed + Random.Range(-50.0f, 50.0f);	//full speed ahead
				}
			}
			else
			{
				tAimPoint.position = myTarget.position;
				auto.setAirSpeed = aircraft.topSpeed;		//in case the target is a there sitting ass - full speed ahead:
			}
			
			tLooker.LookAt(tAimPoint.position);
			steering = t.InverseTransformPoint(tAimPoint.position);
			
			// Demand is 2×firingRange/distance clamped to 1..1.5: with firingRange 1000, a target
			// 4000 away gives 1 and one 1000 away gives 1.5. skillFactor sets how fast
			// manuverFactor follows it.
			float temp_demand = Mathf.Min (Mathf.Max(firingRange*2/targetDist,1), 1.5f);
			manuverFactor = Mathf.Lerp(manuverFactor, temp_demand, Time.deltaTime*skillFactor);
			
			// Dividing the local offset by distance makes input follow the off-axis angle, e.g. an
			// offset of 100 at 1000 with rollFactor 0.5 and other factors 1 gives 0.05.
			inAileron = (steering.x*manuverFactor*skillFactor*rollFactor)/targetDist;
			control.inputAil = inAileron;
			
			inElevator = (steering.y*manuverFactor*skillFactor*pitFactor)/targetDist *-1;
			// Elevator input is sign-inverted and clamped to ±1.5×skillFactor.
			control.inputEle = Mathf.Max( Mathf.Min(inElevator, 1.5f*skillFactor), -1.5f*skillFactor);
			
			
			// While the friendly radar lists anything, steering still runs but no shot is fired.
			if (friendlyRadar.targetListCount > 0)	//need to break off the attack once we went into the dog fight zone:
			{
				return;
			}
			
			firingAngle = Vector3.Angle(tLooker.forward, t.forward);
			
			if ( (firingAngle <= firingMinAgle && targetDist <= firingRange) || testFire)
			{
				testFire = false;	//just a toggle off
				weaponGroup.BroadcastMessage("Trigger", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void Explode ()
	{
		// isExplode is never cleared, so Update stops tracking for good.
		isExplode = true;
		gameObject.SetActive(false);
		myTarget = null;
	}
}
