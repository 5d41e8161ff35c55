/*
 * Drives the single-player setup screen, which has a campaign popup, a difficulty popup and
 * continue and back buttons. Start fills the campaign popup and restores both selections from
 * PlayerPrefs. The popup handlers send the campaign index through BroadcastMessage to components
 * on this GameObject and its children, such as MissionListing, and store the selections. Continue
 * maps the difficulty item index 0 to 3 onto static GlobalNetwork and GlobalInput flags, then
 * loads the aircrafts scene.
 */
using UnityEngine;

public class SinglePlayerSceneController : MonoBehaviour
{
	public string[] avail_campaigns;
	public UIPopupList popDiff;
	public UIPopupList popCampaign;

	// Use this for initialization
	void Start ()
	{
		popCampaign.items.Clear();

		for (int i = 0; i < avail_campaigns.Length; i++)
		{
			popCampaign.items.Add(avail_campaigns[i]);
		}

		// GetInt defaults to 0, so the first campaign is chosen on a first run; a stored index
		// beyond the list would be out of range.
		popCampaign.value = popCampaign.items[PlayerPrefs.GetInt("popCampaign_OnValChange")];

		// When no difficulty has been saved yet, the first item is used.
		if (!PlayerPrefs.HasKey("popDiff_OnValChange"))
		{
			popDiff.value = popDiff.items[0];
		}
		else
		{	
			popDiff.value = PlayerPrefs.GetString("popDiff_OnValChange");
		}
	}

	public void popCampaign_OnValChange()
	{
		// Sends the position of the chosen campaign, not its name; MissionListing compares it with
		// its campaign_index.
		BroadcastMessage ("OnSelectCampaign", popCampaign.items.IndexOf (popCampaign.value));
		
		PlayerPrefs.SetInt ("popCampaign_OnValChange", popCampaign.items.IndexOf (popCampaign.value));
	}

	public void popMission_OnValChange()
	{
		// Also passes the campaign index, because each listing reads the chosen mission from its
		// own popup.
		BroadcastMessage ("OnSelectMission",  popCampaign.items.IndexOf (popCampaign.value));
	} 

	public void popDiff_OnValChange ()
	{
		// LateFunc saves one second later whatever value the popup holds then; each change in that
		// second schedules another call.
		Invoke ("LateFunc", 1.0f);
	}

	void LateFunc()
	{
		PlayerPrefs.SetString ("popDiff_OnValChange", popDiff.value);
	}

	public void btnContinue_OnClick ()
	{
		// Item order must match the cases: 0 Arcade, 1 Easy, 2 Hard, 3 Realistic. Any other index,
		// such as -1, skips the switch and leaves the flags as they were, but the scene still
		// loads.
		int select_index = popDiff.items.IndexOf (popDiff.value);

		switch (select_index)
		{
			case 0:
				Debug.Log ("Arcade Mode");

                // Arcade is the only mode that turns collisions off, yet unlike the mission preset
                // it allows damage.
                GlobalNetwork.isAllowCollisions = false;
                GlobalNetwork.isAllowFriendlyFires = true;
                GlobalNetwork.isNoHUD = false;
                GlobalNetwork.isUnlimitedAmmo = true;
                GlobalNetwork.isUnlimitedCannon = true;
                GlobalNetwork.isUnlimitedFuel = true;
                GlobalNetwork.isNoDamage = false;
                GlobalNetwork.isNoBlackOut = true;
                GlobalNetwork.isNoOutsideView = false;
                GlobalNetwork.isNoTargetView = false;

                GlobalInput.easyFlightModel = true;

                GlobalNetwork.isNoDamageIndicator = false;
                GlobalNetwork.isNoFuelDisplay = false;

                break;

			case 1:
				Debug.Log ("Easy Mode");
				
                GlobalNetwork.isAllowCollisions = true;
                GlobalNetwork.isAllowFriendlyFires = true;
                GlobalNetwork.isNoHUD = false;
                GlobalNetwork.isUnlimitedAmmo = false;
                GlobalNetwork.isUnlimitedCannon = false;
                GlobalNetwork.isUnlimitedFuel = false;
                GlobalNetwork.isNoDamage = false;
                GlobalNetwork.isNoBlackOut = true;
                GlobalNetwork.isNoOutsideView = false;
                GlobalNetwork.isNoTargetView = false;

                GlobalInput.easyFlightModel = true;

                GlobalNetwork.isNoDamageIndicator = false;
                GlobalNetwork.isNoFuelDisplay = false;

                break;

			case 2:
				Debug.Log ("Hard Mode");
				
                GlobalNetwork.isAllowCollisions = true;
                GlobalNetwork.isAllowFriendlyFires = true;
                GlobalNetwork.isNoHUD = false;
                GlobalNetwork.isUnlimitedAmmo = false;
                GlobalNetwork.isUnlimitedCannon = false;
                GlobalNetwork.isUnlimitedFuel = false;
                GlobalNetwork.isNoDamage = false;
                // Hard differs from Easy in removing blackout protection, outside and target
                // views, the easy flight model, the damage indicator and the fuel display.
                GlobalNetwork.isNoBlackOut = false;
                GlobalNetwork.isNoOutsideView = true;
                GlobalNetwork.isNoTargetView = true;

                GlobalInput.easyFlightModel = false;

                GlobalNetwork.isNoDamageIndicator = true;
                GlobalNetwork.isNoFuelDisplay = true;

                break;

			case 3:
				Debug.Log ("Realistic Mode");

                GlobalNetwork.isAllowCollisions = true;
                GlobalNetwork.isAllowFriendlyFires = true;
                // Realistic matches Hard apart from hiding the HUD.
                GlobalNetwork.isNoHUD = true;
                GlobalNetwork.isUnlimitedAmmo = false;
                GlobalNetwork.isUnlimitedCannon = false;
                GlobalNetwork.isUnlimitedFuel = false;
                GlobalNetwork.isNoDamage = false;
                GlobalNetwork.isNoBlackOut = false;
                GlobalNetwork.isNoOutsideView = true;
                GlobalNetwork.isNoTargetView = true;

                GlobalInput.easyFlightModel = false;

                GlobalNetwork.isNoDamageIndicator = true;
                GlobalNetwork.isNoFuelDisplay = true;

                break;
		}

		Application.LoadLevel ("aircrafts");
	}
	
	public void btnBack_OnClick ()
	{
        // Sets the skip-splash flag before returning to the intro scene.
        PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
        Application.LoadLevel ("intro");
	}
}
