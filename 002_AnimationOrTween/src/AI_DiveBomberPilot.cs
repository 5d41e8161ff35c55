/*
 * Sends an AI_FixedWing_Aircraft into a dive on the nearest collider tagged USASmoke. Every 5 s
 * SlowUpdate either scans for that target or, once it has one, sets up the dive. It places
 * tBombingWP on the target with a random heading, chains wpBlastPoint to the aircraft's current
 * waypoint and redirects the aircraft to tBombInitialPoint. AI_WaypointReached resets this state
 * and broadcasts Fire after fireDelay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_DiveBomberPilot : MonoBehaviour
{
	public AI_FixedWing_Aircraft AI_aircraft;
	public Transform tBombingWP;
	public Transform tBombInitialPoint;
	public AI_Waypoint wpBlastPoint;
	
	public Transform myTarget;
	public LayerMask targetLayer;
	private float range = 8000f;
	private float fireDelay = 1.25f;
	
	private string targetTag = "USASmoke";
	
	public bool fireWhenAtBlastPoint = true;
	
	private Transform t;
	
	private bool isSetupDive = false;
	
	void Start()
	{
		tBombingWP.gameObject.SetActive(false);

		t = transform;
		// Unparented so the bombing waypoint stays fixed in the world while the aircraft moves.
		tBombingWP.parent = null;
		
		InvokeRepeating("SlowUpdate",5.0f,5.0f);
	}
	
	void SlowUpdate()
	{
		if(myTarget!=null && isSetupDive==false)
		{
			isSetupDive = true;
			tBombingWP.gameObject.SetActive(true);
			tBombingWP.position = myTarget.position;
			tBombingWP.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0f,360f), 0);
			wpBlastPoint.nextWP = AI_aircraft.tTarget;
			AI_aircraft.tTarget = tBombInitialPoint;
		}else
		{
			// This scan also runs while a dive is set up, so myTarget can change. The waypoints
			// are placed again only after AI_WaypointReached clears isSetupDive.
			Collider[] hitColliders = Physics.OverlapSphere(t.position, range, targetLayer.value);
			
			float shortestDist = range;
			int tId = -1;
			for(int i=0; i<hitColliders.Length; i++)
			{
				if(hitColliders[i].tag == targetTag)
				{
					float targetDist = Vector3.Distance(hitColliders[i].transform.position,t.position);
					if(targetDist<shortestDist)
					{
						tId = i;
						shortestDist = targetDist;
					}
				}
			}
			
			if(tId!=-1)
			{
				myTarget = hitColliders[tId].transform;	
			}
		}
	}
	
	IEnumerator AI_WaypointReached(GameObject wp)
	{
		tBombingWP.gameObject.SetActive(false);
		isSetupDive = false;
		myTarget = null;
		
		yield return new WaitForSeconds(fireDelay);
		
		if(fireWhenAtBlastPoint)
			BroadcastMessage("Fire");
		
	}
}
