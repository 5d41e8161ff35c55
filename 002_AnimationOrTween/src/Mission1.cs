/*
 * Scripts the first helicopter transport mission through Unity messages. It hides its fighter,
 * helicopter and troop groups until MissionStart, shows briefing and progress lines by sending
 * showTexts up the hierarchy, and reacts to waypoint, transport and outcome events. Completing the
 * mission sends UnlockMission with 2.
 */
using UnityEngine;
using System.Collections;

public class Mission1 : MonoBehaviour 
{
	public GameObject Fighters;
	public GameObject Helis;
	public GameObject Troops;
	
	string[] texts;
	
	void Awake()
	{
		// Awake hides the three groups before any Start runs, so none of them is active before the
		// briefing.
		Fighters.SetActive(false);
		Helis.SetActive(false);
		Troops.SetActive(false);
	}
	
	IEnumerator MissionStart () 
	{
		yield return new WaitForSeconds(3.0f);
		
        // Building a new array for each message leaves any array already passed to showTexts
        // unchanged.
        texts = new string[8];
        texts[0] = "This HQ, welcome to your first mission.";
        texts[1] = "Our convoy was attacked by the VCs.\nThey are requesting for reinforcement.";
        texts[2] = "Follow the red arrow to the carrier.\nPick and bring more grunts into the battle.";
        texts[3] = "Watch out for enemy fires. ";
        texts[4] = "An UH-1B Gunship will follow you for protection.";
        texts[5] = "Keep an eye on him and also the traffics as well. Over";
        texts[6] = ".................";
        texts[7] = "Roger! let's go!";
        SendMessageUpwards("showTexts", texts);
        
        // The groups appear one second apart, starting right after the briefing is sent.
        Fighters.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        Helis.SetActive(true);	
        yield return new WaitForSeconds(1.0f);
        Troops.SetActive(true);
	}
	
	void WaypointFinish(int wayPointIndex) 
	{
		
		// Only waypoints 1 and 2 have lines; any other index shows nothing.
		switch (wayPointIndex) 
		{
			case 1:
				texts = new string[4];
		        texts[0] = "Touched down.";
		        texts[1] = "Loading troop.";
		        texts[2] = "Be aware of heavy load.";
		        texts[3] = "We don't want to be shot down in this area.";
		        SendMessageUpwards("showTexts", texts);
				break;
			case 2:
				texts = new string[2];
		        texts[0] = "Touch downed on Landing Zone.";
		        texts[1] = "Troop deployed. Clear for Return To Base.";
		        SendMessageUpwards("showTexts", texts);
				break;	    
		}	
	}
	
    void MissionCompleted()
    {
        texts = new string[1];
        texts[0] = "Mission #1 completed.";
        SendMessageUpwards("showTexts", texts);
        // Unlocks the next mission number.
        SendMessageUpwards("UnlockMission", 2);
    }
    
    void MissionFailed()
    {
        texts = new string[2];
        texts[0] = "Player is killed.";
        texts[1] = "Mission failed!";
        SendMessageUpwards("showTexts", texts);
    }
    
	void TransportableFulled() 
	{
		texts = new string[2];
        texts[0] = "Troop on board.";
        texts[1] = "Now head to the LZ.";
        SendMessageUpwards("showTexts", texts);
	}
	
	void TransportableEmptied()
	{
		texts = new string[2];
        texts[0] = "Troop unloaded.";
        texts[1] = "Fly home baby!";
        SendMessageUpwards("showTexts", texts);
	}
}
