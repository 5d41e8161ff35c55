/*
 * Relays the local aircraft's events to the other clients as RPCs on the parent manager's
 * photonView. Each handler is reached by message name and sends only when not in offline mode and
 * a manager is assigned, so offline play stays local. MaxPowerON is the exception: it broadcasts
 * to the FlightEnvironment object that Start looks up by tag. FireWeapon and FireWeaponCannon
 * share one timestamp that limits how often they send.
 */
using UnityEngine;

public class StateSyncNET : MonoBehaviour {
	public	PlayerManagerNET	parentNETManager;

	/// <summary>
	/// Set once in Start; MaxPowerON needs an object tagged FlightEnvironment to exist at that
	/// point.
	/// </summary>
	GameObject	flightEnv;
	/// <summary>
	/// Shared by both fire methods, so a cannon call that follows a weapon call within 0.01 s is
	/// also dropped.
	/// </summary>
	float		firePrevTime;

	void Start()
	{
		flightEnv	= 	GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	
	/// <summary>
	/// Checks the connection rather than offline mode, and notifies the manager object locally
	/// instead of sending an RPC.
	/// </summary>
	void OnDestroy()
	{
		if(PhotonNetwork.connected && parentNETManager!=null)
			parentNETManager.BroadcastMessage("PlayerDestroyed");
	}
	
	void Destroyed()
	{		
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_Destroyed", PhotonTargets.Others);			
	}
	
	void SelectWeapon(int weaponIndex)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_SelectWeapon", PhotonTargets.Others, weaponIndex);			
	}
	
	void JettisonWeapon()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_JettisonWeapon", PhotonTargets.Others);			
	}	
	
	void FireWeapon()
	{
		// A call less than 0.01 s after the previous one is dropped but still resets the
		// timestamp. Calls that keep arriving faster than that are therefore all dropped after the
		// first.
		if(Time.time - firePrevTime < 0.01f)	
		{
			firePrevTime = Time.time;
			return;
		}
		else
			firePrevTime = Time.time;
			
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_FireWeapon", PhotonTargets.Others);
	}
	
	void FireWeaponCannon()
	{
		if(Time.time - firePrevTime < 0.01f)	
		{
			firePrevTime = Time.time;
			return;
		}
		else
			firePrevTime = Time.time;
			
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_FireWeaponCannon", PhotonTargets.Others);
	}

	
	/// <summary>
	/// Only the target's name goes over the network, so receivers must find the object by name. A
	/// null target sends nothing, and clearing uses the separate Clear methods.
	/// </summary>
	void SetSemiActiveTarget(Transform target)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
		{
			if(target)
				parentNETManager.photonView.RPC("RPC_SetSemiActiveTarget", PhotonTargets.Others, target.name);
		}
	}
	
	void SetHeatSeekTarget(Transform target)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
		{
			if(target)
				parentNETManager.photonView.RPC("RPC_SetHeatSeekTarget", PhotonTargets.Others, target.name);			
		}
	}
	
	void ClearHeatSeekTarget()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_ClearHeatSeekTarget", PhotonTargets.Others);			
	}
	
	void ClearSemiActiveTarget()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_ClearSemiActiveTarget", PhotonTargets.Others);			
	}
	
	void ReloadNetwork()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_Reload", PhotonTargets.Others);			
	}
	
	void RepairNetwork()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_Repair", PhotonTargets.Others);			
	}
	
	void LandingGearUp()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_LandingGearUp", PhotonTargets.Others);			
	}
	
	void LandingGearDown()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_LandingGearDown", PhotonTargets.Others);
	}
	
	void HookUpSync(float animationSpeed)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_HookUp", PhotonTargets.Others, animationSpeed);			
	}
	
	void HookDown(float animationSpeed)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_HookDown", PhotonTargets.Others, animationSpeed);			
	}
	
	void AfterburnON()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_AfterburnON", PhotonTargets.Others);			
	}
	
	/// <summary>
	/// Acts only locally and ignores offline mode. DontRequireReceiver lets the broadcast pass
	/// without a MaxPower handler.
	/// </summary>
	void MaxPowerON()
	{
		flightEnv.BroadcastMessage("MaxPower", SendMessageOptions.DontRequireReceiver);			
	}
	
	void AfterburnOFF()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_AfterburnOFF", PhotonTargets.Others);			
	}
	
	void CanopyOpen()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_CanopyOpen", PhotonTargets.Others);			
	}
	
	void CanopyClose()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_CanopyClose", PhotonTargets.Others);			
	}
	
	/// <summary>
	/// Unlike the other handlers, this one also checks that the photonView exists before sending.
	/// </summary>
	void UpdatePilotHeadRotation(Vector2 rotation)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null && parentNETManager.photonView!=null)
			parentNETManager.photonView.RPC("RPC_UpdatePilotHeadRotation", PhotonTargets.Others, rotation);			
	}
	
	void InstantiateSmokeFlamesNET()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_InstantiateSmokeFlames", PhotonTargets.Others);			
	}
	
	void SetLoadoutConfig(int loadoutConfigID)
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_SetLoadoutConfig", PhotonTargets.Others, loadoutConfigID);			
	}
	
	void PilotEjectNow()
	{	
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_PilotEjectNow", PhotonTargets.Others);			
	}
	
	void PlayerCollectPassenger(string passengerName)
	{
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_PlayerCollectPassenger", PhotonTargets.Others, passengerName);
	}
	
	void PlayerReleasePassengers()
	{
		if(PhotonNetwork.offlineMode==false && parentNETManager!=null)
			parentNETManager.photonView.RPC("RPC_PlayerReleasePassengers", PhotonTargets.Others);
	}
}
