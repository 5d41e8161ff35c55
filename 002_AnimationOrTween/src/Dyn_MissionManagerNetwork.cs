/*
 * Chooses a mission for a Photon room, counts down to it and loads it, then restarts the cycle
 * after each outcome. On joining a room, the master client starts a per-second countdown, while
 * other clients ask the master for the current mission index. Online, the countdown ticks and the
 * load command travel as RPCs through the flight environment's PhotonView; offline, the same local
 * handlers are called directly. Loading removes the previous mission object, parents a new prefab
 * instance under this manager and broadcasts InitMission to it. MissionSuccess and MissionFailed
 * wait, let the master announce the result, then pick a new random mission.
 */
using UnityEngine;
using System.Collections;

public class Dyn_MissionManagerNetwork : MonoBehaviour 
{
	private PhotonView photonView;
	private GameObject FlightEnv;
  	public CameraMover uiCam;
	
	public int missionIndex = 0;
	/// <summary>
	/// The load step rejects any index outside this array.
	/// </summary>
	public GameObject[] MissionPrefabs;
	public GameObject currentMission;

	public int unityEditorStartTestIndex;
	public bool testLoadMission = false;

	/// <summary>
	/// Seconds left in the countdown; set from countDownTime and decremented by CountDown.
	/// </summary>
	private int countDown = 0;
	private int countDownTime = 5;
	
	// Use this for initialization
	void Start () 
	{
		// With a single mission there is nothing to wait for: a zero countdown loads on the first
		// tick, one second after the countdown starts.
		if (MissionPrefabs.Length == 1)
		{ 
			countDownTime = 0;
		}

	    // Random.Range with int bounds excludes the upper bound, giving 0 to Length-1. An empty
	    // array gives 0, which the load step then rejects.
	    missionIndex = Random.Range(0, MissionPrefabs.Length);

	  	uiCam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>();

		FlightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
		// The RPC names used below are the ones handled by Dyn_MissionPhotonView, which turns them
		// back into missionManager_ messages.
		photonView = FlightEnv.GetComponent<PhotonView>();					
	}
	
    void PlayerDestroyed()
    {
        uiCam.SetCurrentPos(4);
    }
	
	IEnumerator missionManager_OnJoinedRoom()
	{
		yield return new WaitForSeconds(10);
		
	     if (PhotonNetwork.isMasterClient)
	     {
	            Debug.Log("I'm MasterClient, I gonna start mission.");
	            
	            // Only the master runs the countdown, so every client gets the same ticks and the
	            // same missionIndex.
	            countDown = countDownTime ;
	            InvokeRepeating("CountDown", 1.0f, 1.0f); 
	     }	
	     else
	     {
	            // A non-master asks the master for the mission; the master's
	            // missionManager_RequestLoadMission replies to this player alone with
	            // RPC_LoadMission.
	            photonView.RPC("RPC_RequestLoadMission", PhotonTargets.MasterClient, PhotonNetwork.player);
	     }		
	}

	void CountDown()
	{
		Debug.Log("New mission will start in " + countDown + " seconds."); 
		
		if (PhotonNetwork.offlineMode)
		{
			missionManager_CountDown(countDown);
		}
		else
		{
			photonView.RPC("RPC_CountDown", PhotonTargets.All, countDown);
		}

		// Trace with countDownTime 5: the ticks show 5, 4, 3, 2, 1. After the tick that shows 1,
		// the count reaches 0 and the mission loads, about five seconds after the countdown began.
		countDown -= 1;

		if (countDown <= 0)
		{
			// Cancelled before loading so the timer cannot fire again; MissionReload starts a new
			// one.
			CancelInvoke("CountDown");
		
			if (PhotonNetwork.offlineMode)
			{
				missionManager_LoadMission(missionIndex);
			}
			else
			{
				// PhotonTargets.All includes the master, so the master loads through the same RPC
				// path as every other client.
				photonView.RPC("RPC_LoadMission", PhotonTargets.All, missionIndex);
			}
		}
	}
		
	void missionManager_CountDown(int count)
	{
		FlightEnv.BroadcastMessage("showText", "New mission will start in " + count + " seconds.", SendMessageOptions.RequireReceiver);
	}

