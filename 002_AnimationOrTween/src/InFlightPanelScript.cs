/*
 * Handles taps on the in-flight panel: tapReadyForTakeoff hides the take-off prompt and broadcasts
 * StartLauncher to the flight environment. Update keeps looking up the object tagged Player until
 * one exists.
 */
using UnityEngine;
using System.Collections;

using ExitGames.Client.Photon;
using Utility = ExitGames.Client.Photon.Utility;
using JsonFx.Json;
using P31RestKit;
using ProductionConstant;

public class InFlightPanelScript : MonoBehaviour {

	public PausePanelScript pausePanelScript;
	public GameObject FlightEnvironmentObject;
	public CameraMover cameraMover;
	public SimWinchLaunch winchLauncher;
	public GameObject ReadyForTakeoff;
	public GameObject RaceStart;
	public CameraManager camManager;
	
	public bool isPaused = false;
	public GameObject player;
	public bool autoPilotOn = false;
	
	public TouchReceiver touchThrottle;
	
	// Use this for initialization
	void Start () {
		if(Global.onlineMode == Global.OnlineMode.OFFLINE)
		{}
	}
	
	IEnumerator TouchTap(string source){
		if(source == "tapReadyForTakeoff") {
			ReadyForTakeoff.SetActive(false);
			FlightEnvironmentObject.BroadcastMessage("StartLauncher");
		}
		// The zero-second wait only lets the coroutine finish after one yield.
		yield return new WaitForSeconds(0);
	}
	
	// Update is called once per frame
	void Update () {
		if(player == null){
			// This search repeats every frame while no Player-tagged object exists.
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
}
