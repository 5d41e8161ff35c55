/*
 * Xunit tests that boot the game's scenes on the host, open the aircraft select with chosen
 * globals, press its buttons by name, and assert on the manager's fields. They also check the
 * Globals and PlayerPrefs handed on and the next scene that loads. OpenAircrafts is the shared
 * entry. It resets the Photon host and starts the scenes, optionally continues a mission, then
 * sets the mode globals before loading `aircrafts`. Most tests end by asserting that Debug.errors
 * is empty, so any logged error fails them.
 */
using UnityEngine;
using Xunit;

// J8 aircraft select and J14 ownership and the store, run through the aircrafts scene that example/Scenes.cs builds.
public class AircraftSelectTests
{
	// From the boot to the aircrafts scene with the aircraft list that the mission's filter gives.
	static AircraftSelectManager OpenAircrafts(Global.GameMode mode, bool online, int index = 0, bool fromMissions = false)
	{
		PhotonNetwork.HostReset();
		Scenes.Start();
		// The boot runs before the globals below are written, so their values are the ones the
		// select finally sees.
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		// The missions scene comes before the mode globals too, so those globals are the last
		// values written before the select opens.
		if (fromMissions) ChooseMission();
		Global.gameMode = mode;
		Global.playOnlineMode = online;
		Global.onlineMode = Global.OnlineMode.Unlimited;
		Global.ViewingAircraftIndex = index;
		Scenes.MissionAircraftFilters(null);
		Application.LoadLevel("aircrafts");
		// Two frames let the loaded scene's objects start before the manager is looked up.
		Host.Frames(2);
		return Object.FindObjectOfType<AircraftSelectManager>();
	}

	// The missions scene's first mission, continued: it hands its mission, terrain and take-off location on.
	static void ChooseMission()
	{
		Application.LoadLevel("missions");
		Host.Frames(2);
		Scenes.ClickButton("btnContinue");
		Host.Run(1.1f);
	}

	static string Shown(AircraftSelectManager m) { return m.txtTitle.text; }

