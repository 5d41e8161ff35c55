/*
 * Runs mission 8's radio script and hands an AI spotter aircraft from one waypoint group to the
 * next as the player progresses. The shared texts array is refilled for each event and passed to
 * showTexts on this object or a parent. Single cheers go to showText when SimDamageDestroyed
 * reports a kill. WaypointFinish with index 2 moves the aircraft from group 1 to group 2, and
 * index 4 moves it to group 3, while 1 and 3 only add dialogue. MissionCompleted asks for mission
 * 9 to be unlocked.
 */
using UnityEngine;

public class Mission8 : MonoBehaviour
{
	public AI_FixedWing_Aircraft AI_BirdDog;

	public Transform AI_WP_Group_1;
	public Transform AI_WP_Group_2;
	public Transform AI_WP_Group_3;

	private string[] texts ;

	/// <summary>
	/// Only the first group starts enabled; later groups are enabled by WaypointFinish.
	/// </summary>
	void Start()
	{
		AI_WP_Group_1.gameObject.SetActive(true);
		AI_WP_Group_2.gameObject.SetActive(false);
		AI_WP_Group_3.gameObject.SetActive(false);
	}

	System.Collections.IEnumerator MissionStart ()
	{
		yield return new WaitForSeconds(3f);
		texts = new string[7];	
		
		texts[0] = "Welcome to Mission #8.";
		texts[1] = "Our men report contacts with NVA heavy tanks on the trail.";
		texts[2] = "They request immediate CLOSE AIR SUPPORT\nwith high explosive bombs." ;
		texts[3] = "We must take those tanks out ASAP. Over!";
		texts[4] = "Your callsign is EAGLE STRIKE.\n An O-1 will help you spot targets. Over!";
		texts[5] = "For rearm and repair, park your aircraft at the refuel area.";
		texts[6] = "Roger HQ! Bombs are on the way.";
		
		SendMessageUpwards("showTexts", texts);
	}
	
	void WaypointFinish (int wayPointIndex)
	{
		// Each case sizes a new array to exactly its line count, so showTexts receives no trailing
		// null entries.
		switch (wayPointIndex) 
		{
		case 1:
			texts = new string[4];	
			
			texts[0] = "FAC, this is EAGLE STRIKE, do you copy?";
			texts[1] = "Roger EAGLE STRIKE, keep it high and dry.\n Attack when you see my smokes. Over!";
			texts[2] = "...................";
			texts[3] = "Roger FAC, EAGLE STRIKE holding position.\n Attack when see your smokes. Over!";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[3];	
			texts[0] = "Nice hits, EAGLE STRIKE, you saved the day buddy.";
			texts[1] = "We have another CLOSE AIR request nearby.\nFollow me over!";
			texts[2] = "Roger FAC, I'll follow you.";
			
			SendMessageUpwards("showTexts", texts);
			
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(true);
			AI_WP_Group_3.gameObject.SetActive(false);
			// The target is set after the groups are toggled, so it points at the group just
			// enabled.
			AI_BirdDog.tTarget = AI_WP_Group_2.transform;
			break;
		case 3:
			texts = new string[3];	
			
			texts[0] = "EAGLE, this is FAC, \nAttack when you see smoke and me in sight. Over!";
			texts[1] = "Roger FAC, got you in sight.\n Wait for smokes. Over!";
			texts[2] = "...................";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 4:
			texts = new string[2];		
			texts[0] = "EAGLE STRIKE, it's FAC.\n We're done for the day. RTB, Over!";
			texts[1] = "Roger FAC, Return To Base. Over!";
			
			SendMessageUpwards("showTexts", texts);
			
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(false);
			AI_WP_Group_3.gameObject.SetActive(true);
			AI_BirdDog.tTarget = AI_WP_Group_3.transform;
			break;
		}
	}
	
	void SimDamageDestroyed (GameObject go)
	{
		// Random.Range(1, 6) with ints yields 1 through 5 with equal odds, so every value lands on
		// one of the cases below.
		switch (Random.Range (1, 6))
		{
		case 1:
			SendMessageUpwards("showText", "Good hits!");
			break;
		case 2:
			SendMessageUpwards("showText", "Nice job!");
			break;
		case 3:
			SendMessageUpwards("showText", "Burn, baby burn!");
			break;
		case 4:
			SendMessageUpwards("showText", "Tank destroyed!");
			break;
		case 5:
			SendMessageUpwards("showText", "Go to hell VC!");
			break;
		}
		
	}
	
	void MissionCompleted ()
	{
		texts = new string[1];			
		texts[0] = "Mission #8 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 9);
	}
	
	/// <summary>
	/// Uses the default message option, so a missing showTexts receiver logs an error rather than
	/// passing silently.
	/// </summary>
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
