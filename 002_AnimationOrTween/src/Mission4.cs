/*
 * Scripts the river patrol mission. A second gunship starts hidden and joins at waypoint 2, along
 * with the longest exchange of radio lines; the other waypoints show their own lines through
 * showTexts. The briefing appears three seconds after MissionStart, hoist events broadcast
 * WaypointCompleted, and completion unlocks mission 5.
 */
using UnityEngine;
using System.Collections;

public class Mission4 : MonoBehaviour 
{
	public GameObject secondGunship;
	string[] texts;
	
	void Start()
	{
		// Stays hidden until waypoint 2 activates it; secondGunship must be assigned, or Start
		// throws.
		secondGunship.SetActive(false);
	}
	
	IEnumerator MissionStart () 
	{
		yield return new WaitForSeconds(3.0f);
		
        texts = new string[7];
        texts[0] = "Welcome to Mission #4.";
        texts[1] = "We will patrol up and down the river.";
        texts[2] = "VCs usually use this river for transporting weapons into Saigon";
        texts[3] = "Be aware of civillian traffics as well. ";
        texts[4] = "We don't want to kill innocent people.";
        texts[5] = "Only attack hostile boats.";
        texts[6] = "All clear, let's go!";
        SendMessageUpwards("showTexts", texts);
	}

	void WaypointFinish(int wayPointIndex) 
	{
		switch (wayPointIndex) 
		{
			case 1:
		        texts = new string[4];
		        texts[0] = "Turn for the next waypoint.";
		        texts[1] = "Not much boat traffics today...........";
		        texts[2] = "Wait a minute, I spot some right ahead,";
		        texts[3] = "Let's check them out.";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 2:
				// Activated before the lines are sent; reaching waypoint 2 again only repeats the
				// text, because SetActive(true) on an active object changes nothing.
				secondGunship.SetActive(true);
		        // Ten lines, and every index from 0 to 9 is filled, so no null entry reaches
		        // showTexts.
		        texts = new string[10];
		        texts[0] = "HQ, We're reporting heavy enemy contact.";
		        texts[1] = "Look like they're preparing for something.";
		        texts[2] = "......................................";
		        texts[3] = "This is HQ, we've got report from the ARVN.";
		        texts[4] = "VCs captured a village close to your position last night.";
		        texts[5] = "Local ARVN is now requesting for Close-Air-Support. Over!";
		        texts[6] = "..................";
		        texts[7] = "Roger HQ, we're heading for the village right now, Over.";
		        texts[8] = "..................";
		        texts[9] = "We send another Huey Gunship to help you guys out, Over!";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 3:
				texts = new string[1];
		        texts[0] = "Approaching target, arrive in 30 seconds.";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 4:
		        // Eleven lines, indexes 0 to 10.
		        texts = new string[11];
		        texts[0] = "Enemy withdrawing into the jungle.";
		        texts[1] = "Let's chase them up.";
		        texts[2] = "......................";
		        texts[3] = "......................";
		        texts[4] = "This HQ, the situation is in control now.";
		        texts[5] = "Return to base. Over!";
		        texts[6] = "......................";
		        texts[7] = "Roger HQ, we're continue receiving fires. Over!";		        	        
		        texts[8] = "......................";
		        texts[9] = "You're cleared to engage enemy on the way home. Over!";		        
		        texts[10] = "Roger!";		        
		        SendMessageUpwards("showTexts", texts);
				break;				
		}	
	}
	
    void MissionCompleted()
    {
        texts = new string[1];
        texts[0] = "Mission #4 completed succesfully.";
        SendMessageUpwards("showTexts", texts);
        SendMessageUpwards("UnlockMission", 5);
     }
    
    void MissionFailed()
    {
        texts = new string[2];
        texts[0] = "Player helicopter destroyed.";
        texts[1] = "Mission failed!";
        SendMessageUpwards("showTexts", texts);
    }
    
	void HoistAttached()
	{
		// Hoist events are passed on as WaypointCompleted to this object and its children, with
		// the default RequireReceiver option.
		BroadcastMessage("WaypointCompleted");
	}
	
	void HoistReleased()
	{
		BroadcastMessage("WaypointCompleted");
	}
}
