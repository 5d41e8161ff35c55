/*
 * Copies the match rules and time of day from the master client once a client is in a room. On
 * PhotonNetworkJoinedRoom, each online client asks the master for the settings, and a non-master
 * also asks for the time. The master answers by RPC with its GlobalNetwork flags and clock. The
 * reply stores these in GlobalNetwork, mirrors them into this component's fields and starts the
 * HUD. Offline, the local globals are mirrored directly.
 */
using UnityEngine;
using ExitGames.Client.Photon;

public class GameNetworkSettingSync : Photon.MonoBehaviour {
	
	public bool isAllowCollision;
	public bool isAllowFriendlyFires; 
	public bool isNoDamage;
	public bool isUnlimitedAmmo;
	public bool isUnlimitedFuel;
	public bool isNoHUD;
	
	
	void PhotonNetworkJoinedRoom(){
		if(!PhotonNetwork.offlineMode){
			// The master also sends this request to itself, so it goes through the same reply path
			// and HUD start as the other clients.
			photonView.RPC("RequestNetSettings", PhotonNetwork.masterClient, PhotonNetwork.player);
			
			if(!PhotonNetwork.isMasterClient){
				Debug.Log("Requesting Time Sync");
				photonView.RPC("RequestTimeSync", PhotonNetwork.masterClient, PhotonNetwork.player);
			}
		}else{
			ShowReply();
			BroadcastMessage("HUDInitiate");
		}
	}
	
	[RPC] void RequestTimeSync(PhotonPlayer requester){
		photonView.RPC("ReplyTimeSync", requester, GlobalDayNight.timeOfDay_hour, GlobalDayNight.timeOfDay_min);	
	}
	
	[RPC] void ReplyTimeSync(float hour, float min){
		Debug.Log("Reply Time Sync: " + hour + " : " + min);
		BroadcastMessage("SetSunMoonTimeHour", hour);
		BroadcastMessage("SetSunMoonTimeMintue", min);
		// SetTargetColor runs 1 s after the sun and moon times are applied.
		Invoke("LateAction", 1.0f);
	}
	
	void LateAction(){
		BroadcastMessage("SetTargetColor");	
	}
	
	[RPC] void RequestNetSettings(PhotonPlayer requester){
		photonView.RPC("ReplyNetSettings", requester, 
			GlobalNetwork.isAllowCollisions, 
			GlobalNetwork.isAllowFriendlyFires,
			GlobalNetwork.isNoDamage,
			GlobalNetwork.isUnlimitedAmmo,
			GlobalNetwork.isUnlimitedFuel,
			GlobalNetwork.isNoHUD);
	}
	
	[RPC] void ReplyNetSettings(bool allow_collision, bool friendly_fire, 
		bool no_damage, bool unlimited_ammo, bool unlimited_fuel, bool no_hud){
		
		GlobalNetwork.isAllowCollisions = allow_collision;
		GlobalNetwork.isAllowFriendlyFires = friendly_fire;
		GlobalNetwork.isNoDamage = no_damage;
		GlobalNetwork.isUnlimitedAmmo = unlimited_ammo;
		GlobalNetwork.isUnlimitedFuel = unlimited_fuel;
		GlobalNetwork.isNoHUD = no_hud;
		
		ShowReply();
		BroadcastMessage("HUDInitiate");
	}
	
	/// <summary>
	/// Copies the global flags into this component's public fields.
	/// </summary>
	void ShowReply(){
		isAllowCollision = GlobalNetwork.isAllowCollisions;
		isAllowFriendlyFires = GlobalNetwork.isAllowFriendlyFires;
		isNoDamage = GlobalNetwork.isNoDamage;
		isUnlimitedAmmo = GlobalNetwork.isUnlimitedAmmo;
		isUnlimitedFuel = GlobalNetwork.isUnlimitedFuel;
		isNoHUD = GlobalNetwork.isNoHUD;
	}
}
