/*
 * Receives Photon RPCs on a player's networked object and relays each one to that player's spawned
 * aircraft as a BroadcastMessage. Each handler re-reads playerManager.player and does nothing
 * while it is null, so calls that arrive before spawning finishes, or after the aircraft is gone,
 * are dropped. Several RPC names map to differently named messages, and firing is delivered as a
 * simulated "TouchDown" input. The two target RPCs resolve an owner name to a Transform through
 * FindTarget, which relies on the "~" plus view ID suffix that PlayerManagerNET appends to
 * aircraft names.
 */
using UnityEngine;

public class PlayerMessageManagerNET : Photon.MonoBehaviour {
	
	/// <summary>
	/// Must be assigned, since every handler dereferences it before checking the aircraft.
	/// </summary>
	public PlayerManagerNET playerManager;
	/// <summary>
	/// Refreshed at the start of each handler; it holds nothing meaningful between calls.
	/// </summary>
	private GameObject player;

	[RPC]
    void RPC_Destroyed(PhotonMessageInfo info)
	{
		// Unlike the other handlers here, this one acts only when the RPC sender owns this view.
		if(info.sender.ID == photonView.owner.ID){
			player = playerManager.player;
			if(player){
                player.BroadcastMessage("Destroyed");
            }
		}
	}
	
    [RPC]
    void RPC_SelectWeapon(int weaponIndex, PhotonMessageInfo info)
    {
		player = playerManager.player;
        if (player)
        {
            player.BroadcastMessage("SetWeapon", weaponIndex, SendMessageOptions.DontRequireReceiver);
        }
    }

