/*
 * A room list entry that holds a room ID and a label; its join button sends JoinRoom with that ID
 * to the object tagged FlightEnvironment.
 */
using UnityEngine;

public class RoomItemController : MonoBehaviour {
	public UILabel lblItemName;
	public int itemID;
	
	void SetItemName(string itemName){
	 	lblItemName.text = itemName;
	}
	
	void SetItemID(int i){
	 	itemID = i;
	}
	
	void btnJoinRoom(){
	 	GameObject flightEnv  = GameObject.FindGameObjectWithTag("FlightEnvironment");
		flightEnv.BroadcastMessage("JoinRoom",itemID);
	}
}
