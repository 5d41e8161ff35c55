/*
 * Scripts mission 7's dialogue and also steers an AI spotter aircraft between three waypoint
 * groups. Start leaves only group 1 active. WaypointFinish 2 switches to group 2 and 4 switches to
 * group 3, each time pointing AI_BirdDog's tTarget at the newly active group, while indices 1 and
 * 3 only talk. Each destroyed target reported through SimDamageDestroyed gets a random one-line
 * cheer via showText. MissionCompleted requests unlocking mission 8, and all multi-line dialogue
 * goes upward to showTexts through the shared texts array.
 */
using UnityEngine;

public class Mission7 : MonoBehaviour
{
	public AI_FixedWing_Aircraft AI_BirdDog;
	public Transform AI_WP_Group_1;
	public Transform AI_WP_Group_2;
	public Transform AI_WP_Group_3;
	
	private string[] texts ;
	
	/// <summary>
	/// Requires all three group fields to be assigned; only group 1 starts enabled, and
	/// WaypointFinish enables the later ones.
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
		texts = new string[5];	

		texts[0] = "Welcome to Mission #7.";
		texts[1] = "Our RECON team has found many NVA trucks \nCarrying supplies for the Viet Cong along the Ho Chi Minh trail.";
		texts[2] = "We need to destroy them as many as possible. \nAn O-1 Bird Dog will mark those trucks for you with pink smokes.";
		texts[3] = "Destroy them with your 20mm cannons, rockets and bombs. Over!";
		texts[4] = "Your callsign is SANDY, and the O-1 is FAC. You're clear for takeoff!";

		SendMessageUpwards("showTexts", texts);
	}
	

	void WaypointFinish (int wayPointIndex)
	{
		switch (wayPointIndex) 
		{
		case 1:
			texts = new string[4];	
			
			texts[0] = "FAC, this is SANDY, on station at target area. Over!";
			texts[1] = "Roger SANDY, hold your position until targer is marked.";
			texts[2] = "...................";
			texts[3] = "Roger";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 2:
			texts = new string[3];	
			
			texts[0] = "Good job SANDY, all targets destroyed.";
			texts[1] = "Let's look for more NVA vehicles.";
			texts[2] = "Roger FAC, I'll follow you.";

			SendMessageUpwards("showTexts", texts);
			
			// Exactly one group is active after each switch, and it matches the transform handed
			// to the aircraft just below.
			AI_WP_Group_1.gameObject.SetActive(false);
			AI_WP_Group_2.gameObject.SetActive(true);
			AI_WP_Group_3.gameObject.SetActive(false);
			AI_BirdDog.tTarget = AI_WP_Group_2.transform;
			break;
		case 3:
			texts = new string[5];	
			
			texts[0] = "SANDY, standby. I see more NVA troop and vehicles down there.";
			texts[1] = "Roger FAC, let me know when I will go in.";
			texts[2] = "...................";
			texts[3] = "SANDY, attack as soon as you see my smoke. Copy?";
			texts[4] = "Roger FAC, attack right after your smoke.";
			
			SendMessageUpwards("showTexts", texts);
			break;
		case 4:
			texts = new string[2];		
			texts[0] = "SANDY, good hits. All targets destroyed. Time for going home. Over!";
			texts[1] = "Roger FAC, return to base. Over!";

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
		// The int overload of Random.Range excludes its upper bound, so the result is 1 to 5 and
		// each case below is picked with equal chance.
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
			SendMessageUpwards("showText", "Vehicle destroyed!");
			break;
		case 5:
			SendMessageUpwards("showText", "Go to hell VC!");
			break;
		}
		
	}

	void MissionCompleted ()
	{
		texts = new string[1];			
		texts[0] = "Mission #7 completed succesfully.";
		
		SendMessageUpwards("showTexts", texts);
		SendMessageUpwards("UnlockMission", 8);
	}

	void MissionFailed ()
	{
		texts = new string[2];	
		
		texts[0] = "Player aircraft destroyed.";
		texts[1] = "Mission failed!";
		
		SendMessageUpwards("showTexts", texts);
	}
	
	/// <summary>
	/// Both hoist events turn into a WaypointCompleted broadcast to this object and its children.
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
