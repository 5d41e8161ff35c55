/*
 * Room lobby for one online mode; an instance whose myOnlineMode differs from Global.onlineMode
 * removes itself. It shows the room picker on GameConnect, rebuilds the room list when Photon
 * reports one, and joins or creates rooms. Once in a room, the master client generates thermals,
 * and every client requests a spawn.
 */
using UnityEngine;
using System.Collections;

public class GameManagerNET : MonoBehaviour {
	
	public Global.OnlineMode myOnlineMode = Global.OnlineMode.Unlimited;
	public ListViewController lstRoomList;
	public UIRoot uiSelectRoomToJoin;
	
	private RoomInfo[] roomList;
	private int refreshCount;

	public void Start () {
		if( Global.onlineMode != myOnlineMode ) {
			// Only this component is removed; its GameObject stays.
			Destroy(gameObject.GetComponent<GameManagerNET>());
		}
	}
	
	public void GameConnect () {
		uiSelectRoomToJoin.gameObject.SetActive(true);
	}
	
	public void GameDisconnect () {
	}
	
	public void RestartGameNow () {
		BroadcastMessage("RequestToSpawn");
	}
	
	public void OnReceivedRoomList () {
		BroadcastMessage("RefreshRoomList");
	}
	private IEnumerator RefreshRoomList () {
		int refresh = ++refreshCount;
		lstRoomList.Clear();
		
		// The list is emptied at once and refilled one second later, by the latest refresh only.
		yield return new WaitForSeconds (1f);
		if (refresh != refreshCount) yield break;
		
		Debug.Log("Current room count:" + PhotonNetwork.countOfRooms);


		roomList = PhotonNetwork.GetRoomList();
		for(int i=0; i < roomList.Length; i++) {
			// The label ends with the last '_' segment of the room name. CreateNewRoom names rooms
			// room_<time>_<player>, so room_12.5_Ace with 2 of 8 players shows ROOM #0 (2/8) BY
			// Ace. The item value i is the index JoinRoom receives.
			lstRoomList.AddItem("ROOM #" + i + " (" + roomList[i].playerCount + "/" + roomList[i].maxPlayers + ") BY " + roomList[i].name.Split('_')[roomList[i].name.Split('_').Length - 1].ToString(), i);
		}
		
		SpringPanel.Begin(lstRoomList.gameObject, Vector3.zero, 13f);
	}
	
	public void JoinRoom (int roomID) {
		// roomID indexes roomList as it stood at the last refresh.
		Debug.Log("Joining room " + roomList[roomID].name);
		
		if( PlayerPrefs.HasKey(Utils.keyBanFromRoomName) && PlayerPrefs.GetString(Utils.keyBanFromRoomName) == roomList[roomID].name ) {
			BroadcastMessage("showText", "You are banned from this room.");
			return;
		}
		
		// A full room is refused here, and the list is refreshed to show current counts.
		if ( roomList[roomID].playerCount < roomList[roomID].maxPlayers ) {
			PhotonNetwork.JoinRoom(roomList[roomID].name);
			
			uiSelectRoomToJoin.gameObject.SetActive(false);
		} else {
			BroadcastMessage("showText", "Room full, unable to join.");
			BroadcastMessage("RefreshRoomList");
		}
	}
	
	public void CreateNewRoom () {
		uiSelectRoomToJoin.gameObject.SetActive(false);
		PhotonNetwork.CreateRoom("room_" + PhotonNetwork.time + "_" + PhotonNetwork.playerName, true, true, GlobalNetwork.MaxPlayersPerRoom);
	}
	
	public void OnJoinedRoom () {
		uiSelectRoomToJoin.gameObject.SetActive(false);
		
		if (!PhotonNetwork.offlineMode) {
			// The count leaves out the local player.
			Debug.Log("Joined Room: " + PhotonNetwork.room.name + " with " + (PhotonNetwork.room.playerCount - 1) + " player(s) playing.");
		}
		
		if( PhotonNetwork.isMasterClient ) {
			BroadcastMessage("GenerateThermals", true, SendMessageOptions.DontRequireReceiver);
		}
		
		BroadcastMessage("PhotonNetworkJoinedRoom", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("RequestToSpawn");
	}
}
