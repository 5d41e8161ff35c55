/*
 * Stores the wind direction that arrives in a WindGenerated message, as sent by WindObjectNET.
 */
using UnityEngine;

public class WindManagerNET : MonoBehaviour {
	public GameObject windObjectPrefab;
	
	SimWind.WindDirection windDir;
	
	void GenerateWinds( bool isOnline) {
	}

	void WindGenerated( SimWind.WindDirection dir) {
		windDir = dir;
	}

}