	[RPC]
	void RPC_JettisonWeapon()
	{
		player = playerManager.player;
		if (player)
		{
			player.BroadcastMessage("JettisonNow", SendMessageOptions.DontRequireReceiver);
		}
	}
    [RPC]
    void RPC_FireWeapon(PhotonMessageInfo info)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    // Firing is replayed as a touch on the "tapFire" control. Without
	    	    // DontRequireReceiver, Unity logs an error if no component handles TouchDown.
	    	    player.BroadcastMessage("TouchDown", "tapFire");
	        }
    }
	
	[RPC]
    void RPC_FireWeaponCannon(PhotonMessageInfo info)
    {
				player = playerManager.player;
	        if (player)
	        {
	            // Same as firing, but with the "tapFireCannon" control.
	            player.BroadcastMessage("TouchDown", "tapFireCannon");
	        }
    }

	[RPC]
	void RPC_SetSemiActiveTarget(string targetOwnerName, PhotonMessageInfo info)
    {
		player = playerManager.player;
        if (player)
        {
        	// If no object carries the matching "~id" suffix, nothing is sent.
        	Transform targetTransform = FindTarget(targetOwnerName);
			if(targetTransform) {
				player.BroadcastMessage ("SetSemiActiveTarget", targetTransform, SendMessageOptions.DontRequireReceiver);
        	}
        }
    }
    
    [RPC]
	void RPC_SetHeatSeekTarget(string targetOwnerName, PhotonMessageInfo info)
    {
		player = playerManager.player;
        if (player)
        {
        	Transform targetTransform = FindTarget(targetOwnerName);
			if(targetTransform) {
				player.BroadcastMessage ("SetHeatSeekTarget", targetTransform, SendMessageOptions.DontRequireReceiver);
        	}
        }
    }
    
	[RPC]
	void RPC_ClearHeatSeekTarget(PhotonMessageInfo info)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("ClearHeatSeekTarget", SendMessageOptions.DontRequireReceiver);
	        }
    }

	[RPC]
	void RPC_ClearSemiActiveTarget(PhotonMessageInfo info)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("ClearSemiActiveTarget", SendMessageOptions.DontRequireReceiver);
	        }
    }
            
	[RPC]
    void RPC_Reload (PhotonMessageInfo info)
    {
				player = playerManager.player;
	        if (player)
	        {
	    	    // Reload is broadcast first, then SetObserverMode is broadcast again.
	    	    player.BroadcastMessage("ReLoad", SendMessageOptions.DontRequireReceiver);
	    	    player.BroadcastMessage("SetObserverMode", SendMessageOptions.DontRequireReceiver);
	        }
    }

	[RPC]
    void RPC_Repair (PhotonMessageInfo info)
    {
				player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("RePair", SendMessageOptions.DontRequireReceiver);
	        }
    }
    
    [RPC]
    void RPC_LandingGearUp (PhotonMessageInfo info)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("LandingGearUp", SendMessageOptions.DontRequireReceiver);
	        }
    }

    [RPC]
    void RPC_LandingGearDown (PhotonMessageInfo info)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("LandingGearDown", SendMessageOptions.DontRequireReceiver);
	        }
    }
	
	[RPC]
	void RPC_AfterburnON ()
	{
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("AfterburnON", SendMessageOptions.DontRequireReceiver);
	        }
	}
	
	[RPC]
	void RPC_AfterburnOFF ()
	{
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("AfterburnOFF", SendMessageOptions.DontRequireReceiver);
	        }
	}

	[RPC]
    void RPC_HookUp (float animationSpeed)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    // Sent to the Remote* message names, with the sender's animation speed passed
	    	    // through.
	    	    player.BroadcastMessage("RemoteHookUp", animationSpeed, SendMessageOptions.DontRequireReceiver);
	        }
    }

    [RPC]
    void RPC_HookDown (float animationSpeed)
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("RemoteHookDown", animationSpeed, SendMessageOptions.DontRequireReceiver);
	        }
    }
	
	[RPC]
    void RPC_CanopyOpen ()
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    // RPC and message names differ here: CanopyOpen becomes OpenCanopy.
	    	    player.BroadcastMessage("OpenCanopy", SendMessageOptions.DontRequireReceiver);
	        }
    }
	
	[RPC]
    void RPC_CanopyClose ()
    {
			player = playerManager.player;
	        if (player)
	        {
	    	    player.BroadcastMessage("CloseCanopy", SendMessageOptions.DontRequireReceiver);
	        }
    }
	
	[RPC]
    void RPC_UpdatePilotHeadRotation (Vector2 headRotation)
    {
		player = playerManager.player;
        if (player)
        {
    	    player.BroadcastMessage("UpdatePilotHeadRotation", headRotation, SendMessageOptions.DontRequireReceiver);
        }
    }
	

	[RPC]
    void RPC_InstantiateSmokeFlames ()
    {
		player = playerManager.player;
		if (player)
        {
    	    player.BroadcastMessage("InstantiateSmokeFlames", SendMessageOptions.DontRequireReceiver);
        }
    }

	[RPC]
	void RPC_SetLoadoutConfig (int loadoutConfigID)
    {
			player = playerManager.player;
	        if(player)
	        {
				player.BroadcastMessage("UpdateLoadOutConfig", loadoutConfigID, SendMessageOptions.DontRequireReceiver);
				// As with reload, the observer mode is re-sent after the loadout change.
				player.BroadcastMessage("SetObserverMode", SendMessageOptions.DontRequireReceiver);
			}
	}

	[RPC]
	void RPC_PilotEjectNow ()
    {
			player = playerManager.player;
	        if (player)
	        {
				// Without DontRequireReceiver, Unity logs an error if no component handles
				// EjectNow.
				player.BroadcastMessage("EjectNow");
			}
	}

	[RPC]
	void RPC_PlayerCollectPassenger (string passengerName)
    {
			player = playerManager.player;
	        if (player)
	        {
				player.BroadcastMessage("RequestCollectPassenger", passengerName);
			}
	}	

	[RPC]
	void RPC_PlayerReleasePassengers (PhotonMessageInfo messageInfo)
    {
			player = playerManager.player;
	        if (player)
	        {
				// Passes the PhotonPlayer who sent the RPC so receivers know who requested the
				// release.
				player.BroadcastMessage("RequestReleasePassengers", messageInfo.sender);
			}
	}	

    [RPC]
    void RPC_InitialStateSync(PhotonMessageInfo info)
    {
			player = playerManager.player;
        if (player)
        {
			player.BroadcastMessage("InitialStateSync");
        }
    }

    [RPC]
    void RPC_Damage(Vector2 vDamage, PhotonMessageInfo info)
    {
			player = playerManager.player;
        if (player)
        {
			player.BroadcastMessage("Damage", vDamage);
        }
    }

	[RPC]
	void RPC_SetLastDamageByPlayer(PhotonPlayer _lastDamageByPlayer)
    {
			player = playerManager.player;
        if (player)
        {
			player.BroadcastMessage("SetLastDamageByPlayer", _lastDamageByPlayer);
        }
    }

	[RPC]
	void RPC_RWR_Vector_LOCK(Vector3 relPos)
	{
			player = playerManager.player;
			if(player)
			{
				// RadarPickup handles the three RWR messages by re-tagging its object for ten
				// seconds.
				player.BroadcastMessage("RWR_Vector_LOCK", relPos);
			}
	}
	
	[RPC]
	void RPC_RWR_Vector_LAUNCH(Vector3 relPos)
	{
			Debug.Log("hallow----------------------------");		
			player = playerManager.player;
			if(player)
			{
				player.BroadcastMessage("RWR_Vector_LAUNCH", relPos);
			}
	}
	
	[RPC]
	void RPC_RWR_Vector_SEARCH(Vector3 relPos)
	{
			player = playerManager.player;
			if(player)
			{
				player.BroadcastMessage("RWR_Vector_SEARCH", relPos);
			}
	}
	
    /// <summary>
    /// Takes the text after the first '~' as the ID, e.g. "Jet~1001" gives "1001" and "a~12~3"
    /// gives "12". A name without '~' makes nameParts[1] throw IndexOutOfRangeException.
    /// </summary>
    Transform FindTarget (string targetOwnerName)
    {
    	string[] nameParts = targetOwnerName.Split(new char[]{'~'});
    	string targetID = nameParts[1];
		// Scans every active Transform in the scene on each call and returns the first whose name
		// ends with "~" plus the ID, or null if none matches.
		Object[] transforms = Object.FindObjectsOfType(typeof(Transform));
    	foreach(Object myObj in transforms){
			Transform target = (Transform)myObj;
			if(target.name.EndsWith("~" + targetID)){
				return target;
			}
		}
		
		return null;
    }
}
