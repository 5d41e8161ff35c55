/*
 * Every five seconds, starting five seconds in, sends the local autopilot's airspeed, altitude and
 * heading set points to every other client, whose RPC handler writes them into its own autopilot.
 * Nothing is sent in offline mode or when there is no autopilot.
 */
using UnityEngine;

public class SyncAutoPilot : Photon.MonoBehaviour {
 	public StaticObjectManagerNET objMan;
	public SimPlaneAutoPilot autoPilot;
	float updatePeriod = 5;
 
	// Use this for initialization
	void Start () {
	 	InvokeRepeating("SlowUpdate",updatePeriod,updatePeriod);
	}
	
	void SetAutoPilotSync(GameObject AP){
	 	autoPilot = AP.GetComponent<SimPlaneAutoPilot>();
	}

	void SlowUpdate () {
		if (PhotonNetwork.offlineMode){return;}
		
	 	if (autoPilot){
			photonView.RPC("RPC_UpdateAutoPilot", PhotonTargets.Others,autoPilot.setAirSpeed,autoPilot.setASL,autoPilot.setHeadingVector);
		}
	}
	
	[RPC]
	void RPC_UpdateAutoPilot(float setAirSpeed,float setASL,Vector3 vHead) {
		if (autoPilot){
			autoPilot.setAirSpeed = setAirSpeed;
			autoPilot.setASL = setASL;
			autoPilot.setHeadingVector = vHead;
		}
	}
}
