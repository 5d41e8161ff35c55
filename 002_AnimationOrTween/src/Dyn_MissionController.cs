/*
 * Decides the outcome of a side-versus-side mission by watching the scene's primary objectives.
 * Start schedules three timers. A target census runs every two seconds, a win check runs every two
 * seconds from sixty seconds on, and a one-time objective display fires after two seconds. The
 * census rebuilds two lists of ObjectInfo components by side, and the win check reads those lists,
 * so a side loses once none of its primary targets remain. The outcome is shown as text and passed
 * up and down the hierarchy as MissionSuccess or MissionFailed, and then the controller's object
 * is destroyed. The component stays dormant when its distribution setting differs from the global
 * one.
 */
using UnityEngine;
using System.Collections;

public class Dyn_MissionController : MonoBehaviour 
{
	/// <summary>
	/// Compared in Awake with GlobalDist.gameDist; a mismatch switches the component off for the
	/// whole session.
	/// </summary>
	public GlobalDist.GameDistribution gameDist;
	private GameObject FlightEnv;

	/// <summary>
	/// Checked at the top of every entry point; when it is false, Start returns early and no timers
	/// are ever scheduled.
	/// </summary>
	public bool enable = true;
	public string[] missionObjective;
	
	/// <summary>
	/// Filled by FindPrimaryTarget and cleared by SlowUpdate1 before each refill, so the lists hold
	/// only the latest census.
	/// </summary>
	public ArrayList primaryTarget_side_1_List = new ArrayList();
	public ArrayList primaryTarget_side_2_List = new ArrayList();

	/// <summary>
	/// Either 1 or 2. Start copies it from Global.playerSide, and SlowUpdate2 uses it to tell
	/// whether a side's loss is the player's win.
	/// </summary>
	public int mySide = 1;
	public int side_1_primary_counter;
	public int side_2_primary_counter;
	
	public bool testMissionConclude = false;
	
	/// <summary>
	/// Limits the victory counters to one increment per mission, because SlowUpdate2 delivers
	/// MissionSuccess to this object twice.
	/// </summary>
	private bool run_once = false;
	
	void Awake()
	{
		if (gameDist != GlobalDist.gameDist)
		{
			enable = false;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		if (!enable)
		{
			return;
		}
		
		FlightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
		mySide = Global.playerSide;

		InvokeRepeating("SlowUpdate1", 0.0f, 2.0f); // 2 seconds
		// Because this timer starts at sixty seconds, no outcome can be declared in the first
		// minute, even if the census finds a side with no targets.
		InvokeRepeating("SlowUpdate2", 60.0f, 2.0f); // 2 seconds

		Invoke("DisplayMissionObjective", 2.0f); 
	}
    
    void MissionSuccess()
    {
		if (!enable)
		{
			return;
		}
        string[] texts = new string[2];
        texts[0] = "Main Objective Accomplished!";
        texts[1] = "Return to base.";
		// SendMessageUpwards delivers the two-line array to showTexts on this object and on every
		// ancestor.
		SendMessageUpwards("showTexts", texts);
	
		if (!run_once)
		{
			run_once = true;
			GlobalGameSession.my_victories += 1;

			if (PhotonNetwork.offlineMode)
			{
				GlobalPilotProfile.offline_profile_victory += 1;
			}
			else
			{
				GlobalPilotProfile.online_profile_victory += 1;
			}
		}	
		
		// Settings are saved on every call, including the repeat call that run_once lets through
		// without counting it.
		GlobalPilotProfile.SaveSettings();
		MissionConclude();
    }
    
    void MissionFailed()
    {
		if (!enable)
		{
			return;
		}
        string[] texts = new string[2];
        texts[0] = "Main Objective Failed!";
        texts[1] = "Return to base.";
		SendMessageUpwards("showTexts", texts);
    
        MissionConclude();
    }
    
    void MissionConclude()
    {
        // Destroying the object also ends the repeating SlowUpdate timers. The destroy takes
        // effect at the end of the frame, so a second MissionSuccess in the same frame still runs.
        Destroy(gameObject);
		Resources.UnloadUnusedAssets();
    }
    
    
    void DisplayMissionObjective()
    {
		if (!enable)
		{
			return;
		}

		// Broadcasts the lines set in the inspector to the flight environment and all its
		// children; FlightEnv must have been found in Start.
		FlightEnv.BroadcastMessage("showTexts", missionObjective);
	}
		
	void FindPrimaryTarget(string targetTag)
	{
		// Scans every active ObjectInfo; an object marked for neither side is not added to either
		// list.
		ObjectInfo[] objTargets = FindObjectsOfType<ObjectInfo>();
		foreach(ObjectInfo obj in objTargets)
		{
			if (obj.myObjectiveType == ObjectInfo.ObjectiveType.PrimarySide1)
			{
				primaryTarget_side_1_List.Add(obj);
			}
			
			if (obj.myObjectiveType == ObjectInfo.ObjectiveType.PrimarySide2)
			{
				primaryTarget_side_2_List.Add(obj);
			}
		}
	}
	
	void SlowUpdate1()
	{
		if (!enable)
		{
			return;
		}
		
		primaryTarget_side_1_List.Clear();
		primaryTarget_side_2_List.Clear();
		
		FindPrimaryTarget(string.Empty);
		
		// The counters mirror the list sizes; SlowUpdate2 reads the lists, not these counters.
		side_1_primary_counter = primaryTarget_side_1_List.Count;
		side_2_primary_counter = primaryTarget_side_2_List.Count;
	}

	void SlowUpdate2()
	{
		if (!enable)
		{
			return;
		}
		
		// Side 1 is checked first, so when both lists are empty side 2 is the winner. Example:
		// with mySide 2 and no side-1 targets left, MissionSuccess is sent; with mySide 1,
		// MissionFailed is sent.
		if (primaryTarget_side_1_List.Count == 0)
		{
			if (mySide == 2)
			{
				// The message goes up to ancestors and down to children, and both include this
				// object, so its own MissionSuccess runs twice. This component itself satisfies
				// RequireReceiver.
				SendMessageUpwards("MissionSuccess", SendMessageOptions.RequireReceiver);
				BroadcastMessage("MissionSuccess", SendMessageOptions.RequireReceiver);
			}
			else
			{
				SendMessageUpwards("MissionFailed", SendMessageOptions.RequireReceiver);
				BroadcastMessage("MissionFailed", SendMessageOptions.RequireReceiver);
			}
			return;
		}
		
		if (primaryTarget_side_2_List.Count == 0)
		{
			if (mySide == 1)
			{
				SendMessageUpwards("MissionSuccess", SendMessageOptions.RequireReceiver);
				BroadcastMessage("MissionSuccess", SendMessageOptions.RequireReceiver);
			}
			else
			{
				SendMessageUpwards("MissionFailed", SendMessageOptions.RequireReceiver);
				BroadcastMessage("MissionFailed", SendMessageOptions.RequireReceiver);
			}			
			return;
		}
	}

}
