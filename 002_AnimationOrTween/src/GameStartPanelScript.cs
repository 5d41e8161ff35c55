/*
 * Shows a hold-level prompt at start. On any tap, it broadcasts AccelerometerCalibrate and
 * MissionStart to the flight environment and moves the camera to position 1.
 */
using UnityEngine;

public class GameStartPanelScript : MonoBehaviour {
	public GameObject FlightEnvironmentObject;
	public CameraManager cameraManager;
	public CameraMover cameraMover;
	public TextMesh prompt ;
	public NaviText naviText;
	
	// Use this for initialization
	void Start () {
		prompt.text = "Hold your device at \n\nlevel flight position \n\nTap anywhere to continue.";
		cameraMover.SetCurrentPos(0);
	}
	
	void TouchTap(string source){
		FlightEnvironmentObject.BroadcastMessage("AccelerometerCalibrate");
		cameraMover.SetCurrentPos(1);		
		FlightEnvironmentObject.BroadcastMessage("MissionStart", SendMessageOptions.DontRequireReceiver);
		
		if(Global.onlineMode == Global.OnlineMode.OFFLINE){
			GameObject cobraPlayer = GameObject.FindGameObjectWithTag("Player");
			
			// Offline only, the first object tagged Player is told to stop autopilot; if none is
			// found, nothing is sent.
			if(cobraPlayer)
				cobraPlayer.BroadcastMessage("StopAutoPilot", SendMessageOptions.DontRequireReceiver);
		}
	}
}
