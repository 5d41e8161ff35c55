/*
 * Runs matchmaking and the round flow of an online survival match over Photon. Start removes this
 * component unless the global online mode equals myOnlineMode. When the room list arrives, the
 * client joins the first open room with space or creates one, and player joins and leaves go
 * through CheckRoomStatus. Once the master client sees enough players, it repeats CountDown every
 * second and at zero sends each player an RPC_SpawnPlayerAt with its own spawn spot. Spawned
 * clients mark themselves alive in their Photon custom properties and poll VictoryCheck, which the
 * master uses to report the last player not flagged isDestroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Utility = ExitGames.Client.Photon.Utility;
using Hashtable = System.Collections.Hashtable;
using System.Linq;
using JsonFx.Json;
using P31RestKit;
using ProductionConstant;

public class GameManagerNETSurvival : Photon.MonoBehaviour {
	public Global.OnlineMode myOnlineMode;
	public UIRoot uiSurvivalMode;
	public ListViewController lstOpponentList;
	public UIButton btnExit;
	public GameObject[] spawnSpots;
	
	private RoomInfo[] roomList;
	private int playerLocalID;
	/// <summary>
	/// Seconds left before the battle starts; overwritten in Start from the configured waiting time
	/// and again by RPC_StartCountDown.
	/// </summary>
	private int count = 5;
	private int endBattleCounter = 30;
	
	public void Start(){
		if(Global.onlineMode != myOnlineMode){
			// Destroy takes effect at the end of the frame, so the assignment below still runs
			// even when the component is being removed.
			Destroy(gameObject.GetComponent<GameManagerNETSurvival>());
		}
		
		count = GlobalNetwork.SURVIVAL_room_waiting_time;
	}
	
	/// <summary>
	/// Joins the first room, in list order, that is open and has a free slot; only when none
	/// qualifies is a new room created, so clients fill existing matches first.
	/// </summary>
	public void OnReceivedRoomList() {
		roomList = PhotonNetwork.GetRoomList();
		foreach(RoomInfo room in roomList) {
			if (room.playerCount < room.maxPlayers && room.open) {
				PhotonNetwork.JoinRoom(room);
				return;
			}
		}
		CreateNewRoom();
	}
	
	public void OnJoinedRoom() {
		// The local index is the count of players who were in the room before this one, e.g.
		// joining a room that now holds 3 gives index 2.
		playerLocalID = PhotonNetwork.room.playerCount - 1;
		Debug.Log("Joined Room: " + PhotonNetwork.room.name + " with " + (PhotonNetwork.room.playerCount - 1) + " player(s) playing.");
		
		if (PhotonNetwork.isMasterClient) {
			BroadcastMessage("GenerateThermals", true, SendMessageOptions.DontRequireReceiver); 
		}
		
		BroadcastMessage("RefreshPlayerList");
		// The IsInvoking guard keeps a second trigger from starting a parallel countdown that
		// would decrement count twice per second.
		if (PhotonNetwork.room.playerCount >= GlobalNetwork.MinPlayersPerRoom_survival && 
		    PhotonNetwork.isMasterClient &&
		    !IsInvoking("CountDown")) 
		{
			InvokeRepeating("CountDown", 1.0f, 1.0f);
		}
	}
	
	void OnPhotonPlayerConnected(PhotonPlayer newPlayer){
		CheckRoomStatus();
	}
	
	void OnPhotonPlayerDisconnected(PhotonPlayer player){
		CheckRoomStatus();
	}
	
	/// <summary>
	/// Shared by the connect and disconnect handlers; once the room is closed, the list is no
	/// longer refreshed and no countdown is started.
	/// </summary>
	void CheckRoomStatus(){
		if(!PhotonNetwork.room.open) {
			return;
	   	}
		BroadcastMessage("RefreshPlayerList");
	
		if(PhotonNetwork.isMasterClient) {
			// A full room is closed at once, so OnReceivedRoomList on other clients no longer
			// picks it.
			if(PhotonNetwork.room.playerCount == PhotonNetwork.room.maxPlayers){
				PhotonNetwork.room.open = false;
			}
			if(PhotonNetwork.room.playerCount >= GlobalNetwork.MinPlayersPerRoom_survival && !IsInvoking("CountDown")) {
				InvokeRepeating("CountDown", 2.0f, 1.0f);
			}
		}
	}
	
	void PlayerDestroyed() {
		if (!PhotonNetwork.offlineMode) {
			MarkPlayerDestroyed();
		}
	}
	
	public void GameConnect() {
		uiSurvivalMode.gameObject.SetActive(true);
	}
	
	public void RestartGameNow(){
		spawnSpots = GameObject.FindGameObjectsWithTag("spawnSpot");
		// Random.Range with int bounds excludes the upper bound, so the index stays within
		// 0..Length-1.
		BroadcastMessage("ClearedToSpawn", GameObject.Find(spawnSpots[Random.Range(0, spawnSpots.Length)].name).transform);
	}
	
	private void OnSpectatorMode(){
		// for the purpose looking like the player has ejected
		MarkPlayerDestroyed();
	}
	
	/// <summary>
	/// Sets isDestroyed in the local player's Photon custom properties; VictoryCheck on the master
	/// reads this key for every player.
	/// </summary>
	private void MarkPlayerDestroyed(){
		Debug.Log("Player Destroyed");
		Hashtable myCustomProperties =  new Hashtable();
		myCustomProperties.Add("isDestroyed", true);
		PhotonNetwork.player.SetCustomProperties(myCustomProperties);
	}
	
	public void CreateNewRoom(){
		string roomName = string.Empty;
		roomName += PhotonNetwork.time;
		Debug.Log("Create Room in survival mode: " + roomName);
		// The room name is the Photon network time as text; the room is created visible and open
		// and is capped at MaxPlayersPerRoom_survival.
		PhotonNetwork.CreateRoom(roomName, true, true, GlobalNetwork.MaxPlayersPerRoom_survival);
	}
	
	/// <summary>
	/// Started as a coroutine through BroadcastMessage. It clears the list, waits 0.25 s, then adds
	/// one row per player, labelled with the list index and the Photon ID.
	/// </summary>
	IEnumerator RefreshPlayerList() {
		lstOpponentList.Clear();
		yield return new WaitForSeconds(0.25f);
		for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
			lstOpponentList.AddItem("PLAYER #" + i + " " + PhotonNetwork.playerList[i].name + " (" +PhotonNetwork.playerList[i].ID + ")", i);
		}
		SpringPanel.Begin(lstOpponentList.gameObject, Vector3.zero, 13f);
	}
	
	void CountDown() {
		// Example: starting from 5, successive calls report 4, 3, 2, 1, 0, and spawning happens on
		// the same call that reports 0.
		count--;
		photonView.RPC("RPC_ReportText", PhotonTargets.All, "Battle will start in " + count + " seconds.");
		
		// Under 5 remaining seconds, the room is closed so no further player joins before the
		// start.
		if (count < 5){
			PhotonNetwork.room.open = false;
		}
		if (count == 0) {
			CancelInvoke("CountDown");
			if(PhotonNetwork.isMasterClient) {
				PhotonNetwork.room.open = false;
				spawnSpots = GameObject.FindGameObjectsWithTag("spawnSpot");
				
				for (int i = 0; i < PhotonNetwork.playerList.Length; i++) {
					// Player i in the player list is sent spawnSpots[i]; each RPC targets only
					// that player.
					photonView.RPC("RPC_SpawnPlayerAt", PhotonNetwork.playerList[i], new object[] {spawnSpots[i].name});
				}
			}
		}
	}
	
	/// <summary>
	/// Polled every 3 s after spawning. It counts the players whose isDestroyed is false, and once
	/// at most one remains it stops polling; with exactly one, it tells all clients who won.
	/// </summary>
	void VictoryCheck(){
		if(PhotonNetwork.isMasterClient){
			int cnt = 0;
			PhotonPlayer survivedPlayer = null;
				
			Hashtable extData = new Hashtable();
			for (int i = 0; i < PhotonNetwork.playerList.Length; i++){
				extData = PhotonNetwork.playerList[i].customProperties;
				// The cast requires every player to carry the isDestroyed key, which
				// RPC_SpawnPlayerAt and MarkPlayerDestroyed set.
				if(!(bool)extData["isDestroyed"]){
					survivedPlayer = PhotonNetwork.playerList[i];
					cnt++;
				}
			}
			
			if(cnt <= 1){
				CancelInvoke("VictoryCheck");
				
				if(cnt <= 0){
				}
			
				if(cnt == 1 && survivedPlayer != null){
					// Victory for one, Game Over for the others
					photonView.RPC("RPC_VictoryReport", PhotonTargets.All, survivedPlayer);
				}
			}
		}
	}
	
	/// <summary>
	/// Counts down by one per call from 30; at zero it stops itself and broadcasts GameStop,
	/// otherwise it shows the seconds left.
	/// </summary>
	void EndBattleCountDown(){
		endBattleCounter--;
		if(endBattleCounter <=0 ){
			CancelInvoke("EndBattleCountDown");
			BroadcastMessage("GameStop");	
		}else{
			BroadcastMessage("showText", "Battle will end in " + endBattleCounter.ToString() + " seconds.");
		
		}
	}
	
	/// <summary>
	/// Runs on every client: only the client whose ID matches the winner records the victory, the
	/// others show the winner's name, and all show the exit prompt after 5 s.
	/// </summary>
	[RPC] IEnumerator RPC_VictoryReport(PhotonPlayer survivedPlayer){
		if(survivedPlayer != null){
			if(survivedPlayer.ID == PhotonNetwork.player.ID){
				GlobalGameSession.my_victories = 1;
				GlobalPilotProfile.online_profile_victory++;
				BroadcastMessage("showText", "Victory is yours!                   ");
			}else{
				BroadcastMessage("showText", "Victory belongs to " + survivedPlayer.name + "                  ");
			}
		}
		yield return new WaitForSeconds(5.0f);
		BroadcastMessage("showText", "Exit battle to restart.");
	}
	
	[RPC] void RPC_StartCountDown(int room_waiting_time){
		btnExit.gameObject.SetActive(false); // hide exit button when countdown is started
		count = room_waiting_time;
		if(!IsInvoking("CountDown")){
			InvokeRepeating("CountDown", 1.0f, 1.0f);
		}
	}
	
	/// <summary>
	/// The alive flag is reset before spawning so that VictoryCheck counts this player; polling
	/// starts 5 s later and repeats every 3 s.
	/// </summary>
	[RPC] void RPC_SpawnPlayerAt(string spawnSpotName){
		// update player status
		Hashtable myCustomProperties =  new Hashtable();
		myCustomProperties.Add("isDestroyed", false);
		PhotonNetwork.player.SetCustomProperties(myCustomProperties);
		
		// proceed spawning
		BroadcastMessage("ClearedToSpawn", GameObject.Find(spawnSpotName).transform);
		uiSurvivalMode.gameObject.SetActive(false);
		BroadcastMessage("PhotonNetworkJoinedRoom");
		InvokeRepeating("VictoryCheck", 5.0f, 3.0f);
	}
}
