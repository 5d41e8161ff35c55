/*
 * Each difficulty tap assigns every GlobalNetwork flag it uses plus GlobalInput.easyFlightModel,
 * so nothing carries over from an earlier choice. LoadMissionSelect then clears online mode and
 * loads the "online" scene.
 */
using UnityEngine;

public class difficultyManager : MonoBehaviour {
	public CameraMover	camMover;
	
	private void TouchTap(string source)
	{
		switch(source)
		{
		case "tapBack":
			camMover.SetCurrentPos(1);
			break;
		// Training: unlimited ammo, cannon and fuel, no damage or blackout, easy flight model.
		case "tapTraining":
			GlobalNetwork.isAllowCollisions		= true;
			GlobalNetwork.isAllowFriendlyFires	= true;
			GlobalNetwork.isNoHUD				= false;
			GlobalNetwork.isUnlimitedAmmo		= true;
			GlobalNetwork.isUnlimitedCannon		= true;
			GlobalNetwork.isUnlimitedFuel		= true;
			GlobalNetwork.isNoDamage			= true;
			GlobalNetwork.isNoBlackOut			= true;
			GlobalNetwork.isNoOutsideView		= false;
			GlobalNetwork.isNoTargetView		= false;
			
			GlobalInput.easyFlightModel			= true;
			GlobalNetwork.isNoDamageIndicator	= false;
			GlobalNetwork.isNoFuelDisplay		= false;
			
			LoadMissionSelect();
			break;
			
		// Easy: ammo becomes limited, and damage and blackout are on; cannon and fuel stay
		// unlimited.
		case "tapEasy":
			GlobalNetwork.isAllowCollisions		= true;
			GlobalNetwork.isAllowFriendlyFires	= true;
			GlobalNetwork.isNoHUD				= false;
			
			GlobalNetwork.isUnlimitedAmmo		= false;
			GlobalNetwork.isUnlimitedCannon		= true;
			GlobalNetwork.isUnlimitedFuel		= true;
			GlobalNetwork.isNoDamage			= false;
			GlobalNetwork.isNoBlackOut			= false;
			GlobalNetwork.isNoOutsideView		= false;
			GlobalNetwork.isNoTargetView		= false;
			
			GlobalNetwork.isNoDamageIndicator	= false;
			GlobalNetwork.isNoFuelDisplay		= false;

			GlobalInput.easyFlightModel			= true;
			
			LoadMissionSelect();
			break;
			
		// Hard: everything is limited, the outside view is off and the easy flight model is off.
		case "tapHard":
			GlobalNetwork.isAllowCollisions		= true;
			GlobalNetwork.isAllowFriendlyFires	= true;
			GlobalNetwork.isNoHUD				= false;
			GlobalNetwork.isUnlimitedAmmo		= false;
			GlobalNetwork.isUnlimitedCannon		= false;
			GlobalNetwork.isUnlimitedFuel		= false;
			GlobalNetwork.isNoDamage			= false;
			GlobalNetwork.isNoBlackOut			= false;
			GlobalNetwork.isNoOutsideView		= true;
			GlobalNetwork.isNoTargetView		= false;
			GlobalNetwork.isNoDamageIndicator	= false;
			GlobalNetwork.isNoFuelDisplay		= false;
			
			GlobalInput.easyFlightModel			= false;
			
			LoadMissionSelect();
			break;
			
		// Realistic also turns off the HUD, the target view, the damage indicator and the fuel
		// display.
		case "tapRealistic":
			GlobalNetwork.isAllowCollisions		= true;
			GlobalNetwork.isAllowFriendlyFires	= true;
			GlobalNetwork.isNoHUD				= true;
			GlobalNetwork.isUnlimitedAmmo		= false;
			GlobalNetwork.isUnlimitedCannon		= false;
			GlobalNetwork.isUnlimitedFuel		= false;
			GlobalNetwork.isNoDamage			= false;
			GlobalNetwork.isNoBlackOut			= false;
			GlobalNetwork.isNoOutsideView		= true;
			GlobalNetwork.isNoTargetView		= true;
			GlobalNetwork.isNoDamageIndicator	= true;
			GlobalNetwork.isNoFuelDisplay		= true;
			
			GlobalInput.easyFlightModel			= false;
			
			LoadMissionSelect();
			break;
			
		}
	}
	
	void LoadMissionSelect() {
		// Cleared before the load so the next scene starts in offline mode.
		Global.playOnlineMode = false;
		Application.LoadLevel("online");
	}
}
