/*
 * Leads the player through waypoints in order. Each waypoint is hidden in Awake, the first is
 * shown after ten seconds, and a once-a-second check moves on when the player comes within 1500
 * units, showing only the next waypoint and sending it Trigger.
 */
using UnityEngine;

public class PlayerWaypointController : MonoBehaviour {
	
	public Transform[] waypoints;
	public int iWP;
	public float wpDistance;
	public GameObject player;
	private float wpRadius = 1500;
	
	void Awake () {
		foreach( Transform wp in waypoints) {
			wp.gameObject.SetActive( false);
		}
	}
	
	void Start () {
		InvokeRepeating( "SlowUpdate", 10, 1);
		Invoke("SlowStart", 10);
	}
	
	private void SlowStart() {
		SetWP(0);
	}
	
	void SlowUpdate () {
		if( player == null) {
			player = GameObject.FindGameObjectWithTag("Player");
			return;
		}
		wpDistance = Vector3.Distance( waypoints[iWP].position, player.transform.position);
		if( wpDistance < wpRadius) {
			iWP++;
			// After the last waypoint is reached, the check stops and that waypoint stays shown.
			if( iWP >= waypoints.Length) {
				CancelInvoke("SlowUpdate");
				return;
			} else {
				SetWP( iWP);
			}
		}
	}
	
	private void SetWP( int wpIndex) {
		foreach( Transform wp in waypoints) {
			wp.gameObject.SetActive( false);
		}
		waypoints[wpIndex].gameObject.SetActive(true);
		waypoints[wpIndex].gameObject.BroadcastMessage("Trigger", SendMessageOptions.DontRequireReceiver);
	}
}
