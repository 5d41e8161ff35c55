/*
 * Lets the player page through mission profile prefabs loaded from Resources, showing one at a
 * time with its texts and the action button its lock state and availability call for. Start
 * restores the last index saved for this scene, clamps it and calls LoadProfile, which also writes
 * the choice into Global, GlobalDifficulty and PlayerPrefs for later scenes. TouchTap moves the
 * index or leaves the scene, and Update shows the arrows that fit the index.
 */
using UnityEngine;
using System.Collections;

public class MissionSelectionManager : MonoBehaviour 
{
	public MissionSelectionManager myComponent;
	public GlobalDist.GameDistribution myDist;

	public CameraMover camMover;
	public string missionProfilePrefabPath;
	public string[] missionProfile_prefab_name;
	
	public TextMesh txtTitle;
	public TextMesh txtObjective;
	public TextMesh txtEquipment;
	public TextMesh txtReward;
	
	GameObject currentGO;
	MissionProfile currentProfile;
	
	public GameObject btnFreeUnlock;
	public GameObject btnLocked;
	public GameObject btnContinue;
	public GameObject btnDownloadFullVersion;
	public GameObject btnNext;
	public GameObject btnPrev;
	
	int position;
	int maxPos;
	int minPos;
	
	bool lockAllbutton;

	// Use this for initialization
	void Start () 
	{
		minPos = 1; // in debug mode, the index 0 contains debug profile scene.
		
		// Destroys the component referenced by myComponent when this one's distribution doesn't
		// match, and skips loading a profile.
		if (myDist != GlobalDist.gameDist)
		{
			Destroy(myComponent);	
		}
		else
		{
			// The index is kept per scene name, so each mission-select scene remembers its own
			// page.
			if (PlayerPrefs.HasKey(Utils.keyPrevMissionSelectIndex + "_" + Application.loadedLevelName))
			{
				position = 	PlayerPrefs.GetInt(Utils.keyPrevMissionSelectIndex + "_" + Application.loadedLevelName);
			}
			
			maxPos = missionProfile_prefab_name.Length;
			// Clamps to minPos..maxPos-1; with a single entry the second check wins and index 0 is
			// loaded.
			if (position < minPos)
			{
				position = minPos;
			}
			
			if (position >= maxPos)
			{
				position = maxPos-1;
			}
	
			LoadProfile(position);
		}
	}
	
	void OnDestroy()
	{
		Global.PreviousSceneName = Application.loadedLevelName;	
	}
	
	IEnumerator TouchTap(string source)
	{
		// Set by Continue, so taps during its one-second camera move and the scene load are
		// ignored.
		if (lockAllbutton == false)
		{	
			audio.Play();
			switch (source)
			{
				case "btnNext":
					position++;
					if (position >= (maxPos-1))
					{
						position = (maxPos-1);
					}
					LoadProfile(position);
				break;
			
				case "btnPrev":
					position--;
					// At minPos the decrement is undone, so the first shown profile stays at index
					// 1.
					if (position <= (minPos))
					{
						position = minPos;
					}
					
					LoadProfile(position);
				break;
			
				case "btnContinue":
					lockAllbutton = true;
					camMover.SetCurrentPos(1);
					yield return new WaitForSeconds(1.0f);
					
					if (GlobalNetwork.isPrivateGame && Global.playOnlineMode)
					{
						Application.LoadLevel("network_private_settings");	
					}
					else
					{
						Application.LoadLevel("aircrafts");
					}
				break;
				
				case "btnAbort":
					camMover.SetCurrentPos(1);
					PlayerPrefs.SetInt(Utils.keySkipSplash , 1);
					
					yield return new WaitForSeconds(1.0f);
					Application.LoadLevel("intro");
				break;
				
				case "btnDownloadFullVersion":
					// A stored 1 under keyRequireSerialKey sends the player to the purchase scene
					// instead of the store page.
					if (PlayerPrefs.GetInt(Utils.keyRequireSerialKey) == 1)
					{
						Application.LoadLevel("purchase");
					}
					else
					{
						Utils.OpenAppStoreURL_FULL();						
					}
				break;
			}
		}
		
		yield return new WaitForSeconds(0.0f);
	}
	
