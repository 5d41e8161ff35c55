/*
 * Keeps destroyed parts of a mission the same across a Photon room. A local destruction is sent to
 * the other clients as an owner/child path and recorded in history; receivers find that child by
 * name and trigger its TotalDamage. A client that loads the mission late asks the master, which
 * replays every recorded name so that receivers remove those children without the damage effect. A
 * path names this object and one direct child, so every client must use the same object names.
 */
using UnityEngine;
using System.Collections;

public class Dyn_MissionStaticSyncNetwork : MonoBehaviour 
{
	private PhotonView photonView;

	/// <summary>
	/// Names of direct children already destroyed. The sender adds a name, and so does each
	/// receiver that found the child; the list is replayed in order to late joiners.
	/// </summary>
	public ArrayList history = new ArrayList();
	private Transform t;
	
	// Use this for initialization
	void Start () 
	{
        photonView = GameObject.FindGameObjectWithTag("FlightEnvironment").GetComponent<PhotonView>();
        
        t = transform;
	}
	
	void InitMission()
	{
		// InitMission is broadcast right after instantiation, before Start runs, so the view is
		// looked up here when Start has not set it yet.
		if (photonView == null)
		{
	        photonView = GameObject.FindGameObjectWithTag("FlightEnvironment").GetComponent<PhotonView>();
	    }
	    
		// The master replays its history, so only non-masters ask for it.
		if (!PhotonNetwork.isMasterClient)
		{
	        Debug.Log("Mission request state sync");
	        photonView.RPC("RPC_RequestObjectStates", PhotonTargets.MasterClient, PhotonNetwork.player, gameObject.name);
		}
	}
			
	void SimDamageDestroyed(GameObject source)
	{
        // Example: mission object Mission_A and child Bridge give the path Mission_A/Bridge.
        photonView.RPC("RPC_SimDamagaDestroyed", PhotonTargets.Others,  gameObject.name + "/" + source.name);
		history.Add(source.name);
	}
	
	void static_sync_SimDamagaDestroyed(string source_path)
	{
		DestroyMyObject(source_path, true);
	}

	void DestroyMyObject(string source_path, bool willExplode)
	{
		if (string.IsNullOrEmpty(source_path))
		{
			return;
		}

		string[] portions = source_path.Split('/');
		// A path without a slash is ignored, and anything after the second part is dropped, so
		// names that contain a slash do not survive the trip.
		if (portions.Length < 2)
		{
			return;
		}

		string ownerName = portions[0];
		string childName = portions[1];

		// Every sync component receives every broadcast, so matching the owner name picks the one
		// instance the path addresses.
		if (ownerName == gameObject.name)
		{
            Transform foundThis = t.FindChild(childName);
			
			if (foundThis)
			{
				if (willExplode)
				{
					// A remote destruction plays the damage effect; the replay path destroys the
					// child silently.
					foundThis.BroadcastMessage("TotalDamage");
				}
				else
				{
					Destroy(foundThis.gameObject);
				}
				
				history.Add(foundThis.name);
			}
		}	
	}
		
	void static_sync_RequestObjectStates(string source)
	{
		if (source  == gameObject.name)
		{
			for (int i = 0; i < history.Count; i++)
			{
	            // Sent to all other clients, not just the requester; a client whose child of that
	            // name is already gone finds nothing and skips it.
	            photonView.RPC("RPC_SyncInitStatus", PhotonTargets.Others, gameObject.name + "/" + history[i].ToString() );
			}			
		}
	}
	
	void static_sync_SyncInitStatus(string source_path)
	{
		Debug.Log("state sync received:" + source_path);
		DestroyMyObject(source_path, false);
	}
}
