using UnityEngine;

public class WaypointCam : MonoBehaviour {

	public static Transform[] waypoints;
	public Color WaypointsColor = new Color(1,0,0,1);
	public bool draw = true;
	void Awake()
	{
		// GetComponentsInChildren includes this object's own Transform, so the root is waypoint 0.
		waypoints = gameObject.GetComponentsInChildren<Transform>();
	}

	void OnDrawGizmos()
	{
		if (draw){
			// Re-read on every gizmo draw so edits in the editor show without entering play mode.
			waypoints = gameObject.GetComponentsInChildren<Transform>();
			foreach (Transform trnsfrm in waypoints)
			{
				Gizmos.color = WaypointsColor;
				Gizmos.DrawSphere(trnsfrm.position, 1);//Represents the location of the waypoint itself	
				Gizmos.color = WaypointsColor;
				Gizmos.DrawWireSphere(trnsfrm.position, 6);//Represents the activation radius of the next waypoint
			}
		}
	}
}
