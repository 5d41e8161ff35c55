/*
 * Fills a mission popup for one campaign and, when a mission is picked, instantiates that
 * mission's prefab, builds a text brief from its components and copies its settings into static
 * globals. Each instance belongs to one campaign_index, and OnSelectCampaign and OnSelectMission
 * act only when the broadcast index matches it. The number of listed missions comes from the
 * PlayerPrefs key "campaign_lock_index_" plus the campaign index. Awake reads that key, and
 * UnlockNextMission raises it for the campaign last stored in the static selectedCampaignIndex.
 * OnSelectMission relies on the popup items that OnSelectCampaign added.
 */
using UnityEngine;

public class MissionListing : MonoBehaviour
{
    public UIPopupList popMission;
    public UILabel lblMissionDesc;
    public int campaign_index;
    public GameObject[] goMissions;
    /// <summary>
    /// Count of missions offered in the popup; it stays 1 unless a stored value exists for this
    /// campaign.
    /// </summary>
    public int campaign_lock_index = 1;

    /// <summary>
    /// Static so that UnlockNextMission, which has no instance, knows which campaign key to update.
    /// </summary>
    public static int selectedCampaignIndex;
    public static int selectedCampaignLockIndex;

    /// <summary>
    /// Mission prefab instance currently shown; it is destroyed before the next one is created.
    /// </summary>
    GameObject goMission;
	// Use this for initialization
	void Awake ()
    {
        if (PlayerPrefs.HasKey("campaign_lock_index_" + campaign_index))
        {
            campaign_lock_index = PlayerPrefs.GetInt("campaign_lock_index_" + campaign_index);
        }
	}

    public static void UnlockNextMission(int nextMission)
    {
        // GetInt returns 0 when the key is absent, so the first unlock for a campaign always
        // stores nextMission.
        int limit = PlayerPrefs.GetInt("campaign_lock_index_" + selectedCampaignIndex);

        // Keeps the stored count from going down. For example, with 3 stored and nextMission 2, 3
        // is written back.
        if (nextMission < limit)
        {
            nextMission = limit;
        }

        PlayerPrefs.SetInt("campaign_lock_index_" + selectedCampaignIndex, nextMission);
    }

	void OnSelectCampaign(int index)
    {
		if (campaign_index == index)
		{
            popMission.items.Clear();

            // Clamps a stored count to the prefabs that exist. For example, 5 stored with 3
            // prefabs lists 3 missions.
            campaign_lock_index = Mathf.Min(campaign_lock_index, goMissions.Length);

            for (int i = 0; i < campaign_lock_index; i++)
            {
				popMission.items.Add ("Mission #" + (i+1) + " of " + goMissions.Length);
            }

            // Preselects the highest unlocked mission; with a count of 0 the index here would be
            // -1.
            popMission.value = popMission.items[campaign_lock_index - 1];

            selectedCampaignIndex = index;
            selectedCampaignLockIndex = campaign_lock_index;

            Debug.Log("Select campagin # " + selectedCampaignIndex + ", limit: " + selectedCampaignLockIndex);
		}
    }

    void OnSelectMission(int index)
    {
        if (campaign_index != index)
        {
            return;
        }

		Debug.Log ("OnValChange: " + campaign_index);

        if (goMission)
        {
            Destroy(goMission);
        }

        // The label position equals the prefab index because labels were added in goMissions
        // order.
        int selected_index = popMission.items.IndexOf (popMission.value); 

        goMission = (GameObject) Instantiate (goMissions[selected_index]);

        MissionProfile profile = goMission.GetComponent<MissionProfile>();

        string missionDesc = "* MISSION BRIEF\n\n";

        missionDesc += profile.objective + "\n\n";

        missionDesc += "* THREATS\n\n";
        missionDesc += profile.threats + "\n\n";

        missionDesc += "* SUPPORTS\n\n";
        missionDesc += profile.supports + "\n\n";

        missionDesc += "* BASES\n\n";
        missionDesc += profile.bases + "\n\n";

        missionDesc += "* EQUIPMENTS\n\n";

        // Expects the mission prefab to carry both MissionProfile and AircraftFilter components.
        AircraftFilter af = goMission.GetComponent<AircraftFilter>();
        for (int i = 0; i < af.aircraftList.Length; i++)
        {
            missionDesc += GlobalDB.GetAircraftName(af.aircraftList[i]) + "\n";
        }

        lblMissionDesc.text = missionDesc;

        Global.SelectedMissionPrefabName = profile.missionPrefabName;

        Debug.Log("Select Mission: " + Global.SelectedMissionPrefabName);

        PlayerPrefs.SetString(Utils.keyLocationName, profile.location_prefab_name);

        Global.available_location_list = profile.takeOffLocations;

        // The per-type takeoff lists are replaced only when the profile has takeoff locations;
        // otherwise the earlier values stay.
        if (profile.takeOffLocations.Length > 0)
        {
            Global.TakeoffLocation = profile.takeOffLocations[0];

            Global.available_location_list_for_fighters = profile.takeOffLocationsForFighter;
            Global.available_location_list_for_helis = profile.takeOffLocationsForHeli;
            Global.available_location_list_for_props = profile.takeOffLocationsForProp;
            Global.available_location_list_for_bombers = profile.takeOffLocationsForBomber;
            Global.available_location_list_for_heavys = profile.takeOffLocationsForHeavy;
        }

        // The profile's online mode is used only when playOnlineMode is set; otherwise OFFLINE is
        // forced.
        Global.onlineMode = Global.playOnlineMode ? profile.onlineMode : Global.OnlineMode.OFFLINE;

        Global.TerrainPrefabName = profile.location_prefab_name;

        GlobalDifficulty.startHour = profile.startHour;
        GlobalDifficulty.startMin = profile.startMin;

        // These preset flags last only until btnContinue_OnClick, whose difficulty cases each set
        // these same flags again.
        GlobalNetwork.isAllowCollisions = true;
        GlobalNetwork.isAllowFriendlyFires = true;
        GlobalNetwork.isNoHUD = false;
        GlobalNetwork.isUnlimitedAmmo = true;
        GlobalNetwork.isUnlimitedCannon = true;
        GlobalNetwork.isUnlimitedFuel = true;
        GlobalNetwork.isNoDamage = true;
        GlobalNetwork.isNoBlackOut = true;
        GlobalNetwork.isNoOutsideView = false;
        GlobalNetwork.isNoTargetView = false;

        GlobalInput.easyFlightModel = true;

        GlobalNetwork.isNoDamageIndicator = false;
        GlobalNetwork.isNoFuelDisplay = false;
    }
}
