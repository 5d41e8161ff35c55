using UnityEngine;

/// <summary>
/// Steers an AI aircraft through a looping waypoint list by feeding bank angle, target altitude and
/// airspeed to the autopilot.
/// </summary>
public class ActionWayPoint : MonoBehaviour {
		
	public SimAircraftControl	control;		//Allow AI access control surface and throttle
	public SimPlaneAutoPilot	autopilot;		//Autopilot plugin control everything based on flight dynamic
	public SimAircraft			aircraft;		//Used for aircraft data, such as speed, altitude, and more

	public Transform[]	waypoints;		//Our waypoints to navigate this AI
	public Transform	prevWP;			//Last WayPoint
	public Transform	currentWP;		//Current target WayPoint

	public int		wpIndex;
	public float	currentWP_Dist;
	public float	waypointRadius		=	0f;

	public float	WP_speed_alt_ratio	=	0.035f;
	public float	rollFactor			=	0.02f;

	public float	verticalSpeedLimit	=	150;	//Limit AI vertical speed within 150 ft/s

	public float	targetSpeed;
	public float	inAil;

	private Transform	tLooker;
	private Transform	tSeaLevel;
	private Transform	t;
	private Vector3		prevPos;

	public	float		cruiseSpeed	=	0;

	private Transform	temp_CurrentWaypoint;	//we will store the original currentWP

	private void Start(){
		// Setup waits 10 seconds, so until then t and currentWP stay unset and Update does
		// nothing.
		Invoke("SlowStart",10);
	}

	private void SlowStart(){
		t				=	transform;
		tSeaLevel		=	GameObject.FindGameObjectWithTag("SeaLevel").transform;
		if(waypoints.Length > 0){
			// wpIndex must be a valid index here; the list is only read when it has at least one
			// entry.
			currentWP	=	waypoints[wpIndex];
			prevWP	=	currentWP;
			
			temp_CurrentWaypoint	=	currentWP;
		}
	}

	public void SetActionWaypoint(Transform[] _waypoints){
		waypoints	=	_waypoints;
	}

	private void OnEnable(){
		autopilot.enable_AutoThrottle		=	true;
		
		autopilot.enableElevatorControl		=	true;
		autopilot.enableAileronControl		=	true;
		
		autopilot.headingLCK				=	false;
	}

	private void OnDisable(){
		autopilot.headingLCK				=	false;
		autopilot.setASL					=	aircraft.altitude;
	
		autopilot.enableElevatorControl		=	true;
		autopilot.enableAileronControl		=	true;
	}

	private void Update(){
		if(currentWP){
			currentWP_Dist  			=	Vector3.Distance(t.position, currentWP.position);
			// The capture radius grows with airspeed, e.g. 200 airspeed gives a 2000 unit radius,
			// so fast aircraft switch waypoints earlier.
			waypointRadius				=	autopilot.aircraftAirSpeed * 10f;

			if(currentWP_Dist	<	waypointRadius){
				NextWP();
			}

			// Speed follows target altitude but never drops below twice stall speed, plus a sine
			// wobble of up to 50 either way.
			targetSpeed					=	Mathf.Max(WP_speed_alt_ratio * autopilot.setASL, aircraft.stallSpeed*2f) + Mathf.Sin(Time.time) * Random.Range(1f, 50f);	//Flight Target is depending on your ASL
			// A positive cruiseSpeed caps the speed; zero or less leaves it uncapped.
			if(cruiseSpeed > 0){
				autopilot.setAirSpeed			=  Mathf.Min(targetSpeed, cruiseSpeed);
			}
			else{
				autopilot.setAirSpeed			=	targetSpeed;
			}

			// Steering uses the delayed waypoint copy, not currentWP, so a new target only takes
			// effect after Late_NextWP runs.
			if(temp_CurrentWaypoint != null){
				// Dividing by the distance gives roughly -1 to 1; at zero distance this would
				// divide by zero.
				Vector3 localPos			=	t.InverseTransformPoint(temp_CurrentWaypoint.position) / currentWP_Dist;					//Local direction to target -1 to 1
				// Example: localPos.x 0.1 with rollFactor 0.02 gives inAil 20, a bank of -20.
				inAil						=	localPos.x * rollFactor * 10000f;
	
				autopilot.setBankAngle		=	-inAil;		
				autopilot.verticalSpeedLimit=	verticalSpeedLimit;
				autopilot.setASL			=	temp_CurrentWaypoint.position.y - tSeaLevel.position.y;						//Target ASL from maximun flight height point and the point we want aircraft elavate to !)
			}																											
		}
	}

	public void	NextWP(){
		wpIndex++;
		// Wraps back to the first waypoint, so the route loops forever.
		if(wpIndex >= waypoints.Length){
			wpIndex	=	0;
		}
		prevWP		=	currentWP;
		currentWP	=	waypoints[wpIndex];

		// The delay is 0 to 4 whole seconds, since the integer Random.Range excludes 5.
		Invoke("Late_NextWP" , Random.Range(0,5));		//Invoke late new target update to prevent every aircraft reach the new wp at same time
	}

	private void Late_NextWP(){
		temp_CurrentWaypoint	=	currentWP;	
	}
}
