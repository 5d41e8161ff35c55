/*
 * Tracks waypoint progress, keeping only the current waypoint active; each WaypointCompleted
 * message disables it and advances. Past the last waypoint it stops the player's engine, shows the
 * end-game UI and broadcasts MissionCompleted; otherwise it broadcasts WaypointFinish with the new
 * index. Both player loss and the timed MissionEnded move the UI camera to position 4 and
 * broadcast MissionFailed.
 */
using UnityEngine;
using System.Collections;

public class MissionManager : MonoBehaviour {
	public WayPoint[] wayPoints;
	public int currentWP = 0;
	public CameraMover uiCam;

	private GameObject uiControlInflightEndGame;
	private GameObject player;

	void Start ()
	{
		uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>();
		uiControlInflightEndGame = GameObject.FindGameObjectWithTag("uiControlInflightEndGame");
		uiControlInflightEndGame.SetActive(false);

		if (wayPoints.Length == 0) 
		{
			return;
		} 
		else
		{
			foreach (WayPoint wayPoint in wayPoints) 
			{
				wayPoint.gameObject.SetActive(false);
			}
			wayPoints[currentWP].gameObject.SetActive(true);
		}
	}

	void Update ()
	{
		// Searches again every frame until a player is found; a destroyed player also tests as
		// null, so a respawned one is picked up.
		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
		}
	}
	
	void WaypointCompleted ()
	{
		wayPoints[currentWP].gameObject.SetActive(false);
		// Example with three waypoints: the first two completions move currentWP to 1 and 2 and
		// send WaypointFinish(1) and (2). The third makes it 3, equal to Length, which ends the
		// mission.
		currentWP++;
		if (currentWP < wayPoints.Length) 
		{
			wayPoints[currentWP].gameObject.SetActive(true);
			BroadcastMessage("WaypointFinish", currentWP);
		}
		else // End game
		{
			if (player)
			{
				player.BroadcastMessage("EngineOff");
			}

			if (uiControlInflightEndGame)
			{
				uiControlInflightEndGame.SetActive(true);
			}
			
			BroadcastMessage("MissionCompleted");
		}
			
	}
		
	void PlayerDestroyed ()
	{
		uiCam.SetCurrentPos(4);
		BroadcastMessage("MissionFailed", SendMessageOptions.DontRequireReceiver);
	}
	
	System.Collections.IEnumerator MissionEnded ()
	{
		yield return new WaitForSeconds(10f);
		uiCam.SetCurrentPos(4);
		
		BroadcastMessage("MissionFailed");

		if (player)
		{
			player.BroadcastMessage("EngineOff");
		}
		
		if (player)
		{
			player.BroadcastMessage("StartAutoPilot");
		}
	}
}
