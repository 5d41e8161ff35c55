/*
 * Trigger volume that passes an AI object on to the next waypoint as it enters: it activates
 * nextWP, broadcasts it to the object as both SetTarget and SetWaypoint, and tells notifyThisGO
 * which waypoint was reached.
 */
using UnityEngine;


[ExecuteInEditMode]
public class AI_Waypoint : MonoBehaviour {
	
	public Transform nextWP;
	public GameObject notifyThisGO;
	
	public GameObject 	UseForThisObjectOnly;
	public int 			UseForThisObjectOnly_ID;
	
	public string userTag = "AI";
	public int userLayer = 13;
	
	void Start ()
	{
		if (UseForThisObjectOnly) 
		{
			UseForThisObjectOnly_ID = UseForThisObjectOnly.GetInstanceID();
		}
	}
	
	void OnTriggerEnter(Collider other) {
	
		int otherGOID = other.gameObject.GetInstanceID();
		
		// A set UseForThisObjectOnly limits triggering to that one object, matched by instance ID;
		// otherwise any object matching both the tag and the layer triggers it.
		if (UseForThisObjectOnly != null && UseForThisObjectOnly_ID == otherGOID)	///Using this waypoint with one specific object 
		{
			WaypointAction(other);
		}
		else if (UseForThisObjectOnly == null && other.gameObject.tag == userTag && other.gameObject.layer == userLayer)
		{
			WaypointAction(other);
		}
	}
	
	void WaypointAction (Collider other)
	{
		if (nextWP)
			nextWP.gameObject.SetActive(true);
		
		other.BroadcastMessage("SetTarget", nextWP, SendMessageOptions.DontRequireReceiver);
		other.BroadcastMessage("SetWaypoint", nextWP, SendMessageOptions.DontRequireReceiver);
		
		if (notifyThisGO)
		{
			notifyThisGO.BroadcastMessage("AI_WaypointReached", gameObject);
		}
	}
	
}
