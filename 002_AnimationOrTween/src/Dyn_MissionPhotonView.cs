/*
 * Receives the mission RPCs on a Photon view and passes each one on as a Unity message, first to
 * this object's hierarchy and then, when it exists, to the object tagged XTrash. Each RPC name
 * maps to a handler name prefixed missionManager_ or static_sync_, which Dyn_MissionManagerNetwork
 * and Dyn_MissionStaticSyncNetwork implement. The relay passes its argument on unchanged, except
 * that RPC_RequestObjectStates forwards only the source name.
 */
using UnityEngine;

public class Dyn_MissionPhotonView : Photon.MonoBehaviour 
{
	GameObject XTrash;
	
	// Use this for initialization
	void Start () 
	{
		// Looked up once; if no XTrash object exists at Start, the relays reach only this
		// hierarchy.
		XTrash = GameObject.FindGameObjectWithTag("XTrash");
	}

   	void PlayerDestroyed()
    {
        if (XTrash )
        {
        	// DontRequireReceiver stops a message with no listener from logging an error, since
        	// either target may lack the handler.
        	XTrash.BroadcastMessage("PlayerDestroyed", SendMessageOptions.DontRequireReceiver);
        }
    }

	void PhotonNetworkJoinedRoom()
	{
		// Starts the join sequence in Dyn_MissionManagerNetwork, which begins with a ten-second
		// wait.
		BroadcastMessage("missionManager_OnJoinedRoom", SendMessageOptions.DontRequireReceiver);

        if (XTrash )
        {
	        XTrash.BroadcastMessage("missionManager_OnJoinedRoom", SendMessageOptions.DontRequireReceiver);
        }	
	}
	
	[RPC]
	void RPC_CountDown(int count)
	{
		BroadcastMessage("missionManager_CountDown", count, SendMessageOptions.DontRequireReceiver);

        if (XTrash )
        {
	        XTrash.BroadcastMessage("missionManager_CountDown", count, SendMessageOptions.DontRequireReceiver);
        }	
	}
 
    [RPC]
    void RPC_LoadMission(int missionIndx)
    {
        BroadcastMessage("missionManager_LoadMission", missionIndx, SendMessageOptions.DontRequireReceiver);

        if (XTrash )
        {
	        XTrash.BroadcastMessage("missionManager_LoadMission", missionIndx, SendMessageOptions.DontRequireReceiver);
        }	
    }

    [RPC]
    void RPC_RequestLoadMission(PhotonPlayer requester)
    {
        BroadcastMessage("missionManager_RequestLoadMission", requester, SendMessageOptions.DontRequireReceiver);

        if (XTrash )
        {
	        XTrash.BroadcastMessage("missionManager_RequestLoadMission", requester, SendMessageOptions.DontRequireReceiver);
        }	
    }
  
    [RPC]
    void RPC_SimDamagaDestroyed(string source_path)
    {	
        BroadcastMessage("static_sync_SimDamagaDestroyed", source_path, SendMessageOptions.DontRequireReceiver);

        if (XTrash )
        {
	        XTrash.BroadcastMessage("static_sync_SimDamagaDestroyed", source_path, SendMessageOptions.DontRequireReceiver);
        }	
    }

    [RPC]
    void RPC_RequestObjectStates(PhotonPlayer requester, string source)
    {
        // The requester argument is dropped; the static sync code replies to all other clients
        // with RPC_SyncInitStatus.
        BroadcastMessage("static_sync_RequestObjectStates", source, SendMessageOptions.DontRequireReceiver);

        if (XTrash )
        {
	        XTrash.BroadcastMessage("static_sync_RequestObjectStates", source, SendMessageOptions.DontRequireReceiver);
        }	
    }

    [RPC]
    void RPC_SyncInitStatus(string source_path)
    {
        BroadcastMessage("static_sync_SyncInitStatus", source_path, SendMessageOptions.DontRequireReceiver);
        
        if (XTrash )
        {
	        XTrash.BroadcastMessage("static_sync_SyncInitStatus", source_path, SendMessageOptions.DontRequireReceiver);
        }	
    }

    [RPC]
    void RPC_showMissionSuccess()
    {
        // Unlike the other relays, these two send with the default options and do not reach
        // XTrash.
        BroadcastMessage("showMissionSuccess");
    }
    
    [RPC]
    void RPC_showMissionFailed()
    {
        BroadcastMessage("showMissionFailed");
    }
}
