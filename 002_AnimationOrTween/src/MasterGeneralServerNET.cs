/*
 * Spawns shared scene objects. A request carrying rotation, position and prefab name runs locally
 * when offline or goes to the master by RPC. The master instantiates the prefab at that position
 * offset by the SeaLevel object.
 */
using UnityEngine;

public class MasterGeneralServerNET : Photon.MonoBehaviour {
	private Transform tSeaLevel;
	
	void Awake(){
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	void RequestSpawnSceneObject(object[] objs){
		if(PhotonNetwork.offlineMode){
			RPC_RequestSpawnSceneObject(objs);
		}else{
			photonView.RPC("RPC_RequestSpawnSceneObject",PhotonTargets.MasterClient,(object)objs);
		}
	}
	
	[RPC] void RPC_RequestSpawnSceneObject(object[] objs){
		if(PhotonNetwork.isNonMasterClientInRoom){
			return;
		}
		
		Quaternion rot = (Quaternion)objs[0];
		Vector3 pos = (Vector3)objs[1];
		string prefabName = (string)objs[2];
		// The prefab-name slot is overwritten with the network time before the array is passed as
		// instantiation data.
		objs[2] = PhotonNetwork.time;
	
		PhotonNetwork.InstantiateSceneObject(prefabName, tSeaLevel.position + pos, rot,0,objs);
	}
}