    void missionManager_LoadMission(int missionIndx)
    {
    	// Also catches the 0 that Start picks when the prefab array is empty.
    	if (MissionPrefabs == null || missionIndx < 0 || missionIndx >= MissionPrefabs.Length)
    	{
    		Debug.LogWarning("Mission index out of range: " + missionIndx);
    		return;
    	}

    	GameObject loadedMission = null;
        // FindGameObjectWithTag returns a single object, so at most one earlier mission with this
        // tag is removed per load.
        loadedMission = GameObject.FindGameObjectWithTag("LoadedMission");

        if (loadedMission )
        {
            Destroy(loadedMission );
			Resources.UnloadUnusedAssets();
        }

        // Only the master destroys the networked AI of both sides, so each one is destroyed once
        // for the room instead of by every client.
        if (PhotonNetwork.isMasterClient)
        {
            GameObject[] side1AIs = GameObject.FindGameObjectsWithTag("SIDE_1_AI_NETWORK");
            foreach(GameObject ai in side1AIs)
            { 
            	PhotonNetwork.Destroy(ai);
            }

            GameObject[] side2AIs = GameObject.FindGameObjectsWithTag("SIDE_2_AI_NETWORK");
            foreach(GameObject ai in side2AIs)
            { 
            	PhotonNetwork.Destroy(ai);
            }
        }
		
		missionIndex = missionIndx;
	    currentMission = Instantiate(MissionPrefabs[missionIndx]) as GameObject;
	    Vector3 currentPos = currentMission.transform.position;
	    Vector3 currentAngles = currentMission.transform.localEulerAngles;
	    // The prefab's world position and rotation, read before parenting, are reapplied as local
	    // values, so its authored placement becomes an offset from this manager. Example: a prefab
	    // at (100, 0, 50) under an unrotated, unscaled manager at (10, 0, 0) ends at world (110,
	    // 0, 50).
	    currentMission.transform.parent = transform;
	    currentMission.transform.localPosition = new Vector3(currentPos.x, currentPos.y , currentPos.z);
	    currentMission.transform.localEulerAngles  = new Vector3(currentAngles.x, currentAngles.y , currentAngles.z);
	    // InitMission reaches the mission's components before their Start has run, so receivers
	    // cannot count on state that Start sets up.
	    currentMission.BroadcastMessage("InitMission", SendMessageOptions.DontRequireReceiver);
    }

    void missionManager_RequestLoadMission(PhotonPlayer requester)
    {
        // Replies to the requester only, with the index the master currently holds.
        photonView.RPC("RPC_LoadMission", requester, missionIndex);
    }
	
    IEnumerator MissionSuccess()
    {
        // The result is announced five seconds after the outcome message arrives, and the next
        // countdown starts ten seconds after that.
        yield return new WaitForSeconds(5.0f);

        if (PhotonNetwork.isMasterClient)
        {	
        	if (PhotonNetwork.offlineMode)
        	{
        		showMissionSuccess();
        	}
        	else
        	{
            	photonView.RPC("RPC_showMissionSuccess", PhotonTargets.All);
            }
        }
        
        yield return new WaitForSeconds(10.0f);
        // Called on every client, but MissionReload acts only on the master.
        MissionReload();
    }

	void showMissionSuccess()
	{

	}
		
	void showMissionFailed()
	{

	}
	
    IEnumerator MissionFailed()
    {
        yield return new WaitForSeconds(5.0f);

        if (PhotonNetwork.isMasterClient)
        {	
        	if (PhotonNetwork.offlineMode)
        	{
        		showMissionFailed();
        	}
        	else
        	{
            	photonView.RPC("RPC_showMissionFailed", PhotonTargets.All);
            }
        }

        yield return new WaitForSeconds(10.0f);
        
        MissionReload();
    }
    

	void MissionReload()
	{
        if (PhotonNetwork.isMasterClient)
        {
			// The new random pick can repeat the mission just played.
			missionIndex = Random.Range(0, MissionPrefabs.Length);
            Debug.Log("I'm MasterClient, I gonna start a new mission.");
            
            countDown = countDownTime ;
            InvokeRepeating("CountDown", 1.0f, 1.0f); 
        }		
	}
}
