/*
 * Drives mission 6's dialogue through Unity messaging: each event replaces texts with a fresh
 * array sized to its lines and passes it upward to showTexts. Events arrive by method name, so
 * these names must match what the senders use. MissionStart is a coroutine that holds its briefing
 * back three seconds. MissionCompleted requests UnlockMission with 7, the next mission's number.
 */
using UnityEngine;

public class Mission6 : MonoBehaviour
{
	private string[] texts ;

	System.Collections.IEnumerator MissionStart ()
	{
		yield return new WaitForSeconds(3f);
		texts = new string[6];	

		texts[0] = "Welcome to Mission #6.";
		texts[1] = "After this Tet offensive, Vietcong troop \n withdrew into the jungles south of Saigon, \n and established a strong hold there.";
		texts[2] = "This is a chance for us to concentrate fire power \n to take down as many enemy as possible." ;
		texts[3] = "So be ready to fire whatever you got.";
		texts[4] = "...........You're cleared for take-off.";
		texts[5] = "Roger. Let's go!";

		SendMessageUpwards("showTexts", texts);
	}
	

	void WaypointFinish (int wayPointIndex)
	{
		// When this comes from MissionManager.WaypointCompleted, index 1 means the first waypoint
		// was just finished and 2 the second; other indices fall through silently.
		switch (wayPointIndex) 
		{
		case 1:
			texts = new string[7];	
			
			texts[0] = "HQ, the scout heli spots many enemy bunkers. Over!";
			texts[1] = "......................................";
			texts[2] = "Roger, you have two airforce F-100Ds circle overhead.";
			texts[3] = "We need high explosive bombs to destroy these bunkers." ;
			texts[4] = "They will need you mark those bunkers with colored smokes. Over";
			texts[5] = "..................";
			texts[6] = "Roger HQ, we're holding positions. Over!";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[2];	
			texts[0] = "HQ, all enemy bunkers are destroyed and we're low on fuel. Over!";
			texts[1] = "Roger that. Good jobs, cleared for RTB.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		}
	}

	void MissionCompleted ()
	{
		texts = new string[1];			
		texts[0] = "Mission #6 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 7);
	}

	void MissionFailed ()
	{
		texts = new string[2];	
		
		texts[0] = "Player helicopter destroyed.";
		texts[1] = "Mission failed!";
		
		SendMessageUpwards("showTexts", texts);
	}
	
	/// <summary>
	/// Attaching and releasing the hoist each send one WaypointCompleted message, so a full
	/// attach-and-release cycle reports two completions.
	/// </summary>
	void HoistAttached()
	{
		BroadcastMessage("WaypointCompleted");
	}
	
	void HoistReleased()
	{
		BroadcastMessage("WaypointCompleted");
	}
}
