/*
 * On a Trigger message, sends its texts as showTexts to the FlightEnvironment object and its
 * children.
 */
using UnityEngine;

public class TextOnEnable : MonoBehaviour {
	public string[] texts;
	GameObject flightEnv;

	void Awake () {
		flightEnv = GameObject.Find("FlightEnvironment");
	}
	
	
	void Trigger() {
		flightEnv.BroadcastMessage("showTexts", texts);
	}
}
