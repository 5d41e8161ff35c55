/*
 * Static game-wide state: the selected title, mode, aircraft, locations, player side and tuning
 * constants. It also has helpers that turn the aircraft enum into a type string, build a version
 * tag and set the tail camera's delay mode.
 */
using UnityEngine;

public class Global : MonoBehaviour {

    public enum OnlineMode { OFFLINE, Survival, Unlimited, NoFriendlyFire, ExistingAircrafts }
    public enum GameMode { FREE, FULL, DEV }

    public static GlobalDist.GameTitle gameTitle;
	public static GameMode gameMode;
	public static OnlineMode onlineMode;

	public static string maxPlayerPerRoomSelector	= string.Empty;
	public static string gameDifficultySelector 	= string.Empty;

	public static string PreviousSceneName;
	public static string SelectedMissionPrefabName;
	public static string TakeoffLocation;

	public static string PlayerAircraftType;
    public static string PlayerAircraftName;
    public static string TerrainPrefabName;

    public static int ViewingAircraftIndex;

	public static string[] available_aircraft_list;
	public static string[] available_location_list;

	public static string[] available_location_list_for_fighters;
	public static string[] available_location_list_for_props;
	public static string[] available_location_list_for_helis;
	public static string[] available_location_list_for_bombers;
	public static string[] available_location_list_for_heavys;

	public static int	loadoutConfigID;
	public static int	playerSide;

	public static float	maxHeatSeekLockAngle = 120.0f;

	public static float SemiActiveRadarMissileMalRatio = 20.0f;
	public static float radarTerrainInterferenceDist = 200.0f;

	public static float spawnGraceDamageTime = 60.0f;

	public static string gameVersion;
	public static int gameBundleVersionCode;
	
	public static bool playOnlineMode; 

    /// <summary>
    /// Maps the profile's aircraft enum to the type strings that GlobalDB.verifyLocation switches
    /// on. A value with no case leaves PlayerAircraftType unchanged.
    /// </summary>
    public static void SetAircraftType(AircraftProfile.AcfType acfType)
    {
        switch(acfType)
        {
            case AircraftProfile.AcfType.fighter:
                PlayerAircraftType = "fighter";
                break;
            case AircraftProfile.AcfType.prop:
                PlayerAircraftType ="prop";
                break;
            case AircraftProfile.AcfType.heli:
                PlayerAircraftType = "heli";
                break;
            case AircraftProfile.AcfType.heavy:
                PlayerAircraftType = "heavy";
                break;
            case AircraftProfile.AcfType.bomber:
                PlayerAircraftType = "bomber";
                break;
        }
    }
	
	public static string composeGameVersion () {
        
        
		// Takes the first three characters, so "3.3.0" becomes "3.3"; a null gameVersion, or one
		// shorter than three characters, throws.
		string version = Global.gameVersion.Substring(0,3);
		
		string difficulty = gameDifficultySelector;
		
		// Survival clears the difficulty, so the tag ends with an underscore.
		if(onlineMode == Global.OnlineMode.Survival)
		{
			difficulty = string.Empty;
		}
        // KOREA tags leave out the saved mission index. With network code EU, Unlimited mode and
        // difficulty hard this gives KOREA_3.3_eu_Unlimited_hard. Other titles insert the index,
        // as in VIETNAM_3.3_4_eu_Survival_.
        if (gameTitle == GlobalDist.GameTitle.KOREA)
        {
            version = gameTitle + "_" + version + "_" + GlobalNetwork.NetworkCode.ToLower() + "_" + 
                onlineMode.ToString() + "_" + difficulty;
        }
        else
        {
            version = gameTitle + "_" + version + "_" + PlayerPrefs.GetInt(Utils.keyMissionIndex).ToString() + "_" + GlobalNetwork.NetworkCode.ToLower() + "_" +
                onlineMode.ToString() + "_" + difficulty;
        }
		
		// DEV builds append _BETA.
		if(gameMode == Global.GameMode.DEV) version += "_BETA";
		
		return version; 
	}

    /// <summary>
    /// Sets delayMode on the CameraMountScript of the parent of cameraTail; nothing happens if no
    /// active object has that name.
    /// </summary>
    public static void tailCamMountDelayMode(bool mode)
    {
        GameObject tailCamera = GameObject.Find("cameraTail");
        if (tailCamera) tailCamera.transform.parent.GetComponent<CameraMountScript>().delayMode = mode;
        }
    }