	[Fact]
	public void BrowseChooseLoadoutAndTakeOff()
	{
		// Index 0 from a continued mission shows the first entry of the full list, H-19 Chickasaw.
		AircraftSelectManager m = OpenAircrafts(Global.GameMode.FULL, false, 0, true);
		Assert.Equal("H-19 Chickasaw", Shown(m));
		Assert.True(m.btnTakeOff.activeSelf);
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.True(m.btnTakeOff.activeSelf);
		// Two taps step the F-100D's loadout to its third armament (index 2), which the take-off
		// hands on as loadoutConfigID 2.
		Scenes.ClickButton("btnLoadOut");
		Scenes.ClickButton("btnLoadOut");
		Assert.Equal("M61 x 200, Mk82 x 2", m.txtArmament.text);
		// Two Prev presses from F-100D pass H-19 and wrap round to the list's last entry,
		// Mig-15Bis.
		Scenes.ClickButton("btnPrev");
		Scenes.ClickButton("btnPrev");
		Assert.Equal("Mig-15Bis Fagot", Shown(m));
		Assert.Equal("M61 x 200", m.txtArmament.text);
		// Returning shows that the F-100D keeps the loadout chosen for it while other aircraft are
		// viewed.
		Scenes.ClickButton("btnNext");
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.Equal("M61 x 200, Mk82 x 2", m.txtArmament.text);
		Scenes.ClickButton("btnTakeOff");
		Host.Run(1.1f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal("Mission1", Global.SelectedMissionPrefabName);
		Assert.Equal("jet_F100D_player", Global.PlayerAircraftName);
		Assert.Equal("fighter", Global.PlayerAircraftType);
		Assert.Equal(2, Global.loadoutConfigID);
		Assert.Equal(1, Global.playerSide);
		Assert.Empty(Debug.errors);
	}

	// Each aircraft that the select offers flies each loadout of its page (the select's Globals, then `main`): the
	// chosen loadout alone is armed, the HUD names its weapons and counts as the page does, a fire tap spends one of
	// each, and a gun or rockets hit a foe's truck 250 m ahead on the runway.
	[Fact]
	public void EachAircraftOfTheSelectFliesEachLoadoutOfItsPage()
	{
		OpenAircrafts(Global.GameMode.FULL, false);
		var pages = new System.Collections.Generic.Dictionary<string, string[]>();
		// Each display page maps its prefab name to its loadout strings, so the flights below
		// spawn by prefab name.
		foreach (string display in Global.available_aircraft_list)
		{
			GameObject page = (GameObject)Resources.Load(Scenes.aircraftDisplayPath + display);
			pages[page.GetComponent<AircraftProfile>().prefab_Name] = page.GetComponentInChildren<AircraftLoadout>().Armaments;
		}
		Assert.Equal(5, pages.Count);
		foreach (var page in pages)
			for (int i = 0; i < page.Value.Length; i++)
			{
				Scenes.StartFlight(page.Key);
				// The loadout is set after StartFlight and before TapStart, so the spawned jet
				// reads the chosen index.
				Global.loadoutConfigID = i;
				GameObject aircraft = FlightUI.TapStart();
				GameObject truck = Scenes.Target("Truck", aircraft.transform.position + new Vector3(0f, 3f, 250f), new Vector3(10f, 10f, 12f), 2f, Vector3.zero, false);
				// Waiting out the spawn grace time lets the truck's damage count.
				Host.Run(Global.spawnGraceDamageTime);
				WeaponsManager[] loadouts = aircraft.GetComponent<LoadoutManager>().loadouts;
				// Each loadout slot should be active exactly when its page string equals the
				// chosen one.
				Assert.Equal(System.Array.ConvertAll(page.Value, w => w == page.Value[i]), System.Array.ConvertAll(loadouts, w => w.gameObject.activeSelf));
				TextMesh hud = GameObject.Find("uiDisplayWeapon").GetComponent<TextMesh>();
				// A loadout such as "M61 x 200, Mk82 x 2" splits into one HUD entry per weapon,
				// shown in that order.
				string[] weapons = page.Value[i].Split(", ");
				for (int j = 0; j < weapons.Length; j++)
				{
					Assert.Equal(weapons[j], hud.text);
					FlightUI.Touch("tapFire", Vector2.zero);
					Host.Run(2f);
					string[] named = weapons[j].Split(" x ");
					// One fire tap lowers the count by one, e.g. "M61 x 200" becomes "M61 x 199".
					Assert.Equal(named[0] + " x " + (int.Parse(named[1]) - 1), hud.text);
					// Only the first weapon is checked against the truck, and AIM-9 entries are
					// skipped.
					if (j == 0 && named[0] != "AIM-9") Assert.True(truck.GetComponent<SimDamagablePart>().health < 100f, page.Key + " " + weapons[j]);
					// tapWeapon moves the HUD on to the loadout's next weapon.
					FlightUI.Touch("tapWeapon", Vector2.zero);
				}
				Assert.Empty(Debug.errors);
			}
	}

	// Online the jet's LoadoutManager sends its loadout to the room (StateSyncNET), and the copy here of another
	// client's aircraft shows the one that its owner sends (PlayerMessageManagerNET).
	[Fact]
	public void OnlineTheChosenLoadoutGoesToTheRoomAndAnotherClientsAircraftShowsTheOneItsOwnerSends()
	{
		Scenes.Start();
		GameObject env = OnlineTests.EnterFlight(2, Scenes.armedJetName);
		// The loadout is set before joining, so the jet that spawns sends index 1 to the room.
		Global.loadoutConfigID = 1;
		PhotonNetwork.HostAddRoom(Global.composeGameVersion(), "room_1.0_Ace", 6, "Ace");
		OnlineTests.AwaitGameStart();
		Host.Run(1.2f);
		OnlineTests.Lobby(env).GetComponentInChildren<RoomItemController>().SendMessage("btnJoinRoom");
		Host.Frame();
		PhotonPlayer ace = PhotonNetwork.masterClient;
		// The master clears this client to spawn, and the ace's networked jet spawns at the other
		// fighter spot.
		PhotonNetwork.HostRPC(env.transform.Find("GameManagerNET_Unlimited").GetComponent<PhotonView>(), ace, "RPC_ClearedToSpawn", "spawnSpot_Airbase_fighter_1");
		GameObject aceNet = PhotonNetwork.HostInstantiate(ace, Scenes.jetName + "_network", Vector3.zero, Quaternion.identity, new object[] { "spawnSpot_Airbase_fighter_2" });
		Host.Run(2.6f);
		Assert.Contains("RPC_SetLoadoutConfig(1)", PhotonNetwork.HostSent);

		// An RPC from the ace switches its copy to loadout 2, so only the third slot is active.
		PhotonNetwork.HostRPC(aceNet.GetComponent<PhotonView>(), ace, "RPC_SetLoadoutConfig", 2);
		WeaponsManager[] aces = aceNet.GetComponent<PlayerManagerNET>().player.GetComponent<LoadoutManager>().loadouts;
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(aces, w => w.gameObject.activeSelf));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OwnershipServerRefusesAndOnlyACompletedPurchaseUnlocks()
	{
		AircraftSelectManager m = OpenAircrafts(Global.GameMode.FREE, false);
		// The device-register server's five answers (the request fails: nothing answers) unlock nothing.
		for (int i = 0; i < 1000 && Debug.log.FindAll(l => l == "Log: WWW response: ").Count < 5; i++)
		{
			System.Threading.Thread.Sleep(10);
			Host.Frame();
		}
		Assert.Equal(5, Debug.log.FindAll(l => l == "Log: WWW response: ").Count);
		Assert.False(AircraftProfile.isOwned("jet_F100D_player"));
		Assert.False(AircraftProfile.isOwned("heli_AH-1G_player"));
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.False(m.btnTakeOff.activeSelf);
		Assert.True(m.btnRestorePurchase.activeSelf);
		// Buy and Restore with no store answer leave the aircraft locked and the Buy button shown.
		Scenes.ClickButton("btnBuy");
		Scenes.ClickButton("btnRestorePurchase");
		Host.Run(1f);
		Assert.False(m.btnTakeOff.activeSelf);
		Assert.True(m.btnBuy.activeSelf);

		StoreStandIn store = m.GetComponent<StoreStandIn>();
		// The price shown comes from the store's answer.
		store.AnswerPriceForTest("$1.99");
		Assert.Equal("$1.99", m.txtPrice.text);
		store.CompletePurchaseForTest("F100D");
		Assert.True(m.btnTakeOff.activeSelf);
		Assert.False(m.btnBuy.activeSelf);
		Assert.True(AircraftProfile.isOwned("jet_F100D_player"));
		// Ownership is kept under the encoded key, not under the plain one.
		Assert.False(PlayerPrefs.HasKey("jet_F100D_player_IAP_Purchased"));
		Assert.True(PlayerPrefs.HasKey(GlobalSecurity.StringEnc("jet_F100D_player_IAP_Purchased")));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LockedAircraftOffersFreeUnlockOrDownloadOfflineAndTakeOffOnline()
	{
		// The free edition's filter gives three aircraft; a remembered index past the end shows the last.
		PhotonNetwork.HostReset();
		Scenes.Start();
		Global.gameMode = Global.GameMode.FREE;
		Global.playOnlineMode = false;
		Global.onlineMode = Global.OnlineMode.Unlimited;
		Global.ViewingAircraftIndex = 7;
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.MissionAircraftFilters(null);
		Application.LoadLevel("aircrafts");
		Host.Frames(2);
		AircraftSelectManager m = Object.FindObjectOfType<AircraftSelectManager>();
		Assert.Equal(3, Global.available_aircraft_list.Length);
		Assert.Equal("AH-1G Cobra", Shown(m));
		Assert.True(m.btnFreeUnlock.activeSelf);
		Assert.False(m.btnTakeOff.activeSelf);
		// Free unlock moves the camera to position 0. Like opens the page URL and writes 0 under
		// the Cobra display's lock key.
		Scenes.ClickButton("btnFreeUnlock");
		Assert.Equal(0, m.camMover.GetCurrentPos());
		Scenes.ClickButton("btnLike");
		Assert.Equal(GlobalDist.FaceBookPageURL, Application.openedURL);
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyAircraftLock + "9.display_ah-1_prefab"));
		// Leaving the bonus returns the camera to position 1, and the Cobra can now take off.
		Scenes.ClickButton("btnAbortBonus");
		Assert.Equal(1, m.camMover.GetCurrentPos());
		Assert.True(m.btnTakeOff.activeSelf);
		Assert.False(m.btnFreeUnlock.activeSelf);

		// Outside the App Store the full-version aircraft sends to the full version's download.
		GlobalDist.platDist = GlobalDist.PlatformDistribution.GOO;
		// Two Next presses from the last entry wrap past the end to F-100D, the list's second
		// aircraft.
		Scenes.ClickButton("btnNext");
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.True(m.btnDownloadFullVersion.activeSelf);
		Assert.False(m.btnTakeOff.activeSelf);
		Assert.False(m.btnBuy.activeSelf);

		// Online every aircraft takes off.
		Global.playOnlineMode = true;
		// Prev then Next shows F-100D again so its buttons are worked out under online mode.
		Scenes.ClickButton("btnPrev");
		Scenes.ClickButton("btnNext");
		Assert.True(m.btnTakeOff.activeSelf);
		Assert.False(m.btnDownloadFullVersion.activeSelf);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void UpgradeSceneBuysProductsOnlyThroughACompletedPurchase()
	{
		// Index 3 of the full list is the MIG-21PFL, the aircraft with an upgrade button.
		AircraftSelectManager m = OpenAircrafts(Global.GameMode.FULL, false, 3);
		Assert.Equal("MIG-21PFL Fishbed", Shown(m));
		Assert.True(m.btnUpgrade.activeSelf);
		Scenes.ClickButton("btnUpgrade");
		Assert.Equal("mig21_upgrade", Application.loadedLevelName);
		Host.Frame();
		Mig21UpgradeManager u = Object.FindObjectOfType<Mig21UpgradeManager>();
		// Product slot 1 is the gunpod and slot 0 another product, which stays on offer after the
		// gunpod is bought.
		Assert.True(u.productPurchaseButtons[1].activeSelf);
		Assert.False(u.productInstalledTexts[1].activeSelf);
		Scenes.ClickButton("mig21_gunpod");
		// Tapping the product and Restore leave it unowned until a purchase completes.
		Scenes.ClickButton("tapRestorePurchase");
		Assert.True(u.productPurchaseButtons[1].activeSelf);
		Assert.False(Mig21UpgradeManager.checkOwner("mig21_gunpod"));

		u.GetComponent<StoreStandIn>().CompletePurchaseForTest("mig21_gunpod");
		Assert.False(u.productPurchaseButtons[1].activeSelf);
		Assert.True(u.productInstalledTexts[1].activeSelf);
		Assert.True(u.productPurchaseButtons[0].activeSelf);
		Assert.True(Mig21UpgradeManager.checkOwner("mig21_gunpod"));
		// Back returns to `aircrafts` still on the MiG-21, so the viewed index is kept.
		Scenes.ClickButton("tapBack");
		Assert.Equal("aircrafts", Application.loadedLevelName);
		Host.Frame();
		Assert.Equal("MIG-21PFL Fishbed", Shown(Object.FindObjectOfType<AircraftSelectManager>()));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ExistingAircraftsModeFixesLoadoutAndGroundsTheLastCrashedAircraft()
	{
		AircraftSelectManager m = OpenAircrafts(Global.GameMode.FULL, false, 1);
		// A saved loadout of 1 for F-100D (index 1) is overridden: Existing Aircrafts mode shows
		// loadout 2.
		PlayerPrefs.SetInt("jet_F100D_player_loadout_selected", 1);
		Global.onlineMode = Global.OnlineMode.ExistingAircrafts;
		PlayerPrefs.SetString(GlobalKey.lastCrashAircraftName, "jet_F100D_player");
		// Prev then Next shows F-100D again so the new mode and saved prefs are read.
		Scenes.ClickButton("btnPrev");
		Scenes.ClickButton("btnNext");
		Assert.Equal(2, m.currentLoadOutIndex);
		Assert.Equal("M61 x 200, Mk82 x 2", m.txtArmament.text);
		// F-100D is the last crashed aircraft, so take-off shows the damage message for about five
		// seconds and stays in `aircrafts`.
		Scenes.ClickButton("btnTakeOff");
		Assert.True(m.goDamageMessage.activeSelf);
		Host.Run(5.1f);
		Assert.False(m.goDamageMessage.activeSelf);
		Assert.Equal("aircrafts", Application.loadedLevelName);

		Global.playOnlineMode = true;
		Scenes.ClickButton("btnPrev");
		Scenes.ClickButton("btnNext");
		// Online, the same aircraft shows loadout 0.
		Assert.Equal(0, m.currentLoadOutIndex);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void BackGoesToSinglePlayerForKoreaOfflineElseOnline()
	{
		OpenAircrafts(Global.GameMode.FULL, false);
		// The title is set after the scene opens and still decides where Back goes.
		Global.gameTitle = GlobalDist.GameTitle.KOREA;
		Scenes.ClickButton("btnAbort");
		Assert.Equal("single_player", Application.loadedLevelName);
		Assert.Equal("aircrafts", Global.PreviousSceneName);
		// The single-player scene is told to skip its splash on return.
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keySkipSplash));

		OpenAircrafts(Global.GameMode.FULL, true);
		Global.gameTitle = GlobalDist.GameTitle.KOREA;
		Scenes.ClickButton("btnAbort");
		Assert.Equal("online", Application.loadedLevelName);
	}

	[Fact]
	public void LocationSelectStepsWithinTwoLocationsAndFliesFromTheChosenOne()
	{
		PhotonNetwork.HostReset();
		Scenes.Start();
		Application.platform = RuntimePlatform.OSXPlayer;
		ChooseMission();
		Application.LoadLevel("locations");
		Host.Frames(2);
		LocationsSelectManager l = Object.FindObjectOfType<LocationsSelectManager>();
		// The locations scene has two positions: Back is hidden at 0 and Next at 1.
		Assert.False(l.btnBack.gameObject.activeSelf);
		Scenes.ClickButton("btnNext");
		Assert.Equal(1, l.camMover.GetCurrentPos());
		Assert.False(l.btnNext.gameObject.activeSelf);
		Scenes.ClickButton("btnBack");
		Assert.Equal(0, l.position);
		Assert.False(l.btnBack.gameObject.activeSelf);
		Scenes.ClickButton("btnNext");
		// Fly hides the controls and moves the camera to position 3. After 3.1 s the second
		// location is saved and scene index 2 loads.
		Scenes.ClickButton("btnFly");
		Assert.False(l.controls.activeSelf);
		Assert.Equal(3, l.camMover.GetCurrentPos());
		Host.Run(3.1f);
		Assert.Equal("location_khe_sanh", PlayerPrefs.GetString(Utils.keyLocationName));
		Assert.Equal("location_khe_sanh", Global.TerrainPrefabName);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Debug.errors);
	}
}
