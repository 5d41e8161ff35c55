/*
 * SyncHealth sends a health value to other clients by RPC, and each client that receives it writes
 * the value into its own damagable part.
 */
using UnityEngine;

public class SyncDamage : Photon.MonoBehaviour {

	public SimDamagablePart damagable;
	
	// Use this for initialization
	void Start () {
	 
	}
	
	void SetSyncHealth(GameObject source){
	 	damagable = source.GetComponent<SimDamagablePart>();
	}
	
	
	void SyncHealth (float health) {
		if (damagable!=null && !PhotonNetwork.offlineMode){
			photonView.RPC("RPC_Damage", PhotonTargets.Others,health);
		}
	}
	
	[RPC]
	void RPC_Damage(float health) {
		if (damagable){
			damagable.health = health;
		}
	}
}
