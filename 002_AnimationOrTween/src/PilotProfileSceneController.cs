/*
 * Shows the pilot profile's callsign, maximum G and either offline or online career stats, chosen
 * by the first or any other item of a popup. Start loads the profile and restores the saved popup
 * choice. OK stores the choice text and the edited callsign, saves the profile and returns to the
 * intro with the splash skipped.
 */
using UnityEngine;

public class PilotProfileSceneController : MonoBehaviour 
{
	public UIPopupList popGameMode;
	
	public UIInput inCallsign;
	public UILabel txtMaxG;
	public UILabel txtAirkills;
	public UILabel txtGndkills;
	public UILabel txtFriendlykills;
	public UILabel txtDeaths;
	public UILabel txtEjections;
	public UILabel txtRescued;
	public UILabel txtVictory;
	public UILabel txtTotalPoint;
	
	void Start()
	{
		GlobalPilotProfile.LoadSettings();
		
		if (PlayerPrefs.HasKey("ProfileSelection"))
		{
			popGameMode.value = PlayerPrefs.GetString("ProfileSelection");	
			// Only the restored branch fills the labels here; the default branch sets the popup
			// alone.
			OnChangeGameMode();
		}
		else
		{
			popGameMode.value = popGameMode.items[0];	
		}
	}
	
	void loadOffline()
	{
		inCallsign.value     = GlobalPilotProfile.profileCallsign;
		txtMaxG.text         = GlobalPilotProfile.profileMaxG.ToString();
		txtAirkills.text     = GlobalPilotProfile.offline_profile_AA_Kills.ToString();
		txtGndkills.text     = GlobalPilotProfile.offline_profile_AG_Kills.ToString();
		txtFriendlykills.text = GlobalPilotProfile.offline_profile_Friendly_Kills.ToString();
		txtDeaths.text       = GlobalPilotProfile.offline_profile_death.ToString();
		txtEjections.text    = GlobalPilotProfile.offline_profile_ejection.ToString();
		txtRescued.text      = GlobalPilotProfile.offline_profile_rescues.ToString();
		txtVictory.text      = GlobalPilotProfile.offline_profile_victory.ToString();
		txtTotalPoint.text   = GlobalPilotProfile.offline_profile_total_points.ToString();		
	}
	
	void loadOnline()
	{
		inCallsign.value     = GlobalPilotProfile.profileCallsign;
		txtMaxG.text         = GlobalPilotProfile.profileMaxG.ToString();
		txtAirkills.text     = GlobalPilotProfile.online_profile_AA_Kills.ToString();
		txtGndkills.text     = GlobalPilotProfile.online_profile_AG_Kills.ToString();
		txtFriendlykills.text = GlobalPilotProfile.online_profile_Friendly_Kills.ToString();
		txtDeaths.text       = GlobalPilotProfile.online_profile_death.ToString();
		txtEjections.text    = GlobalPilotProfile.online_profile_ejection.ToString();
		txtRescued.text      = GlobalPilotProfile.online_profile_rescues.ToString();
		txtVictory.text      = GlobalPilotProfile.online_profile_victory.ToString();
		txtTotalPoint.text   = GlobalPilotProfile.online_profile_total_points.ToString();
	}
	
	// called by UIpopup box EventListener
	public void OnChangeGameMode()
	{
		// Index 0 means offline; any other index, including -1 for a value not in the list, shows
		// online stats.
		if (popGameMode.items.IndexOf(popGameMode.value) == 0)
		{
			loadOffline();	
		}
		else
		{
			loadOnline();	
		}
	}
	
	public void btnOK()
	{
		// The item text is stored, not its index, so Start restores it by matching that text.
		PlayerPrefs.SetString("ProfileSelection" , popGameMode.value);
		
		GlobalPilotProfile.profileCallsign = inCallsign.value;
		// Saves after the callsign is copied, so the new one is written.
		GlobalPilotProfile.SaveSettings();
		
		PlayerPrefs.SetInt(Utils.keySkipSplash , 1);
		Application.LoadLevel("intro");
	}
}
