/*
 * Runs the two-trip sling-load mission, in which the same four waypoint steps (approach, attach,
 * carry, drop) happen twice, as 1 to 4 and then 5 to 8. Each step shows its lines through
 * showTexts. Hoist attach and release events move the waypoints forward by broadcasting
 * WaypointCompleted, and completion unlocks mission 3.
 */
using UnityEngine;
using System.Collections;

public class Mission2 : MonoBehaviour 
{
	string[] texts;
	
	IEnumerator MissionStart () 
	{
		yield return new WaitForSeconds(3.0f);
		
        texts = new string[5];
        texts[0] = "Welcome to Mission #2.";
        texts[1] = "We are building a new firebase North of BienHoa.";
        texts[2] = "They need us to sling a heavy howitzer and a truck in.";
        texts[3] = "Our first waypoint is the pickup location.";
        texts[4] = "Let's rock baby!";
        SendMessageUpwards("showTexts", texts);
	}
	
	void WaypointFinish(int wayPointIndex) 
	{
		switch (wayPointIndex) 
		{
			// Paired cases share their text: waypoint 5 repeats 1, 6 repeats 2, and so on.
			case 1: case 5:
				texts = new string[2];
		        texts[0] = "Approaching.";
		        texts[1] = "Hover on top until equipment is secured.";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 2: case 6:
				texts = new string[2];
		        texts[0] = "Sling attached and secured.";
		        texts[1] = "Ready for lift off, enroute to drop zone.";
		        SendMessageUpwards("showTexts", texts);
				break;	
			case 3: case 7:
				texts = new string[1];
		        texts[0] = "Drop equipment nearby the marker";
		        SendMessageUpwards("showTexts", texts);
				break;	  
			case 4: case 8:
				texts = new string[2];
		        texts[0] = "Equipment dropped!";
	        	// Only the last drop, waypoint 8, says the job is done; waypoint 4 sends the
	        	// player back for the second load.
	        	if (wayPointIndex == 8) 
	        	{
			        texts[1] = "We're done. Return to base.";
				}
				else 
				{
			        texts[1] = "Fly back to the pickup location for another one.";
				}
	   		    SendMessageUpwards("showTexts", texts);
				break;	  											  				
		}	
	}
	
    void MissionCompleted()
    {
        texts = new string[1];
        texts[0] = "Mission #2 completed succesfully.";
        SendMessageUpwards("showTexts", texts);
        SendMessageUpwards("UnlockMission", 3);
    }
    
    void MissionFailed()
    {
        texts = new string[2];
        texts[0] = "Player is killed!";
        texts[1] = "Mission failed!";
        SendMessageUpwards("showTexts", texts);
    }
    
	/// <summary>
	/// Each hoist event moves the waypoint sequence forward by one step through WaypointCompleted.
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
