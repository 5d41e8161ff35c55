/*
 * Supplies a mission's radio dialogue: each handler fills the shared texts array with the lines
 * for one moment and sends them with SendMessageUpwards to any showTexts receiver on this object
 * or its parents. MissionStart waits three seconds before its briefing. WaypointFinish speaks per
 * waypoint index, and MissionCompleted also asks for mission 6 to be unlocked. The hoist handlers
 * feed back into waypoint progress by broadcasting WaypointCompleted to this object and its
 * children.
 */
using UnityEngine;

public class Mission5 : MonoBehaviour
{
	private string[] texts ;
	
	System.Collections.IEnumerator MissionStart ()
	{
		yield return new WaitForSeconds(3f);
		texts = new string[5];	

		texts[0] = "Welcome to Mission #5.";
		texts[1] = "During the Tet holiday, the Vietcong \n has captured many provinces and cities.";
		texts[2] = "They are now controlling the Saigon bridge,\n connects between Saigon and BienHoa." ;
		texts[3] = "We need to take them out immediately. Over!";
		texts[4] = "Roger. Let's go!";

		SendMessageUpwards("showTexts", texts);
	}
	

	void WaypointFinish (int wayPointIndex)
	{
		// Only indices 1 and 2 have lines; any other index sends nothing.
		switch (wayPointIndex) 
		{
		case 1:
			texts = new string[4];	
			
			texts[0] = "This HQ, enemy is now attacking another bridge nearby.";
			texts[1] = "Our men need your support immediately. Over!";
			texts[2] = "...................";
			texts[3] = "Roger that, we're coming in hot. Over!";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[2];	
			texts[0] = "HQ, the bridge is now under our control. Over!";
			texts[1] = "Roger that. Good jobs, clear for RTB.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		}
	}

	void MissionCompleted ()
	{
		texts = new string[1];			
		texts[0] = "Mission #5 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 6);
	}

	void MissionFailed ()
	{
		texts = new string[2];	
		
		texts[0] = "Player helicopter destroyed.";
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
