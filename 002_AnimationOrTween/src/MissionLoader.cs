/*
 * Puts the selected mission into the scene and starts it. Start hides any object tagged Mission.
 * LoadMission re-enables that object, or else finds or loads the mission named in
 * Global.SelectedMissionPrefabName. It then fills GameManager's spawn spots and, three seconds
 * later, broadcasts GameStart and InitMission. UnlockMission clears a mission's lock key.
 */
using UnityEngine;

public class MissionLoader : MonoBehaviour
{
	public GameManager gameManager;
	public GameObject developingMission;
	public string missionPrefabPath = "MainPrefabs/Missions/";
	
	private int missionIndex;
	
	void Start()
	{
		// FindGameObjectWithTag returns only active objects, so a hand-placed mission must be
		// active at load; this replaces any inspector value.
		developingMission = GameObject.FindGameObjectWithTag("Mission");

		if (developingMission)
		{
			developingMission.SetActive(false);
		}
	}
	
	public System.Collections.IEnumerator LoadMission ()
	{
		Debug.LogWarning("MissionLoader STEP 2 => Mission: " + Global.SelectedMissionPrefabName + " Loaded");

		if (developingMission == null)
		{
			Debug.Log("Load mission " + Global.SelectedMissionPrefabName);
			
			GameObject go = GameObject.Find(Global.SelectedMissionPrefabName);
			
			if (go == null)
			{
				Debug.LogWarning(missionPrefabPath + Global.SelectedMissionPrefabName);
				
				if (Global.SelectedMissionPrefabName != null)
				{
					var mission = (GameObject)Instantiate(Resources.Load(missionPrefabPath + Global.SelectedMissionPrefabName));
					// Parenting the mission under the loader keeps it within reach of the
					// broadcasts below, which go only to this object and its children.
					mission.transform.parent = transform;
					mission.transform.localPosition = Vector3.zero;
				}

			}else
			{
				go.SetActive(true);
			}
			
		}else if (developingMission != null)
		{
			Debug.Log("Enable developing mission");
			developingMission.SetActive(true);
			
		}else
		{
			var mission = (GameObject)Instantiate(Resources.Load(missionPrefabPath + "Mission1"));
			mission.transform.parent = transform;
			mission.transform.localPosition = Vector3.zero;
		}

		gameManager.spawnSpots = FindSpawnSpots("spawnSpot");

		yield return new WaitForSeconds(3f);
		
		BroadcastMessage("GameStart");
		BroadcastMessage("InitMission", SendMessageOptions.DontRequireReceiver);
	}
	
	GameObject[] FindSpawnSpots (string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}
	
	System.Collections.IEnumerator UnlockMission (int missionIndex)
	{
		// The mission select reads mission N's lock under N+1 (its index 0 is the debug profile).
		string missionKeyName = Utils.keyMissionLock + (missionIndex + 1);

		yield return new WaitForSeconds(1f);
		// Example: UnlockMission(6) reads the key for 7. The notice shows only while that key is
		// missing or 1, and SetInt(0) then silences repeats.
		if (!PlayerPrefs.HasKey(missionKeyName) || PlayerPrefs.GetInt(missionKeyName) == 1)
		{
			BroadcastMessage("showText", "Unlocked Mission #" + missionIndex);
		}
		PlayerPrefs.SetInt(missionKeyName, 0);
	}
}
