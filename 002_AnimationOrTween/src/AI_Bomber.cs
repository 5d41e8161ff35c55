/*
 * Switches an AI aircraft between searching and attacking. Every five seconds SearchTarget picks
 * the nearest collider on targetLayer that carries the target tag within range. Every two seconds
 * SlowUpdate checks whether a target is held, then swaps which waypoint object is active and where
 * AI_aircraft steers. AI_WaypointReached waits fireDelay and then broadcasts Fire.
 */
using UnityEngine;
using System.Collections;


public class AI_Bomber : MonoBehaviour {

	public enum BomberMode{Attack, Search};

	public BomberMode			bomberMode			=	BomberMode.Search;

	public AI_FixedWing_Aircraft	AI_aircraft;

	public LayerMask			targetLayer;

	private string				targetTag="USASmoke";

	public Transform			tWaypoint;
	public Transform			tResumeWaypoint;
	public Transform			myTarget;
	public Transform			tBombingWP;
	public Transform			tBombInitialPoint;

	Transform					t;

	private float				fireDelay	=	1.25f;

	private	float				range		=8000;
	// Use this for initialization
	void Start () {
		tBombingWP.gameObject.SetActive(false);
		// Detached so the bombing waypoint stays where it is placed instead of moving with the
		// bomber.
		tBombingWP.parent	=	null;
		
		t			=	transform;
		InvokeRepeating("SearchTarget",5,5);
		InvokeRepeating("SlowUpdate",2,2);		
	}
	
	void SearchTarget () {
		// A held target is kept, so a new search only runs once myTarget is cleared or its object
		// is destroyed.
		if(myTarget != null){
			return;	
		}
		Collider[] cols			=	Physics.OverlapSphere(t.position, range,targetLayer.value);
		
		// Starting at range means only colliders strictly nearer than range can win; index stays
		// -1 when no collider has the tag.
		float shortestDist			=	range;
		
		int index				=	-1;
		
		for(int i=0;i<cols.Length;i++){
			if(cols[i].tag==targetTag){
				float dist			=	Vector3.Distance(cols[i].transform.position, t.position);
				if(dist				<	shortestDist){
					index			=	i;
					shortestDist		=	dist;
				}
			}
		}	
		
		if(index!=-1){
			myTarget	=	cols[index].transform;
		}
	}
	
	void SlowUpdate(){
		if(myTarget){
			if(bomberMode == BomberMode.Search){
				bomberMode			=	BomberMode.Attack;
				tWaypoint.gameObject.SetActive(false);
				tBombingWP.gameObject.SetActive(true);
				tBombingWP.position	=	myTarget.position;
				// A random yaw about the target gives each bombing run its own orientation.
				tBombingWP.eulerAngles=	new Vector3(0,Random.Range(0f,360f),0);
				AI_aircraft.tTarget	=	tBombInitialPoint;
			}
		}
		else{
			if(bomberMode == BomberMode.Attack){
				bomberMode			=	BomberMode.Search;
				tBombingWP.gameObject.SetActive(false);
				tWaypoint.gameObject.SetActive(true);
				AI_aircraft.tTarget	=	tResumeWaypoint;
			}			
		}

	}
	

	IEnumerator AI_WaypointReached(GameObject wp){
		yield return new WaitForSeconds(fireDelay);
		BroadcastMessage("Fire");
	}
}
