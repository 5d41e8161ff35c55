/*
 * Reload zone for one side. When the local Global.playerSide matches mySide, a "Player"-tagged
 * collider entering below the speed limit is reloaded, repaired and refuelled. While connected,
 * the reload and repair are also reported up the hierarchy. The canopy is opened every physics
 * step while the collider stays inside and closed when it leaves.
 */
using UnityEngine;

public class Reload : MonoBehaviour {
	
	public int mySide = 1;
	private float maxReloadSpeed = 30f;
   // Replenish ammo and repair damage
	
	
	void OnTriggerEnter(Collider other) {
		if(Global.playerSide != mySide) {
			return;
		}
		if (other.tag == "Player") {
			// Entry faster than 30 units per second does nothing, and a later slowdown inside the
			// zone does not retrigger it.
			if(other.rigidbody.velocity.magnitude < maxReloadSpeed) {
				other.BroadcastMessage("ReLoad");
		        other.BroadcastMessage("RePair");
		        other.BroadcastMessage("ReFuel");
				if(PhotonNetwork.connected){
		        	other.SendMessageUpwards("ReloadNetwork");
		        	other.SendMessageUpwards("RepairNetwork");
				}
		        SendMessageUpwards("showText", "Aircraft Reloaded & Repaired");	
			}
			
		}
	}      
   
	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			other.BroadcastMessage("CloseCanopy", SendMessageOptions.DontRequireReceiver);
   		}
	}
   
	void OnTriggerStay(Collider other) {
  		if (other.tag == "Player") {
			other.BroadcastMessage("OpenCanopy", SendMessageOptions.DontRequireReceiver);
   		}
 	}

}
