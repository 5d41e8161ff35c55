/*
 * Sends the new-room, exit and refresh buttons on as CreateNewRoom, GameStop and RefreshRoomList
 * messages to the object tagged FlightEnvironment, which is found once in Start.
 */
using UnityEngine;

public class SelectRoomToJoinController : MonoBehaviour {
	
	private GameObject flightEnv;
	
	// Use this for initialization
	void Start () {
	 	flightEnv  = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	
	void btnNewRoom(){
	 	flightEnv.BroadcastMessage("CreateNewRoom");
	}
	
	void btnExit(){
	 	flightEnv.BroadcastMessage("GameStop");
	}
	
	void btnRefresh(){
	 	flightEnv.BroadcastMessage("RefreshRoomList");
	}
}
