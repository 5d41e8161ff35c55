/*
 * Drives the bomber-escort mission through text. A briefing appears three seconds after
 * MissionStart, radio lines play at waypoints 1 to 4, and a line is shown each time a destroyed
 * object is reported. Losing either B-52 shows a failure line, and any other kill shows one of
 * five random calls. Hoist events become WaypointCompleted messages for this object and its
 * children.
 */
using UnityEngine;
using System.Collections;

public class Mission10 : MonoBehaviour 
{
	string[] texts;
	
	// Use this for initialization
	void Start () 
	{
	}

	
	IEnumerator MissionStart () 
	{
		yield return new WaitForSeconds(3.0f);

        texts = new string[7];
        texts[0] = "Welcome to Mission #10.";
        texts[1] = "The U.S.A.F is now bombing Hanoi,\n the capital of North Vietnam.";
        texts[2] = "You will escort B-52 bombers to their targets.";
        texts[3] = "The mission will fail\nif one of the B-52 is shot down.";
        texts[4] = "Be aware of the NVPAF new Mig-21s\nequipped with heat-seek missiles.";
        texts[5] = "Your callsign is SHOWTIME.\nB-52 formation callsign is ROSE";
        texts[6] = "Good luck!";
        SendMessageUpwards("showTexts", texts);
    }
    
    void WaypointFinish(int wayPointIndex) 
	{
		switch (wayPointIndex) 
		{
			case 1:
		        texts = new string[4];
		        texts[0] = "ROSE lead, this is SHOWTIME,\nwe have you insight. Over!";
		        texts[1] = "Roger SHOWTIME, keep your radar on.";
		        texts[2] = "Keep scanning the horizon for bogies. Over!";
		        texts[3] = "Roger ROSE lead, will keep an eye on you guys. Over!";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 2:
		        texts = new string[3];
		        texts[0] = "Enemy downed in flame!";
		        texts[1] = "Good job SHOWTIME.";
		        texts[2] = "Keep it up!";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 3:
		        texts = new string[3];
		        texts[0] = "Good show, SHOWTIME.";
		        texts[1] = "We have more bogies coming.";
		        texts[2] = "...................";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 4:
		        texts = new string[2];
		        texts[0] = "SHOWTIME, good job!\n Return to base!";
		        texts[1] = "Roger HQ, RTB.";
		        SendMessageUpwards("showTexts", texts);
				break;
			
		}	
	}
	
	void SimDamageDestroyed (GameObject go)
	{
		// Names are matched exactly; a bomber object with any other name falls through to the kill
		// calls.
		if (go.name == "AI_B-52_lead" ||
			go.name == "AI_B-52_wing")
		{
	       // This branch only shows text; no MissionFailed message is sent from here.
	       SendMessageUpwards("showText", "B-52 shot downed!.........\nMission failed!");	
	    }
	    else
	    {
	    	// Random.Range with int bounds excludes the maximum, so this returns 1 to 5 and every
	    	// value has a case.
	    	switch (Random.Range(1, 6) )
	    	{
	    		case 1: SendMessageUpwards("showText", "Splash!"); break;
	    		case 2: SendMessageUpwards("showText", "Bogie downed!"); break;
	    		case 3: SendMessageUpwards("showText", "MIG destroyed!"); break;
	    		case 4: SendMessageUpwards("showText", "Boom!"); break;
	    		case 5: SendMessageUpwards("showText", "Nice shot!"); break;
	    	}		    	
	    }
	}
	
	/// <summary>
	/// Unlike the other missions, completion sends no UnlockMission message.
	/// </summary>
	void MissionCompleted()
    {
        texts = new string[1];
        texts[0] = "Mission #10 completed succesfully.";
        SendMessageUpwards("showTexts", texts);
    }
    
    void MissionFailed()
    {
    }
    
	void HoistAttached()
	{
		// Sent with the default options, so some component in this object or its children must
		// handle WaypointCompleted, or Unity logs an error.
		BroadcastMessage("WaypointCompleted");
	}
	
	void HoistReleased()
	{
		BroadcastMessage("WaypointCompleted");
	}
}