	void LoadProfile(int index)
	{
		PlayerPrefs.SetInt(Utils.keyPrevMissionSelectIndex + "_" + Application.loadedLevelName , index);
		
		// The previous profile object is destroyed and unused assets are released before the next
		// prefab is loaded, so only one profile is in the scene at a time.
		if (currentGO != null)
		{
			Destroy(currentGO);
			Resources.UnloadUnusedAssets();
		}
		
		// The prefab path is the folder prefix joined to the name; the prefab must carry a
		// MissionProfile component, which is read just below.
		currentGO = (GameObject)Instantiate(Resources.Load(missionProfilePrefabPath + missionProfile_prefab_name[index]));
		currentGO.transform.parent = transform;
		currentGO.transform.localPosition = Vector3.zero;
		currentGO.transform.rotation = Quaternion.identity;		
		
		currentProfile = currentGO.GetComponent<MissionProfile>();
		
		txtTitle.text = currentProfile.title;
		txtObjective.text = currentProfile.objective;
		txtEquipment.text = currentProfile.equipment;
		txtReward.text =  currentProfile.reward;
		
		// All four action buttons start hidden, and each branch below turns on at most one of
		// them.
		btnDownloadFullVersion.SetActive(false);
		btnFreeUnlock.SetActive(false);
		btnContinue.SetActive(false);
		btnLocked.SetActive(false);
		
		// Lock keys are numbered from 1, so index 1 uses suffix 2.
		string keyMissionLock = Utils.keyMissionLock + (index+1).ToString();
		
		// A stored value overrides the prefab: the mission stays locked only if the store says 1
		// and the prefab is locked, so a stored 0 unlocks a locked prefab. Without a stored value,
		// the prefab's own state is written.
		if (PlayerPrefs.HasKey(keyMissionLock))
		{
			if (PlayerPrefs.GetInt(keyMissionLock) == 1 && currentProfile.locked)
			{
				currentProfile.locked = true;
			}
			else
			{
				currentProfile.locked = false;	
			}
		}
		else
		{
			if (currentProfile.locked)
			{
				PlayerPrefs.SetInt(keyMissionLock , 1);
			}
			else
			{
				PlayerPrefs.SetInt(keyMissionLock , 0);
			}
		}
		
		
		if (currentProfile.locked == true)
		{
			switch(currentProfile.availability)
			{
					// full version only mission. Show user to purchase the full version screen.
				case MissionProfile.Availability.FullVersionOnly:
					// FREE offers the full version, DEV may play anyway, and any other mode shows
					// the locked button.
					if (Global.gameMode == Global.GameMode.FREE)
					{
						btnDownloadFullVersion.SetActive(true);
					}
					else
						if (Global.gameMode == Global.GameMode.DEV)
					{
						btnContinue.SetActive(true);	
					}
					else
					{
						btnLocked.SetActive(true);	
					}
				break;
				
				case MissionProfile.Availability.PutRating:
					btnFreeUnlock.SetActive(true);
				break;
				
				// in demo version, the user can unlock the mission by facebook like?
				case MissionProfile.Availability.FaceBookLike:
					btnFreeUnlock.SetActive(true);
				break;
				
				// hmm, should never come here.
				case MissionProfile.Availability.Free:
					btnContinue.SetActive(true);
				break;	
			}
		}
		else
		{
			switch(currentProfile.availability)
			{
					// full version only mission. Show user to purchase the full version screen.
				case MissionProfile.Availability.FullVersionOnly:
					// Even when unlocked, a full-version mission can't be continued in FREE mode.
					if (Global.gameMode == Global.GameMode.FREE)
					{
						btnDownloadFullVersion.SetActive(true);
					}
					else
					{
						btnContinue.SetActive(true);
					}
				break;
				
				default:
					btnContinue.SetActive(true);		
				break;	
			}
		}
		
		
		// Stored 1-based from position, which every call here passes as index.
		PlayerPrefs.SetInt(Utils.keyMissionIndex , position+1);
		
		// This will be used by any actual game scene later to load mission scenario
		Global.SelectedMissionPrefabName = currentProfile.missionPrefabName;
		Debug.Log("Select Mission: " + Global.SelectedMissionPrefabName);
		
		PlayerPrefs.SetString(Utils.keyLocationName  , currentProfile.location_prefab_name);
		
		// This will be used by any aircraft selection screen later.
		Global.available_location_list = currentProfile.takeOffLocations;
		
		// With no take-off locations, TakeoffLocation and the per-aircraft lists keep whatever
		// earlier values they had.
		if (currentProfile.takeOffLocations.Length > 0)
		{
			Global.TakeoffLocation = currentProfile.takeOffLocations[0];
			
			Global.available_location_list_for_fighters = currentProfile.takeOffLocationsForFighter;
			Global.available_location_list_for_helis    = currentProfile.takeOffLocationsForHeli;
			Global.available_location_list_for_props    = currentProfile.takeOffLocationsForProp;
			Global.available_location_list_for_heavys    = currentProfile.takeOffLocationsForHeavy;
			Global.available_location_list_for_bombers    = currentProfile.takeOffLocationsForBomber;	
		}
		
		
		// Offline play always gets OFFLINE, whatever the profile's online mode.
		Global.onlineMode = Global.playOnlineMode ? currentProfile.onlineMode : Global.OnlineMode.OFFLINE;
		
		Global.TerrainPrefabName = currentProfile.location_prefab_name;
		
		GlobalDifficulty.startHour = currentProfile.startHour;
		GlobalDifficulty.startMin  = currentProfile.startMin;
		
		// Lets this object and its children refresh from the new globals.
		BroadcastMessage("QueryStats");
	}
	
	void Update()
	{
		// With at most one shown profile (index 0 is never shown), both arrows are hidden.
		if (maxPos <= minPos + 1)
		{
			btnPrev.SetActive(false);
			btnNext.SetActive(false);
			
			return;
		}
		
		if (position == minPos)
		{
			btnPrev.SetActive(false);
			btnNext.SetActive(true);
		}
		else if (position == maxPos - 1)
		{
			btnPrev.SetActive(true);
			btnNext.SetActive(false);			
		}
		else
		{
			btnPrev.SetActive(true);
			btnNext.SetActive(true);
		}
	}
}
