/*
 * On Awake, calls SetAIAircraft on any component on this object or its children; no receiver is
 * required.
 */
using UnityEngine;

public class AircraftMasterSetting : MonoBehaviour {
	public bool		isAI_Aircraft		=	true;
	// Use this for initialization
	void Awake () {
		BroadcastMessage("SetAIAircraft", SendMessageOptions.DontRequireReceiver);
	}
}
