/*
 * Hides a target at start and shows it when an AI_WaypointReached message arrives.
 */
using UnityEngine;

public class EnableWhenAI_WP_reached : MonoBehaviour {
	public GameObject goToEnable;
	
	void Start () {
		goToEnable.SetActive(false);
	}
	
	void AI_WaypointReached()
    {
		goToEnable.SetActive(true);
    }
}
