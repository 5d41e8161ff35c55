/*
 * Per-mission data held on a mission profile prefab: who may play it, which mission, terrain and
 * take-off locations the flight gets, its online mode, its display texts, lock state and start
 * time.
 */
using UnityEngine;

public class MissionProfile : MonoBehaviour
{
	public enum Availability
	{
		FullVersionOnly,
		FaceBookLike,	
		PutRating,
		Free
	}
		
	
	public Availability availability;
	public string location_prefab_name;
	public int missionIndex;
	public string missionPrefabName;
	
	public string displayAircraftPrefab_name;
	
	/// <summary>
	/// The scene builders fill only this list and the fighter one; the other per-type lists stay
	/// null.
	/// </summary>
	public string[] takeOffLocations;
	public string[] takeOffLocationsForHeli;
	public string[] takeOffLocationsForFighter;
	public string[] takeOffLocationsForProp;
	public string[] takeOffLocationsForBomber;
	public string[] takeOffLocationsForHeavy;
	
	public Global.OnlineMode onlineMode = Global.OnlineMode.Unlimited;
	public string title = "mission";
	public string objective = "blah";
	public string equipment = "blah";
	public string reward = "blank";
	
	public string threats = string.Empty;
	public string supports = string.Empty;
	public string bases = string.Empty;
	
	public bool locked = true;
	
	public float startHour = -1;
	public float startMin = -1;
}
