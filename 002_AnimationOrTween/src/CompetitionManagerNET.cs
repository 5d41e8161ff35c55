/*
 * Runs a networked race as a chain of timed phases driven by InvokeRepeating and stopped by
 * CancelInvoke with the same method name. Start turns it on when the saved competition-mode
 * setting is 1 and polls each second for the tagged player. Once the player is found, it waits for
 * opponents, and the master client shows the race-start tap control. A tap starts a countdown that
 * the master client sends to every client by RPC, and at zero the master client calls RaceStart
 * everywhere to place each player at the start point.
 */
using UnityEngine;

public class CompetitionManagerNET : Photon.MonoBehaviour {

	public Transform startPoint;
	public bool isActive;
	public bool isStarted;
	public GameObject player;
	public GameObject tapRaceStart;
	/// <summary>
	/// Seconds left before the start, so 30 makes 29 the first value shown.
	/// </summary>
	int RaceStartCountDown = 30;

	// Use this for initialization
	void Start () {
		if( PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1) {
			isActive = true;
		}
		if( isActive) {
			Debug.Log("Competition phase 0: Wait for player.");
			// The first check runs 3 seconds after Start, then once a second.
			InvokeRepeating("Phase0_WaitingForPlayer", 3, 1);
		}
	}
	
	void Phase0_WaitingForPlayer() {
		// While no Player-tagged object exists, the phase keeps polling; it advances only on a
		// later tick after the player is found.
		if( player == null) {
			player = GameObject.FindGameObjectWithTag("Player");
			return;
		}
		if( PhotonNetwork.isMasterClient) {
		}
		CancelInvoke("Phase0_WaitingForPlayer");
		SendMessageUpwards("showText", "..............Waiting for opponents...........");
		InvokeRepeating("Phase1_WaitingForOpponent", 0, 1);
	}

	void Phase1_WaitingForOpponent() {
		if( PhotonNetwork.isMasterClient) {
			// Only the master client sees the start control, so normally only it reaches the start
			// path in TouchTap.
			tapRaceStart.SetActive( true);
		}
	}

	void TouchTap(string source) {
		if( source == "tapRaceStart") {
			// A repeated tap must not schedule a second countdown.
			if( isStarted) {return;}
			CancelInvoke("Phase1_WaitingForOpponent");
			isStarted = true;
			InvokeRepeating("Phase2_RaceReady", 1, 1);
			tapRaceStart.SetActive( false);
		}
	}

	void Phase2_RaceReady() {
		// Only the master client sends the new value, and its CountDown RPC then overwrites the
		// counter on every client, the master included.
		RaceStartCountDown--;
		if( PhotonNetwork.isMasterClient) {
			photonView.RPC("CountDown", PhotonTargets.All, RaceStartCountDown);
			// With fewer than 10 seconds left, the room is hidden and closed so new players can no
			// longer find or join it.
			if( RaceStartCountDown<10) {
				PhotonNetwork.room.visible = false;
				PhotonNetwork.room.open = false;
			}
		}
		if( RaceStartCountDown <= 0) {
			CancelInvoke("Phase2_RaceReady");
			if( PhotonNetwork.isMasterClient) {
				photonView.RPC("RaceStart", PhotonTargets.All);
			}
		}
	}

	[RPC]
	void CountDown( int counter) {
		RaceStartCountDown = counter;
		SendMessageUpwards("showText", "Race starts in " + counter);
	}

	[RPC]
	void RaceStart() {
		CancelInvoke("Phase1_WaitingForOpponent");
		isStarted = true;
		// Offsets each player by 20 units per player ID on world x and z, so ID 2 starts at +40,
		// +40 from the start point and players do not overlap.
		float scatter = PhotonNetwork.player.ID*20;
		startPoint = GameObject.FindGameObjectWithTag("wpStartPoint").transform;
		player.transform.position = new Vector3(startPoint.position.x + scatter,
		                                        startPoint.position.y,
		                                        startPoint.position.z + scatter);
		player.transform.rotation = startPoint.rotation;
		// Launches the player at 35 units per second along the start point's facing.
		player.rigidbody.velocity = 35* player.transform.forward;
	}

	void TurnPointReached( int index) {
		// Other players see this player's name in the message, while the local player gets the
		// shorter text.
		photonView.RPC("RPC_TurnPointReached", PhotonTargets.Others, PhotonNetwork.player.name + " has completed task#" + index);
		SendMessageUpwards("showText", "Completed task#" + index);
	}

	[RPC]
	void RPC_TurnPointReached(string text) {
		SendMessageUpwards("showText", text);		
	}

	void RaceFinished() {
		photonView.RPC("RPC_RaceFinished", PhotonTargets.Others, PhotonNetwork.player.name + " has finished the race.");
		SendMessageUpwards("showText", "Race finished!");
	}

	[RPC]
	void RPC_RaceFinished(string text) {
		SendMessageUpwards("showText", text);
	}
}
