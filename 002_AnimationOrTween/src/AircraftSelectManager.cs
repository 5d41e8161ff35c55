/*
 * Shows one aircraft at a time from Global.available_aircraft_list on a selection screen, and sets
 * which action buttons are active. The shared index `position`, mirrored into
 * Global.ViewingAircraftIndex, drives LoadDisplay. LoadDisplay rebuilds the model, its text and
 * the button states from the prefab's AircraftProfile, its lock state, its availability, the
 * online mode and the platform. Button taps arrive as TouchTap coroutines, which step the index
 * with wraparound, cycle loadouts, move the camera, or fill Global values and load "main".
 * PurchaseCompleted marks the shown product owned and reruns LoadDisplay, so the purchase buttons
 * follow ownership.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AircraftSelectManager : MonoBehaviour
{
	public CameraMover 	camMover;
	public string 		display_prefab_path;
	public string[]		display_prefab_names;
	public Transform	displayPosition;
	/// <summary>
	/// The instantiated prefab for the current aircraft; LoadDisplay destroys it before creating
	/// the next one, so only one model sits under displayPosition.
	/// </summary>
	private GameObject 	currentDisplay;
	public TextMesh		txtTitle;
	public TextMesh		txtHistory;
	public TextMesh		txtArmament;
	public TextMesh		txtPerformance;
	public TextMesh		txtPrice;
	public GameObject	btnFreeUnlock;
	public GameObject	btnLocked;
	public GameObject	btnTakeOff;
	public GameObject	btnDownloadFullVersion;
	public GameObject	btnNext;
	public GameObject	btnPrev;
	public GameObject	btnLoadout;
	public GameObject	btnBuy;
	public GameObject	btnRestorePurchase;
	public GameObject	btnUpgrade;
	public GameObject	goLoadingCenter;
	public GameObject	goDamageMessage;
	
	public string		aircraftPrefabPath_Offline_prefix = "MainPrefabs/Aircrafts/";

	/// <summary>
	/// Index into display_prefab_names; TouchTap keeps it in 0..maxPos-1 by wrapping around.
	/// </summary>
	public int position;
	public int maxPos;
	/// <summary>
	/// Loadout shown and later handed to Global.loadoutConfigID on take-off; either restored from
	/// PlayerPrefs or forced by the profile in ExistingAircrafts mode.
	/// </summary>
	public int currentLoadOutIndex;
	
	//--
	private AircraftProfile currentProfile;
	
	
	
	
	//----------------------------------
	// Unity instant function 
	//----------------------------------
	
	void Awake() {
		// Buy and restore start hidden; only PurchaseCheck turns them back on.
		btnBuy.SetActive(false);
		btnRestorePurchase.SetActive(false);
	}
	
	// Use this for initialization
	void Start() 
	{

		display_prefab_names = Global.available_aircraft_list;
		goLoadingCenter.SetActive(false);
		goDamageMessage.SetActive(false);
		
		
		// Clamp the remembered index into the list, e.g. a saved 7 with 5 aircraft becomes 4, and
		// a negative value becomes 0.
		if(Global.ViewingAircraftIndex >= display_prefab_names.Length)
			Global.ViewingAircraftIndex = display_prefab_names.Length-1;
		if(Global.ViewingAircraftIndex < 0)
			Global.ViewingAircraftIndex = 0;
		
		position = Global.ViewingAircraftIndex;
		
		
		LoadDisplay(position);
		
		// Used only for wraparound in TouchTap, so setting it after the first LoadDisplay is
		// harmless.
		maxPos = display_prefab_names.Length;
		
		//---Important: go Offline after returning from battle
		//---because Photon client may stall waiting responses 
		//---causing the menu behind unclickable
		
		if (PhotonNetwork.connected)
			PhotonNetwork.Disconnect();		
		
	} //void Start()
	
	void OnDestroy()
	{
		// Releases assets that Resources.Load brought in and that are no longer referenced, then
		// records this scene as the previous one.
		Resources.UnloadUnusedAssets();
		
		Global.PreviousSceneName = Application.loadedLevelName;
	}
	
	
	void OnApplicationPause(bool pause)
	{
		Debug.Log("Application Pause: " + pause);
		if(pause)
		{
			// Rebuilds the model and the button states for the same index when the app is paused.
			LoadDisplay(position);
		}
	}
	
	
	//----------------------------------
	// custom function 
	//----------------------------------	
	
	
	private void LoadDisplay(int index)
	{
		
		// Start reads this back, so returning to the scene reopens the same aircraft.
		Global.ViewingAircraftIndex = index; // remember the last viewing aircraft index
		
		if(currentDisplay != null)
			Destroy(currentDisplay);

		// Resource path is display_prefab_path plus the aircraft name; the cast expects the
		// resource to be a GameObject prefab.
		currentDisplay = (GameObject) Instantiate(Resources.Load(display_prefab_path + display_prefab_names[index]));
		currentDisplay.transform.parent = displayPosition;
		currentDisplay.transform.localPosition = Vector3.zero;
		// Rotation is set in world space, not relative to displayPosition.
		currentDisplay.transform.rotation = Quaternion.identity;
		// Every later step here, and TouchTap, reads the aircraft's data through this profile.
		currentProfile = currentDisplay.GetComponent<AircraftProfile>();
		
		txtTitle.text 		= currentProfile.title;
		txtHistory.text 	= currentProfile.history;
		txtArmament.text 	= currentProfile.armament;
		txtPerformance.text = currentProfile.performance;
		//---Purchase figures
		BroadcastMessage("RequestProductData", currentProfile.IAP_prodID, SendMessageOptions.DontRequireReceiver);
		
		// Hide every action button first; the branches below turn the right ones back on.
		// btnLoadout changes only in the non-ExistingAircrafts branch.
		btnDownloadFullVersion.SetActive(false);
		btnFreeUnlock.SetActive(false);
		btnTakeOff.SetActive(false);
		btnLocked.SetActive(false);
		btnBuy.SetActive(false);
		btnRestorePurchase.SetActive(false);
		
		//--- Upgrade button is enabled for the offline App Store version only
		if(currentProfile.upgradeSceneName != null && currentProfile.upgradeSceneName != string.Empty
		&&	!Global.playOnlineMode
		&& GlobalDist.platDist == GlobalDist.PlatformDistribution.IOS) {
			// Shown only when an upgrade scene is named, play is offline and the distribution is
			// iOS.
			btnUpgrade.SetActive(true);
		} else {
			btnUpgrade.SetActive(false);
		}
		
		

		// Saved loadout per aircraft under prefab_Name + "_loadout_selected"; 0 when nothing was
		// saved.
		if(PlayerPrefs.HasKey(currentProfile.prefab_Name + "_loadout_selected"))
			currentLoadOutIndex = PlayerPrefs.GetInt(currentProfile.prefab_Name + "_loadout_selected");
		else
			currentLoadOutIndex = 0;
		

				
		// In ExistingAircrafts mode the saved choice is overridden by the profile's fixed loadout:
		// freeLoadoutID offline, onlineSurvivalLoadoutID online.
		if(Global.onlineMode == Global.OnlineMode.ExistingAircrafts)
		{
			//--- use the loadout configured earlier for each game mode
			if(!Global.playOnlineMode)
			{
				currentLoadOutIndex = currentProfile.freeLoadoutID;
			}
			else
			{
				currentLoadOutIndex = currentProfile.onlineSurvivalLoadoutID;
			}
			
		}
		else
		{
			//--- display loadout button for selecting a loadout
			if(currentProfile.maxLoadOutConfig > 1)
			{
				// Only offered when there is more than one configuration to cycle through.
				btnLoadout.SetActive(true);
			}
			else
			{
				btnLoadout.SetActive(false);
			}
		}
		
		// DontRequireReceiver avoids an error when no component on the model handles
		// ChangeLoadOut.
		currentProfile.BroadcastMessage("ChangeLoadOut", currentLoadOutIndex, SendMessageOptions.DontRequireReceiver);
		
		string keyAircraftLock = Utils.keyAircraftLock + display_prefab_names[index];
		
		
		// A stored flag overrides the prefab's default. On the first visit the default is written
		// out, so later reads, and the Like/Rate taps that write 0, control the lock.
		if(PlayerPrefs.HasKey(keyAircraftLock)) {
			if( PlayerPrefs.GetInt(keyAircraftLock) == 1)
				currentProfile.locked = true;
			else
				currentProfile.locked = false;
		}
		else
		{
			if(currentProfile.locked)
				PlayerPrefs.SetInt(keyAircraftLock, 1);
			else
				PlayerPrefs.SetInt(keyAircraftLock, 0);
		}
		
		
		//-------------------------
		// 		if Locked 
		//-------------------------
		if(currentProfile.locked) {
			
			// Locked, offline: FullVersionOnly goes through PurchaseCheck and
			// FaceBookLike/PutRating offer the free unlock. Online, or any other availability:
			// take-off is allowed.
			switch(currentProfile.availability){
			case AircraftProfile.Availability.FullVersionOnly:
				if(!Global.playOnlineMode) {
					    PurchaseCheck();
				} else {
					btnTakeOff.SetActive(true);
				}
				break;
			
			case AircraftProfile.Availability.FaceBookLike:
			case AircraftProfile.Availability.PutRating:
				if(!Global.playOnlineMode) {
					btnFreeUnlock.SetActive(true);
				} else { 
					btnTakeOff.SetActive(true);
				}
				break;
			default:
			case AircraftProfile.Availability.Free:
				btnDownloadFullVersion.SetActive(false);
				btnTakeOff.SetActive(true);
				break;
				
			}
			
			
		} else {
			//--- if not locked

			switch(currentProfile.availability){
			// Unlocked: only FullVersionOnly played offline still depends on PurchaseCheck; every
			// other case can take off.
			case AircraftProfile.Availability.FullVersionOnly:
				if(!Global.playOnlineMode) {
					PurchaseCheck();
				} else {
					btnTakeOff.SetActive(true);
				}
				break;
				
			default:
			case AircraftProfile.Availability.Free:
			case AircraftProfile.Availability.FaceBookLike:
			case AircraftProfile.Availability.PutRating:
				btnDownloadFullVersion.SetActive(false);
				btnTakeOff.SetActive(true);
				break;
			}
			
			
		}
		
		
		
	} // end LoadDisplay()
	
	IEnumerator TouchTap(string source)
	{
		audio.Play();
		
		switch(source)
		{
			case "btnUpgrade":
				if(currentProfile != null)
					Application.LoadLevel(currentProfile.upgradeSceneName);
				break;
			
			case "btnRestorePurchase":
				BroadcastMessage("RestorePurchase");
				break;
		
			case "btnBuy":
				BroadcastMessage("PurchaseProduct",currentProfile.IAP_prodID);
				break;
			
			case "btnNext":
				// Wraparound, e.g. with 5 aircraft Next from 4 gives 0 and Prev from 0 gives 4.
				position++;
				
				if(position >= maxPos)
					position = 0;
				
				
				goLoadingCenter.SetActive(true);
				
				// Yielding lets the loading indicator render for a frame before the synchronous
				// LoadDisplay.
				yield return new WaitForSeconds(0f);
				
				//--- now load display
				LoadDisplay(position);
				
				goLoadingCenter.SetActive(false);
				
				break;

			case "btnPrev":
				position--;
				
				if(position < 0)
					position = maxPos-1;
				

				goLoadingCenter.SetActive(true);
				
				yield return new WaitForSeconds(0f);
				
				//--- now load display
				LoadDisplay(position);
				
				goLoadingCenter.SetActive(false);
				
				break;
			case "btnTakeOff":
				// If this is the aircraft stored as last crashed in ExistingAircrafts mode, show
				// the damage message for 5 seconds and stop without launching.
				if(currentProfile.prefab_Name == PlayerPrefs.GetString(GlobalKey.lastCrashAircraftName)
				&& Global.onlineMode == Global.OnlineMode.ExistingAircrafts)
				{
					goDamageMessage.SetActive(true);
					yield return new WaitForSeconds(5.0f);
					goDamageMessage.SetActive(false);
					yield break;
				}
				
				camMover.SetCurrentPos(2);
				
				
				
				//---If Photon is still connecteed, it may interfere with victory/defeat screen
				//---Wait till naturally disconnected,OR Disconnect first then load main
				if (PhotonNetwork.connected)
					PhotonNetwork.Disconnect();		
				
				// Camera move and disconnect happen first; after a one-second wait the choice is
				// stored in Global and "main" loads.
				yield return new WaitForSeconds(1.0f);
				
				Global.PlayerAircraftName = currentProfile.prefab_Name;
				
				Global.SetAircraftType(currentProfile.acfType);
				
				
				Global.loadoutConfigID = currentLoadOutIndex; // Current Loadout chosen by the player
				
				
				//--- Important!  Mission that has no TEAM mark, or value other than
				//--- (PLAYER_SIDE / ENEMY_SIDE) may assign a wrong enemy to aircraft
				//--- EnemyTeamManager.GetTeammates() return allTeams[0] for anything except 1 (N/A)
				//--- Unless TEAM  is set to either Enemy or Player side
				//--- so set it accordingly
				Global.playerSide = currentProfile.mySide;			
			
				
				Application.LoadLevel("main");
				break;
			
			case "btnAbortBonus":
				camMover.SetCurrentPos(1);
				break;
			
			case "btnAbort":
				
				// Sets the skip-splash flag, then goes to single_player for the KOREA title
				// offline and to "online" otherwise.
				PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
				Resources.UnloadUnusedAssets();
				
				if(Global.gameTitle==GlobalDist.GameTitle.KOREA && !Global.playOnlineMode)
					Application.LoadLevel("single_player");
				else
				Application.LoadLevel("online");
				break;
			
			case "btnFreeUnlock":
				camMover.SetCurrentPos(0);
				break;
			
			case "btnLike":
				// Writing 0 to the lock key means the LoadDisplay right after reads the aircraft
				// as unlocked before the external page opens.
				PlayerPrefs.SetInt(Utils.keyAircraftLock + display_prefab_names[position], 0);
				LoadDisplay(position);
				Utils.OpenFacebookPage();
				break;
			
			case "btnRateMe":
				PlayerPrefs.SetInt(Utils.keyAircraftLock + display_prefab_names[position], 0);
				LoadDisplay(position);
				Utils.OpenAppStoreURL();
				break;
				
			case "btnDownloadFullVersion":
				Utils.OpenAppStoreURL_FULL();
				break;
			
			case "btnLoadOut":
				
	
				if(currentProfile)
				{
					// Cycles through the configurations, e.g. with maxLoadOutConfig 3 the index
					// goes 0, 1, 2, 0. It is saved per aircraft and applied to the model.
					currentLoadOutIndex ++;
					
					if(currentLoadOutIndex >= currentProfile.maxLoadOutConfig)
						currentLoadOutIndex = 0;
					
					PlayerPrefs.SetInt(currentProfile.prefab_Name + "_loadout_selected", currentLoadOutIndex);
					
					currentProfile.BroadcastMessage("ChangeLoadOut", currentLoadOutIndex, SendMessageOptions.DontRequireReceiver);
				}
				break;
		} //switch button
	} //TouchTap
	
	
	/// <summary>
	/// Marks ownership only when the ID matches the shown aircraft, but always reloads so
	/// PurchaseCheck sees the new state.
	/// </summary>
	private void PurchaseCompleted(string prodID)
	{
		if(prodID == currentProfile.IAP_prodID) {
			currentProfile.MarkItemAsOwned();
		}
		
		LoadDisplay(position);
	}
	
	
	private void UpdatePrice(string price)
	{
		txtPrice.text = price.ToString();
	}
	
	
	private void PurchaseCheck()
	{
		// On iOS, ownership decides between take-off and buy/restore. Elsewhere only the
		// download-full-version button is offered.
		if (GlobalDist.platDist == GlobalDist.PlatformDistribution.IOS) {
			
			if(currentProfile.isOwned() == true) {
				btnTakeOff.SetActive(true);
				btnRestorePurchase.SetActive(false);
			} else {	 
				btnBuy.SetActive(true);
				btnRestorePurchase.SetActive(true);
			}
			
		}
		else {
			btnDownloadFullVersion.SetActive(true);
			btnRestorePurchase.SetActive(false);
		}
		
	}
	
	
	
	/// <summary>
	/// Overrides the armament text that LoadDisplay took from the profile.
	/// </summary>
	private void SetArmamentText(string text)
	{
		txtArmament.text = text;
	}
	
} //end class
