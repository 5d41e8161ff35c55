/*
 * Controls the room-size and difficulty popups for public online games. They are hidden offline,
 * in private games and in NoFriendlyFire mode, and then the selector strings in Global stay empty.
 * Otherwise Start restores the saved choices, and OnOptionChanged saves them, sets
 * MaxPlayersPerRoom from roomSizeOptions and applies the difficulty preset to GlobalNetwork and
 * GlobalInput. Update keeps the popups' visibility in step with the same conditions each frame.
 */
using UnityEngine;

public class OnlineGameRoomController : MonoBehaviour 
{
	public UIPopupList popRoomSizeSelector;
	public UIPopupList popGameDifficultySelector;
	/// <summary>
	/// Parallel to the room-size popup's items: entry i is the player count for item i.
	/// </summary>
	public int[] roomSizeOptions;
	
	void Start()
	{
		if (Global.playOnlineMode == false || GlobalNetwork.isPrivateGame == true || Global.onlineMode == Global.OnlineMode.NoFriendlyFire)
		{
			popRoomSizeSelector.gameObject.SetActive(false);
			popGameDifficultySelector.gameObject.SetActive(false);
			
			Global.gameDifficultySelector  = string.Empty;
			Global.maxPlayerPerRoomSelector = string.Empty;	
		}
		else
		{
			// The difficulty is saved and read under a version-suffixed key, the room size key has none;
			// what is read back is applied as a change of the popups applies it.
			if (PlayerPrefs.HasKey("popGameDifficultySelector_" + Global.gameVersion))
			{
				popGameDifficultySelector.value = PlayerPrefs.GetString("popGameDifficultySelector_" + Global.gameVersion);
				
				popRoomSizeSelector.value       = PlayerPrefs.GetString("popRoomSizeSelector");
				OnOptionChanged();
			}	
		
			// Runs after OnOptionChanged, which empties maxPlayerPerRoomSelector, so the popup
			// value is put back here; spaces in the difficulty become underscores ("a b" gives
			// "a_b").
			Global.gameDifficultySelector   = popGameDifficultySelector.value.Replace(' ' , '_');
			Global.maxPlayerPerRoomSelector = popRoomSizeSelector.value;
		}
	}
	
	void Update()
	{
		// Hides the selectors in the same cases as Start.
		if ((Global.playOnlineMode == true  && Global.onlineMode == Global.OnlineMode.NoFriendlyFire)
		||  (Global.playOnlineMode == false) || GlobalNetwork.isPrivateGame)
		{
			popRoomSizeSelector.gameObject.SetActive(false);
			popGameDifficultySelector.gameObject.SetActive(false);
		}
		else
		{
			popRoomSizeSelector.gameObject.SetActive(true);
			popGameDifficultySelector.gameObject.SetActive(true);
		}
	}
	
	public void OnOptionChanged()
	{
		// Same hidden-popup conditions as Start, so nothing is saved or applied while the popups
		// are hidden.
		if (Global.playOnlineMode == false || GlobalNetwork.isPrivateGame || Global.onlineMode == Global.OnlineMode.NoFriendlyFire)
		{
			return;
		}
		
		PlayerPrefs.SetString("popGameDifficultySelector_" + Global.gameVersion, popGameDifficultySelector.value);
		PlayerPrefs.SetString("popRoomSizeSelector"      , popRoomSizeSelector.value);
		
		
		Global.gameDifficultySelector   = popGameDifficultySelector.value.Replace(' ' , '_');
		Global.maxPlayerPerRoomSelector = string.Empty;
		
		// The selected value must be one of the popup's items; otherwise IndexOf returns -1 and
		// the array lookup throws.
		GlobalNetwork.MaxPlayersPerRoom = roomSizeOptions[popRoomSizeSelector.items.IndexOf(popRoomSizeSelector.value)];
		Debug.LogWarning("Going to connect: " + Global.composeGameVersion());
		Debug.LogWarning("with " + GlobalNetwork.MaxPlayersPerRoom + " players per room");
		BroadcastMessage("QueryStats");
		
		// Presets by item position. 0 turns on the easy flight model with every flag off. 1 adds
		// collisions and removes the outside and target views and the damage and fuel displays. 2
		// also allows friendly fire and removes the HUD. Unlimited ammo, cannon and fuel, no
		// damage and no blackout are off in all three, and any other index leaves the flags as
		// they were.
		switch(popGameDifficultySelector.items.IndexOf(popGameDifficultySelector.value))
					{
						case 0: // semi-arcade
							GlobalNetwork.isAllowCollisions    = false;
							GlobalNetwork.isAllowFriendlyFires = false;
							GlobalNetwork.isNoHUD			   = false;
							GlobalNetwork.isUnlimitedAmmo      = false;
							GlobalNetwork.isUnlimitedCannon    = false;
							GlobalNetwork.isUnlimitedFuel      = false;
							GlobalNetwork.isNoDamage 		   = false;
							GlobalNetwork.isNoBlackOut   	   = false;
							GlobalNetwork.isNoOutsideView      = false;
							GlobalNetwork.isNoTargetView       = false;
							
							GlobalInput.easyFlightModel        = true;
							GlobalNetwork.isNoDamageIndicator  = false;
							GlobalNetwork.isNoFuelDisplay      = false;
						break;
						
						case 1: // hardcore
							GlobalNetwork.isAllowCollisions    = true;
							GlobalNetwork.isAllowFriendlyFires = false;
							GlobalNetwork.isNoHUD			   = false;
							GlobalNetwork.isUnlimitedAmmo      = false;
							GlobalNetwork.isUnlimitedCannon    = false;
							GlobalNetwork.isUnlimitedFuel      = false;
							GlobalNetwork.isNoDamage 		   = false;
							GlobalNetwork.isNoBlackOut   	   = false;
							GlobalNetwork.isNoOutsideView      = true;
							GlobalNetwork.isNoTargetView       = true;
							
							GlobalInput.easyFlightModel        = false;
							GlobalNetwork.isNoDamageIndicator  = true;
							GlobalNetwork.isNoFuelDisplay      = true;
						break;
						
						case 2: // iron man
							GlobalNetwork.isAllowCollisions    = true;
							GlobalNetwork.isAllowFriendlyFires = true;
							GlobalNetwork.isNoHUD			   = true;
							GlobalNetwork.isUnlimitedAmmo      = false;
							GlobalNetwork.isUnlimitedCannon    = false;
							GlobalNetwork.isUnlimitedFuel      = false;
							GlobalNetwork.isNoDamage 		   = false;
							GlobalNetwork.isNoBlackOut   	   = false;
							GlobalNetwork.isNoOutsideView      = true;
							GlobalNetwork.isNoTargetView       = true;
							
							GlobalInput.easyFlightModel        = false;
							GlobalNetwork.isNoDamageIndicator  = true;	
							GlobalNetwork.isNoFuelDisplay      = true;
						break;
					}
		
	}
}
