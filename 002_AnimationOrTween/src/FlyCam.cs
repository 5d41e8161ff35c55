/*
 * Flies this object around WaypointCam.waypoints in a loop, turning gradually toward the current
 * waypoint while always moving along its own forward direction.
 */
using UnityEngine;

public class FlyCam: MonoBehaviour {
	int currentWaypoint = 0;
	public float rotateSpeed = 1;
	public float moveSpeed = 10;
	public float magnitudeMax = 10;

	void Update()
	{
		if (WaypointCam.waypoints.Length>0){
		Vector3 relativePos = transform.InverseTransformPoint(new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z));	
		Vector3 relativePosReal = new Vector3(WaypointCam.waypoints[currentWaypoint].position.x,	WaypointCam.waypoints[currentWaypoint].position.y,WaypointCam.waypoints[currentWaypoint].position.z);
		Quaternion rotation=Quaternion.LookRotation(relativePosReal-transform.position);
		// Each frame covers a deltaTime*rotateSpeed share of the remaining turn, about 1/60 at 60
		// fps with rotateSpeed 1, so the path curves.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation,Time.deltaTime*rotateSpeed);

		// get forward vector in world space
		Vector3 forward = transform.TransformDirection(Vector3.forward);

		// add forward vector scaled by speed to camera position
		transform.position += forward * moveSpeed * Time.deltaTime;
		
			// The distance is measured in local space and includes this object's scale; with
			// magnitudeMax 10 the next waypoint is taken within 10 local units, wrapping to 0
			// after the last.
			if(relativePos.magnitude < magnitudeMax)
			{
				currentWaypoint++;
				if(currentWaypoint >= WaypointCam.waypoints.Length)
				{
					currentWaypoint = 0;
				}
			}
		}
		}
}
