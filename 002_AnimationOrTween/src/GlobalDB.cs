/*
 * Static aircraft lookups: an enum with helpers that add prefab suffixes, a free-aircraft check, a
 * map from display prefab names to aircraft names, and a map from those names to player prefab
 * names. Further helpers classify a prefab by type and test a location against Global's per-type
 * lists. The string tables are separate switches, so each table that should know an aircraft needs
 * its own entry. All lookups are exact and case-sensitive.
 */
using UnityEngine;

public class GlobalDB : MonoBehaviour
{
    /// <summary>
    /// Member names double as prefab name stems for GetDisplayPrefabName and GetPlayerPrefabName.
    /// </summary>
    public enum AircraftList
    {
        heli_H19,
        heli_H34,
        heli_CH47,
        heli_UH1D,
        heli_OH6,
        heli_UH1B,
        prop_T28,
        prop_A1H,
        heli_AH1G,
        jet_F100D,
        jet_F4D,
        jet_MIG17PF,
        jet_J6,
        jet_MIG21PFL,
        jet_F4B,
        jet_A4E,
        prop_A1J,
        jet_MIG21M
    };

    /// <summary>
    /// Appends _display to the enum name: jet_F4B gives jet_F4B_display.
    /// </summary>
    public static string GetDisplayPrefabName(AircraftList acf)
    {
        return acf.ToString() + "_display";
    }

    /// <summary>
    /// Appends _player to the enum name: heli_H19 gives heli_H19_player.
    /// </summary>
    public static string GetPlayerPrefabName(AircraftList acf)
    {
        return acf.ToString() + "_player";
    }

