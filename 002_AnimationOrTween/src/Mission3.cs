/*
 * Scripts the single-trip mission of slinging a downed helicopter home. A briefing appears three
 * seconds after MissionStart, lines play for waypoints 1 to 4, and hoist attach and release events
 * broadcast WaypointCompleted. Completion unlocks mission 4.
 */
using UnityEngine;
using System.Collections;

public class Mission3 : MonoBehaviour 
{
	string[] texts;
	
	IEnumerator MissionStart () 
	{
		yield return new WaitForSeconds(3.0f);
		
        texts = new string[5];
        texts[0] = "Welcome to Mission #3.";
        texts[1] = "A Huey was down near by the firebase.";
        texts[2] = "It is still in repairable condition.";
        texts[3] = "We need you to bring it home.";
        texts[4] = "All clear, let's go!";
        SendMessageUpwards("showTexts", texts);
	}
	
	void WaypointFinish(int wayPointIndex) 
	{
		switch (wayPointIndex) 
		{
			// Same four steps as Mission2's first trip, run once; indexes above 4 show nothing.
			case 1:
				texts = new string[2];
		        texts[0] = "Approaching.";
		        texts[1] = "Hover on top until equipment is secured.";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 2:
				texts = new string[2];
		        texts[0] = "Sling attached and secured.";
		        texts[1] = "Ready for lift off, enroute to drop zone.";
		        SendMessageUpwards("showTexts", texts);
				break;	
			case 3:
				texts = new string[1];
		        texts[0] = "Drop equipment nearby the marker";
		        SendMessageUpwards("showTexts", texts);
				break;	  
			case 4:
				texts = new string[1];
		        texts[0] = "Equipment dropped!";
	   		    SendMessageUpwards("showTexts", texts);
				break;	  											  				
		}	
	}
	
    void MissionCompleted()
    {
        texts = new string[1];
        texts[0] = "Mission #3 completed succesfully.";
        SendMessageUpwards("showTexts", texts);
        SendMessageUpwards("UnlockMission", 4);
    }
    
    /// <summary>
    /// Failure only shows text and unlocks nothing.
    /// </summary>
    void MissionFailed()
    {
        texts = new string[2];
        texts[0] = "Player is killed!";
        texts[1] = "Mission failed!";
        SendMessageUpwards("showTexts", texts);
    }
    
	void HoistAttached()
	{
		BroadcastMessage("WaypointCompleted");
	}
	
	void HoistReleased()
	{
		BroadcastMessage("WaypointCompleted");
	}
}
