/*
 * Drives the game session through messages from the scene. GameStart either connects to Photon
 * with the session send rates and callsign, or switches to offline mode and broadcasts
 * OnJoinedRoom at once; spawning uses PhotonNetwork.Instantiate in both cases. GameStop ends the
 * session by disconnecting, and OnDisconnectedFromPhoton then reloads this scene or opens the
 * results scene, depending on isRestart. Connection and room failures store a message under
 * Utils.keyReturnMessage in PlayerPrefs. Pause, resume and calibration are forwarded to the
 * spawned player.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public bool isRestart;
	
	public GameObject terrainGameObj;
	
	public float TakeoffTimeOut = 10f;
	public float GamePauseNetworkTimeOut = 10f;
	
	public CameraMover cameraMover;
	public CameraManager cameraManager;
	
	public GameObject takeoffClearanceUI;
	public TextMesh takeoffClearanceCounter;
	public TextMesh txtGamePauseNetworkTimeOut;
	
	public GameObject player;
	public bool alwaysPlayOnline;
	public bool overRidePlayMode;
	
	public GameObject UIInFlightPanel;
	
	public GameObject[] spawnSpots;
	
	public string gameVersion;
	
	private bool isGameStarted;
	private bool isGamePaused;
	
	private void Start () {
		gameVersion = Global.composeGameVersion();
		
		GlobalGameSession.reset();
		
		Debug.Log( gameVersion );
	}
	private void OnDestroy () {
		Global.PreviousSceneName = Application.loadedLevelName;
	}
	private void OnApplicationPause (bool pause){
		Debug.Log( "Game suspended" );
		
		// Suspending the app mid-game simulates a tap on the pause button, so the usual pause path
		// runs; this is skipped when the game is already paused or time is frozen.
		if( isGameStarted && pause && !isGamePaused && Time.timeScale != 0 ) {
			UIInFlightPanel.BroadcastMessage("TouchTap", "tapPause");
		}
	}
	
	private void PlayerDestroyed () {
		cameraMover.SetCurrentPos(4);
		cameraManager.ActiveCamera(2);
	}
	
	private void GameStart () {
		// The first available location becomes the takeoff location; an empty list leaves the
		// current one unchanged.
		if( Global.available_location_list.Length > 0 ) {
			Global.TakeoffLocation = Global.available_location_list[0];
		}
		
		Debug.LogWarning("GameManager STEP 3 => GameStart");
		isGameStarted = true;
		
		Debug.Log( "Send rate: " + PhotonNetwork.sendRate );
		Debug.Log( "Send rate On Serialize: " + PhotonNetwork.sendRateOnSerialize );
		
		if( Global.playOnlineMode ) {
			BroadcastMessage("GameConnect");
			PhotonNetwork.sendRate = GlobalNetwork.sendRate;
			PhotonNetwork.sendRateOnSerialize = GlobalNetwork.sendRateOnSerialize;
			PhotonNetwork.ConnectUsingSettings(gameVersion);
			PhotonNetwork.playerName = GlobalPilotProfile.profileCallsign;
		} else {
			PhotonNetwork.offlineMode = true;
			BroadcastMessage("OnJoinedRoom");
		}
	}
	
	private void GamePause () {
		Debug.Log( "Game Pause" );
		isGamePaused = true;
		
		if( player ) {
			player.BroadcastMessage("GamePause");
		}
	}
	
	private void GameResume () {
		Debug.Log( "Game Resume" );
		isGamePaused = false;
		
		if( player ) {
			player.BroadcastMessage("GameResume");
		}
	}
	
	private void GameStop () {
		GlobalAds.displayFullScreenAd = true;
		
		isGameStarted = false;
		
		Destroy(terrainGameObj);
		
		Resources.UnloadUnusedAssets();
		
		// Offline there is no connection to drop, so the disconnect callback is called directly;
		// online, it runs when Photon reports the disconnect.
		if( PhotonNetwork.offlineMode ) {
			OnDisconnectedFromPhoton();
		} else {
			PhotonNetwork.Disconnect();
		}
	}
	
	private void GameRestart () {
		UIInFlightPanel.BroadcastMessage("resetTouch");
		
		// Destroy Player
		GameObject go = null;
		GameObject go_platform_ruined = null;
		GameObject go_EjectedPilot = null;
		
		GameObject go_Pivot1 = null;
		GameObject go_Pivot2 = null;
		GameObject go_Pivot3 = null;
		
		// PLAYER
		go = GameObject.FindGameObjectWithTag("Player");
		if( go ) {
			GameObject.Destroy(go);
		}
		
		go_platform_ruined = GameObject.FindGameObjectWithTag("PlayerMainRuined");
		if( go_platform_ruined ) {
			GameObject.Destroy(go_platform_ruined);
		}
		
		go_EjectedPilot = GameObject.FindGameObjectWithTag("EjectedPilot");
		if( go_EjectedPilot ) {
			GameObject.Destroy(go_EjectedPilot);
		}
		
		go_Pivot1 = GameObject.FindGameObjectWithTag("CamPivot1");
		if( go_Pivot1 ) {
			GameObject.Destroy(go_Pivot1);
		}
		go_Pivot2 = GameObject.FindGameObjectWithTag("CamPivot2");
		if( go_Pivot2 ) {
			GameObject.Destroy(go_Pivot2);
		}
		go_Pivot3 = GameObject.FindGameObjectWithTag("CamPivot3");
		if( go_Pivot3 ) {
			GameObject.Destroy(go_Pivot3);
		}
		
		// Respawn
		BroadcastMessage("Reset_AIs", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("RestartGameNow");
		
		Global.tailCamMountDelayMode(true);
		
		// Back to chase cam
		cameraManager.ActiveCamera(0);
	}
	
	private void OnDisconnectedFromPhoton () {
		Debug.Log("Disconnected From Photon");
		
		// Skip Splash Screen
		PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
		
		// Check if it's Game Restart
		if( isRestart ) {
			// Restart Scene
			isRestart = false;
			Application.LoadLevel(Application.loadedLevel);
		} else {
			// Endgame
			Application.LoadLevel("session_result");
		}
	}
	
	private void OnConnectionFail () {
		// In offline mode, no failure message is recorded.
		if( !PhotonNetwork.offlineMode ) {
			string temp = Utils.msgConnectionFailed;
			Debug.Log(temp);
			PlayerPrefs.SetString(Utils.keyReturnMessage, temp);
		}
	}
	private void OnPhotonJoinRoomFailed () {
		string temp = Utils.msgFailedToJoinGame;
		Debug.Log(temp);
		PlayerPrefs.SetString(Utils.keyReturnMessage, temp);
		
		PhotonNetwork.Disconnect();
	}
	private void OnPhotonCreateRoomFailed () {
		string temp = Utils.msgFailedToCreateGame;
		Debug.Log(temp);
		PlayerPrefs.SetString(Utils.keyReturnMessage, temp);
		
		PhotonNetwork.Disconnect();
	}
	private void OnFailedToConnectToPhoton (DisconnectCause cause) {
		string temp = Utils.msgFailedToConnect;
		Debug.Log(temp);
		PlayerPrefs.SetString(Utils.keyReturnMessage, temp);
	}
	
	private void ClearedToSpawn ( Transform spawnSpot ) {
		player = Spawn( spawnSpot );
		cameraMover.SetCurrentPos(0);
		
		takeoffClearanceUI.SetActive(false);
	}
	public GameObject Spawn ( Transform spawnSpot ) {
		// Clears the last-crash aircraft name that EjectionSeatManager.CreditEject stores on
		// ejection.
		PlayerPrefs.SetString(GlobalKey.lastCrashAircraftName, string.Empty);
		
		// The network prefab name is the player aircraft name plus _network, in group 0, with the
		// spawn spot's name passed as instantiation data.
		return PhotonNetwork.Instantiate(Global.PlayerAircraftName + "_network", spawnSpot.position, spawnSpot.rotation, 0, new object[]{spawnSpot.name});
	}
	
	private void TouchTap ( string source ) {
		
		// tapCenter is broadcast back as AccelerometerCalibrate, which this component's own
		// handler forwards to the player.
		if( source == "tapCenter" ) {
			BroadcastMessage("AccelerometerCalibrate");
		}
	}
	
	private void AccelerometerCalibrate () {
		if( player ) {
			player.BroadcastMessage("AccelerometerCalibrate");
		}
	}
}
