/*
 * Seeds the shared Global, GlobalDist and GlobalNetwork settings from its inspector values when
 * Awake finds no mission selected, or every time when alwaysActive is set. This lets a scene run
 * with preset terrain, aircraft, side, takeoff point, online mode and game rules. Because this
 * runs in Awake, the values are in place before the Start methods of objects loaded with the scene
 * read them, such as MissionLoader using Global.SelectedMissionPrefabName.
 */
using UnityEngine;

public class TestEnvPresetManager
	: MonoBehaviour 
{
	public bool alwaysActive = false;

	public bool loadMission									= true;

	public string gameVersion									= "3.5.0";
	public string terrainPrefabName							= "Terrain_North_Vietnam";
	public string terrainPrefabName_Store1					= "Terrain_North_Vietnam";
	public string terrainPrefabName_Store2					= "Terrain_North_Vietnam";
	
	public string missionPrefabName							= "Dynamic/NorthVietnam_BarrelRoll";
	public string missionPrefabNameStore1					= "Dynamic/NorthVietnam_BarrelRoll";
	public string missionPrefabNameStore2					= "Dynamic/NorthVietnam_BarrelRoll";

	public string[] missionPrefabNames;

	// Aircraft & Spawn
	public string aircraftNetworkPrefabName					= "heli_H-19_player_network";
	public string[] aircraftNetworkPrefabNameBaks; 
	public string aircraftType								= "heli";
	public string takeOffLocation							= "Nakkhon";
	public int playerSide 									= 2 ;
	public int loadoutConfigID 								= 0;
	public int missionIndex 								= 0;

	public Global.OnlineMode onlineMode;

	public string[] available_location_list;
	public GlobalDist.GameDistribution gameDist;

	public bool isAllowCollision = false;
	public bool isAllowFriendlyFires = false;
	public bool isNoDamage = false;
	public bool isUnlimitedAmmo = false;
	public bool isUnlimitedFuel = false;
	public bool isNoHUD = false;

	void Awake ()
	{
		if ( Global.SelectedMissionPrefabName == null || alwaysActive )
		{
			// With loadMission off, the mission name stays as it was, possibly null; then, unless
			// a tagged Mission object exists, MissionLoader loads nothing.
			if ( loadMission )
			{
				Global.SelectedMissionPrefabName = missionPrefabName;
			}

			GlobalDist.gameDist = gameDist;

			Global.playerSide = playerSide;
			Global.TerrainPrefabName = terrainPrefabName;
			Global.loadoutConfigID = loadoutConfigID;
			Global.PlayerAircraftType = aircraftType;
			Global.TakeoffLocation = takeOffLocation;
			Global.onlineMode = onlineMode;
			Global.PlayerAircraftName = aircraftNetworkPrefabName;
			// The mission index is written to PlayerPrefs rather than Global, so it persists
			// beyond this run.
			PlayerPrefs.SetInt(Utils.keyMissionIndex, missionIndex);

			GlobalNetwork.isAllowCollisions = isAllowCollision;
			GlobalNetwork.isAllowFriendlyFires = isAllowFriendlyFires;
			GlobalNetwork.isNoDamage = isNoDamage;
			GlobalNetwork.isUnlimitedAmmo = isUnlimitedAmmo;
			GlobalNetwork.isUnlimitedFuel = isUnlimitedFuel;
			GlobalNetwork.isNoHUD = isNoHUD;
			Global.gameVersion = gameVersion;

			Global.available_location_list = available_location_list;
		}
	}	
}