	/// <summary>
	/// Returns true only for the eight listed player prefab names, matched exactly; any other
	/// string, null included, gives false.
	/// </summary>
	public static bool checkFreeItem (string prefabName) {
        switch (prefabName)
        {
            case "heli_H-19_player":
            case "heli_H-34_player":
            case "heli_CH-47_player":
            case "heli_UH-1D_player":
            case "heli_OH-6_player":
            case "prop_A-1H_player":
            case "jet_MIG-17PF_player":
            case "jet_MIG19_player":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Maps a display prefab name, including its numbered prefix, to the aircraft name shown to
    /// players. Any other string gives "Unknown".
    /// </summary>
    public static string GetAircraftName(string displayName)
    {
        switch (displayName)
        {
            case "1.display_h-19_prefab":
                return "H-19 Chickasaw";
            case "2.display_h-34_prefab":
                return "H-34 Choctaw";
            case "3.display_ch-47_prefab":
                return "H-47 Chinook";
            case "4.display_uh-1d_prefab":
                return "H-1D Huey Slick";
            case "5.display_oh-6_prefab":
                return "OH-6A Cayuse";
            case "6.display_uh-1b_prefab":
                return "UH-1B Huey Gunship";
            case "7.display_t-28_prefab":
                return "T-28 Trojan VNAF";
            case "8.display_a-1_prefab":
                return "A-1H Skyraider USAF";
            case "9.display_ah-1_prefab":
                return "AH-1G Cobra";
            case "10.display_f-100d_prefab":
                return "F-100D Super Sabre";
            case "11.display_f-4_MIGCAP_prefab":
                return "F-4D Phantom II";
            case "13.display_MIG-17PF_prefab":
                return "MIG-17PF Fresco";
            case "15.display_MIG-19_prefab":
                return "J-6 Farmer";
            case "14.display_MIG-21_prefab":
                return "MIG-21PFL Fishbed";
            case "16.display_f-4b_USN_prefab":
                return "F-4B Phantom II";
            case "17.display_A-4E_USN_prefab":
                return "A-4E Skyhawk";
            case "18.display_a-1j_NAVY_prefab":
                return "A-1J Skyraider";
            case "20.display_MIG-21M_prefab":
                return "MIG-21M Fishbed";
            case "22.display_F-5E_prefab":
                return "F-5E Tiger II";
            case "23.display_F111_prefab":
                return "F-111A Aardvark";
            case "24.display_F-105D_prefab":
                return "F-105D Thunderchief";
            case "25.display_F-86F_prefab":
                return "F-86F Sabre";
            case "26.display_Mig-15bis_prefab":
                return "Mig-15Bis Fagot";
            default:
                return "Unknown";
        }
    }
		
	/// <summary>
	/// Takes a name produced by GetAircraftName and returns the player prefab name: "A-1J
	/// Skyraider" gives prop_A-1J_player. "T-28 Trojan VNAF" and every unlisted name, "Unknown"
	/// included, give null.
	/// </summary>
	public static string GetAircraftPlayerPrefabName (string aircraftName) {
        switch (aircraftName)
        {
            case "H-19 Chickasaw":
                return "heli_H-19_player";
            case "H-34 Choctaw":
                return "heli_H-34_player";
            case "H-47 Chinook":
                return "heli_CH-47_player";
            case "H-1D Huey Slick":
                return "heli_UH-1D_player";
            case "OH-6A Cayuse":
                return "heli_OH-6_player";
            case "UH-1B Huey Gunship":
                return "heli_UH-1B_player";
            case "T-28 Trojan VNAF":
                return null;
            case "A-1H Skyraider USAF":
                return "prop_A-1H_player";
            case "AH-1G Cobra":
                return "heli_AH-1G_player";
            case "F-100D Super Sabre":
                return "jet_F100D_player";
            case "F-4D Phantom II":
                return "jet_F-4D_USAF_player";
            case "MIG-17PF Fresco":
                return "jet_MIG-17PF_player";
            case "J-6 Farmer":
                return "jet_MIG19_player";
            case "MIG-21PFL Fishbed":
                return "jet_MIG21_player";
            case "F-4B Phantom II":
                return "jet_F-4B_NAVY_player";
            case "A-4E Skyhawk":
                return "jet_A4E_NAVY_player";
            case "A-1J Skyraider":
                return "prop_A-1J_player";
            case "MIG-21M Fishbed":
                return "jet_MIG21M_player";
            case "F-5E Tiger II":
                return "jet_F5E_player";
            case "F-111A Aardvark":
                return "bomber_F-111A_player";
            case "F-105D Thunderchief":
                return "bomber_F-105D_player";
            case "F-86F Sabre":
                return "jet_F-86F_player";
            case "Mig-15Bis Fagot":
                return "jet_Mig-15bis_player";
            default:
                return null;
        }
    }
		
	/// <summary>
	/// Classifies by substring, checked in the order heli, jet, prop, bomber, and the first hit
	/// wins. So bomber_F-111A_player gives bomber and jet_F100D_player gives fighter. No match
	/// returns null, and a null argument throws at the first Contains.
	/// </summary>
	public static string GetAircraftType (string aircraftPrefabName) {
		
		if(aircraftPrefabName.Contains("heli")) {
			return "heli";
		} else if(aircraftPrefabName.Contains("jet")) {
			return "fighter";
		} else if(aircraftPrefabName.Contains("prop")) {
			return "prop";
		} else if(aircraftPrefabName.Contains("bomber")) {
			return "bomber";
		}
		return null;
	}
	
	/// <summary>
	/// Returns true only if locationName appears in Global's location list for aircraftType.
	/// Unknown types, null included, fall through to false. The list for a known type must be
	/// filled first, since foreach over a null array throws.
	/// </summary>
	public static bool verifyLocation (string locationName, string aircraftType) {
		
		switch(aircraftType)
		{
			case "heli":
				
				foreach(string loc in Global.available_location_list_for_helis)
				{
					if(loc == locationName)	return true;
				}
				
				break;
			
			case "fighter":
				
				foreach(string loc in Global.available_location_list_for_fighters)
				{
					if(loc == locationName)	return true;
				}
				
				break;
			
			case "prop":
				
				foreach(string loc in Global.available_location_list_for_props)
				{
					if(loc == locationName)	return true;
				}
				
				break;
			
			case "bomber":
				
				foreach(string loc in Global.available_location_list_for_bombers)
				{
					if(loc == locationName)	return true;
				}
				
				break;
			
			// GetAircraftType never returns heavy, but Global.SetAircraftType can produce it.
			case "heavy":
				
				foreach(string loc in Global.available_location_list_for_heavys)
				{
					if(loc == locationName)	return true;
				}
				
				break;
		}
		
		return false;
	}
}
