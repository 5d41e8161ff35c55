/*
 * Provides mission 9's dialogue with no AI aircraft to manage. It sends a briefing three seconds
 * after MissionStart, lines for waypoint indices 1 to 4, a random call-out on each
 * SimDamageDestroyed, and a completion line that also asks for mission 10 to be unlocked. Lines
 * travel upward by message, as arrays to showTexts or as single strings to showText. The hoist
 * handlers turn hoist events into WaypointCompleted broadcasts to this object and its children.
 */
using UnityEngine;

public class Mission9 : MonoBehaviour
{
	private string[] texts ;
	
	void Start()
	{
		
	}
	
	System.Collections.IEnumerator MissionStart ()
	{
		yield return new WaitForSeconds(3f);
		// The briefing array is only allocated after the wait, so during those three seconds texts
		// still holds its previous contents, or null.
		texts = new string[7];	
		
		texts[0] = "Welcome to Mission #9.";
		texts[1] = "The U.S.A.F is now bombing North VietNam\nto disrupt its support for the VietCong." ;
		texts[2] = "They intercept our bombers with Soviet built MIGs.";
		texts[3] = "We need to take those MIGs down as many possible.";
		texts[4] = "Come back to base for rearm your aircraft.";
		texts[5] = "Your callsign is FALCON ONE. Over!";
		texts[6] = "Roger HQ, FALCON ONE on its way.";

		SendMessageUpwards("showTexts", texts);
	}

	void WaypointFinish (int wayPointIndex)
	{
		switch (wayPointIndex) 
		{
		case 1:
			texts = new string[4];	
			
			texts[0] = "Target splashed, MIG going down in flame.";
			texts[1] = "Good job!";
			texts[2] = "...................";
			texts[3] = "We have two bogies coming in hot.\nTake them down!" ;
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[3];	
			texts[0] = "Contacting MIGs.";
			texts[1] = "They're coming in hot.";
			texts[2] = "Show no mercy FALCON ONE.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 3:
			texts = new string[3];	
			texts[0] = "Good job FALCON ONE.";
			texts[1] = "You're clear for RTB.";
			texts[2] = "...................";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 4:
			texts = new string[2];	
			texts[0] = "FALCONE ONE, cleared to land.";
			texts[1] = "Roger, cleared to land, FALCON ONE." ;

			SendMessageUpwards("showTexts", texts);
			break;
		}
	}

	void SimDamageDestroyed (GameObject go)
	{
		// The exclusive integer upper bound of 6 gives five equally likely messages, one per case.
		switch (Random.Range (1, 6))
		{
		case 1:
			SendMessageUpwards("showText", "Splash!");
			break;
		case 2:
			SendMessageUpwards("showText", "Bogie downed!");
			break;
		case 3:
			SendMessageUpwards("showText", "MIG destroyed!");
			break;
		case 4:
			SendMessageUpwards("showText", "Boom!");
			break;
		case 5:
			SendMessageUpwards("showText", "Nice shot!");
			break;
		}
		
	}

	/// <summary>
	/// The completion line goes out before the unlock request. If MissionLoader.UnlockMission
	/// receives that request, it waits one second before its own notice, so the two texts do not
	/// arrive together.
	/// </summary>
	void MissionCompleted ()
	{
		
		texts = new string[1];			
		texts[0] = "Mission #9 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 10);
	}
	

	void MissionFailed ()
	{
		texts = new string[2];	
		
		texts[0] = "Player aircraft destroyed.";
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
