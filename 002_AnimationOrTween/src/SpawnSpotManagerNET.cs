/*
 * Hands out spawn points through a queue on the master client, or locally when offline.
 * RequestToSpawn sends the player, takeoff location and aircraft type. RPC_RequestSpawnSpot
 * appends these to three parallel lists that must stay in step by index. Once a second, SlowUpdate
 * serves the oldest request: it keeps the spots whose names contain both strings and replies with
 * the first one clear of aircraft.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnSpotManagerNET : Photon.MonoBehaviour {
	
	public GameObject[] spawnSpots;
	public List<PhotonPlayer> requestQ = new List<PhotonPlayer>();
	public List<string> acfTypeQ = new List<string>();
	public List<string> locationQ = new List<string>();
	
	public List<GameObject> activeSpawnSpots = new List<GameObject>();
	
	void Start () 
	{
		InvokeRepeating("SlowUpdate", 1, 1);
	}
	
	void RequestToSpawn () 
	{  
		spawnSpots = GameObject.FindGameObjectsWithTag("spawnSpot");
		
		if(PhotonNetwork.offlineMode){
			RPC_RequestSpawnSpot(PhotonNetwork.player, Global.TakeoffLocation, Global.PlayerAircraftType);
		}else{
			photonView.RPC("RPC_RequestSpawnSpot", PhotonTargets.MasterClient, PhotonNetwork.player, Global.TakeoffLocation, Global.PlayerAircraftType);
		}
	}
	
	void SlowUpdate () 
	{
		if(requestQ.Count > 0){
			activeSpawnSpots.Clear();
			for(int i=0; i < spawnSpots.Length; i++){
				// Location and aircraft type are plain substrings of the spot name, so both must
				// appear in it.
				if(spawnSpots[i].name.Contains(locationQ[0]) && spawnSpots[i].name.Contains(acfTypeQ[0]) ) {
					activeSpawnSpots.Add(spawnSpots[i]);
				}
			}
			
			FindSpawnSpot(requestQ[0]);
			requestQ.RemoveAt(0);
			locationQ.RemoveAt(0);
			acfTypeQ.RemoveAt(0);
		}
	}
	
	void FindSpawnSpot (PhotonPlayer sender) 
	{  
		for(int i=0; i < activeSpawnSpots.Count; i++)
		{
			GameObject mySpawnSpot = activeSpawnSpots[i];
			
			bool isClear = true;
			// A spot counts as taken when any Player or Aircraft object not on layer 8 lies within
			// 10 units.
			Collider[] cols = Physics.OverlapSphere(mySpawnSpot.transform.position, 10);
			foreach(Collider col in cols)
			{
				if(col.gameObject.tag == "Player" || col.gameObject.tag == "Aircraft"){
					if(col.gameObject.layer != 8){
						isClear = false;
					}
				}
			}
			
			if(isClear == true)
			{
				if(PhotonNetwork.offlineMode){
					RPC_ClearedToSpawn(mySpawnSpot.name);
				}else{
					photonView.RPC("RPC_ClearedToSpawn", sender, mySpawnSpot.name);
				}
				return;
			}
		}
		
		// When no candidate is clear, or none matched, the first tagged spot is sent anyway.
		Debug.LogWarning("Spawn Failed");
		if(PhotonNetwork.offlineMode){
			RPC_ClearedToSpawn(spawnSpots[0].name);
		}else{
			photonView.RPC("RPC_ClearedToSpawn", sender, spawnSpots[0].name);
		}
	}
	
	[RPC]
	void RPC_RequestSpawnSpot (PhotonPlayer sender,string location, string acfType ) 
	{
		requestQ.Add(sender);
		locationQ.Add(location);
		acfTypeQ.Add(acfType);
	}
	
	[RPC]
	void RPC_ClearedToSpawn (string spawnSpotName) 
	{
		SendMessageUpwards("ClearedToSpawn", GameObject.Find(spawnSpotName).transform );
	}
}
