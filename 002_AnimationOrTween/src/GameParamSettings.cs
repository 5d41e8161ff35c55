/*
 * At Start, when playing offline, applies this component's inspector flags to the global network
 * and input settings, including the flight model and the blackout and view options. Online, these
 * globals are left untouched here.
 */
using UnityEngine;

public class GameParamSettings : MonoBehaviour {
		
	public bool isAllowCollision;
	public bool isAllowFriendlyFires; 
	public bool isNoDamage;
	public bool isUnlimitedAmmo;
	public bool isUnlimitedCannon;
	public bool isUnlimitedFuel;
	public bool isNoHUD;
	public bool isNoOutsideView;
	public bool isNoTargetView;
	public bool isEasyFlightModel = true;
	public bool isNoBlackOut = true;
	
	void Start(){
		if(Global.onlineMode == Global.OnlineMode.OFFLINE){
			GlobalNetwork.isAllowCollisions = isAllowCollision;
			GlobalNetwork.isAllowFriendlyFires = isAllowFriendlyFires;
			GlobalNetwork.isNoDamage = isNoDamage;
			GlobalNetwork.isUnlimitedAmmo = isUnlimitedAmmo;
			GlobalNetwork.isUnlimitedCannon = isUnlimitedCannon;
			GlobalNetwork.isUnlimitedFuel = isUnlimitedFuel;
			GlobalNetwork.isNoHUD = isNoHUD;
			
			GlobalInput.easyFlightModel = isEasyFlightModel;
			GlobalNetwork.isNoBlackOut = isNoBlackOut;
			GlobalNetwork.isNoOutsideView = isNoOutsideView;
			GlobalNetwork.isNoTargetView = isNoTargetView;
		}
	}
}
