/*
 * Drives the menu scenes through mouse clicks, drags and direct calls on their controllers, then
 * checks the static settings, stored preferences and loaded scene that result. MainMenu boots to
 * the main menu with the mouse standing in for touch. Widget finds a control by page and name, and
 * OnScreen projects it through the main camera so Tap and Drag can send mouse events there. Static
 * fields and PlayerPrefs outlive scene loads, so a test imitates a fresh run by resetting the
 * statics and reloading a scene. Tests that change shared flags needed by no later step sometimes
 * put them back at the end.
 */
using UnityEngine;
using Xunit;

// J4-J7, J9: the menu scenes after the main menu, built by Scenes and run through the game's own components.
public class MenuScenesTests
{
	// Boots, waits for the intro and leaves the splash for the main menu, with the mouse as the touch device.
	static void MainMenu()
	{
		// Scenes.Start boots the game; the 3.1 s run lets the intro finish before the splash can
		// be left.
		Scenes.Start();
		Host.Run(3.1f);
		// The platform is set before the click so the menus take mouse input in place of touches.
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.ClickButton("backGround");
	}

	static GameObject Widget(string page, string name)
	{
		// The name is looked up under the page, so controls with the same name on different pages
		// can be told apart.
		return GameObject.Find(page).transform.Find(name).gameObject;
	}

	static Vector2 OnScreen(GameObject go)
	{
		// Time is run before projecting, so each tap or drag lets any moving camera or widget
		// settle first.
		Host.Run(0.1f);
		// Menu controls are projected through the main camera, not the UI camera the flight tests
		// use.
		Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector2(screen.x, screen.y);
	}

	static void Tap(GameObject go) { Host.Click(OnScreen(go)); }

	// Presses the knob, moves the mouse by dx pixels, holds there, releases.
	static void Drag(GameObject knob, float dx)
	{
		// The press is held two frames, the moved position three and the release two, so the slide
		// bar sees a begin, a move and an end on separate frames.
		Vector2 from = OnScreen(knob);
		Host.MouseMove(from);
		Host.MouseButton(0, true); Host.Frames(2);
		Host.MouseMove(from + new Vector2(dx, 0f)); Host.Frames(3);
		Host.MouseButton(0, false); Host.Frames(2);
	}

	[Fact]
	public void ControlSettingsSlideAndInvertAreStoredUnderGlobalInputKeysAndShownOnReopen()
	{
		MainMenu();
		Scenes.ClickButton("tapInputSettings");
		// Position 5 of the camera mover is the control settings page; going back at 526 returns
		// to position 1.
		Assert.Equal(5, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Host.Run(1f);
		TouchSlideBar roll = Widget("ControlSettings", "slideRoll").GetComponent<TouchSlideBar>();
		Assert.Equal(0.8f, roll.val, 3);
		// Dragging 40 pixels left brings the roll knob down from its default 0.8 to somewhere
		// between 0.5 and 0.7.
		Drag(roll.gameObject, -40f);
		Tap(Widget("ControlSettings", "checkPitch"));
		float shown = roll.val;
		Assert.InRange(shown, 0.5f, 0.7f);
		Tap(Widget("ControlSettings", "tapBack"));
		Assert.Equal(1, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		// The stored roll sensitivity is the slider value times 1.25, so the default 0.8 stands
		// for a sensitivity of 1. The inverted pitch is stored with its sign flipped, under a key
		// that carries the version suffix.
		Assert.Equal(shown * 1.25f, PlayerPrefs.GetFloat("inputAilSense"), 4);
		Assert.Equal(-1.25f, PlayerPrefs.GetFloat("inputEleSense" + GlobalInput.version), 4);

		// A new run of the game: the statics start at their defaults and the intro reopens.
		GlobalInput.inputAilSense = 1f;
		GlobalInput.inputEleSense = 1f;
		Application.LoadLevel("intro");
		Host.Run(1.2f);
		Assert.Equal(shown * 1.25f, GlobalInput.inputAilSense, 4);
		Assert.Equal(-1.25f, GlobalInput.inputEleSense, 4);
		Assert.Equal(shown, Widget("ControlSettings", "slideRoll").GetComponent<TouchSlideBar>().val, 4);
		Assert.True(Widget("ControlSettings", "checkPitch").GetComponent<TouchCheckBox>().state);
		Assert.False(Widget("ControlSettings", "checkRoll").GetComponent<TouchCheckBox>().state);

		// Defaults show at once and are stored only on the way out.
		Scenes.ClickButton("backGround");
		Scenes.ClickButton("tapInputSettings");
		// The defaults button resets the slider and check box on screen, while the stored pitch
		// keeps -1.25 until the page is left.
		Tap(Widget("ControlSettings", "tapDefaultSettings"));
		Assert.Equal(0.8f, Widget("ControlSettings", "slideRoll").GetComponent<TouchSlideBar>().val, 3);
		Assert.False(Widget("ControlSettings", "checkPitch").GetComponent<TouchCheckBox>().state);
		Assert.Equal(-1.25f, PlayerPrefs.GetFloat("inputEleSense" + GlobalInput.version), 4);

		// A drag far past the end of the bar stops the knob there: the least sensitivity.
		Drag(Widget("ControlSettings", "slideRoll"), -400f);
		Assert.Equal(0f, Widget("ControlSettings", "slideRoll").GetComponent<TouchSlideBar>().val, 3);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void HeadLookSavedOnMorePageIsWhatTheFlightHeadMountReads()
	{
		MainMenu();
		Scenes.ClickButton("tapInputSettings");
		Host.Run(1f);
		Tap(Widget("ControlSettings", "tapMoreSettings"));
		// The "more" page sits at camera position 6, and its back button returns to the control
		// settings page at 5.
		Assert.Equal(6, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		TouchSlideBar pitch = Widget("ControlSettingsMore", "slideLookPitch").GetComponent<TouchSlideBar>();
		Assert.Equal(1f, pitch.val, 3);
		// A 60 pixel drag lowers the look pitch from 1, and the check box then inverts it.
		Drag(pitch.gameObject, -60f);
		Tap(Widget("ControlSettingsMore", "checkLookPitch"));
		float saved = pitch.val;
		Tap(Widget("ControlSettingsMore", "tapBack"));
		Assert.Equal(5, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Assert.Equal(saved, PlayerPrefs.GetFloat(UtilsForControlSettings.keyLookPitchSens), 4);

		// Then a flight: in `main`, once the start is clicked, one physics step of full look-pitch input turns the
		// pilot's head by pan sense (-5, set at boot) times the saved, inverted sensitivity.
		Scenes.SelectFlight(Scenes.jetName);
		Application.LoadLevel("main");
		Host.Run(5f);
		// The start panel belongs to the flight UI, so its point is projected through the UI
		// camera, not Camera.main.
		Vector3 start = GameObject.FindGameObjectWithTag("UICamera").camera.WorldToScreenPoint(GameObject.Find("tapStart").transform.position);
		Host.Click(new Vector2(start.x, start.y));
		CameraMountZoomPan mount = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<CameraMountZoomPan>();
		Host.Frame();
		float before = mount.x;
		Host.Axis("Look Pitch", 1f);
		// The head moves on a physics step, so up to three frames are run until its x value
		// changes.
		for (int i = 0; i < 3 && mount.x == before; i++) Host.Frame();
		// The head turns by the pan sense times the negated saved value: a saved 0.7 gives -5 ×
		// -0.7 = 3.5.
		Assert.Equal(-5f * -saved, mount.x - before, 3);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DifficultyChoiceSetsItsFlagsAndLoadsOnlineOffline()
	{
		MainMenu();
		Scenes.ClickButton("tapSinglePlayer");
		Assert.Equal(7, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		// These flags are first set the opposite way to what the realistic choice sets, so the
		// asserts below show that the tap wrote them.
		GlobalNetwork.isNoHUD = false;
		GlobalNetwork.isUnlimitedFuel = true;
		GlobalInput.easyFlightModel = true;
		// The menu manager is captured before the scene changes, so it can be looked for among the
		// delegate's targets afterwards.
		menuManager menu = Object.FindObjectOfType<menuManager>();
		Tap(Widget("Difficulty", "tapRealistic"));
		Host.Frame();
		// The realistic choice loads the online scene with online play switched off.
		Assert.Equal("online", Application.loadedLevelName);
		Assert.False(Global.playOnlineMode);
		Assert.True(GlobalNetwork.isNoHUD && GlobalNetwork.isNoTargetView && GlobalNetwork.isNoOutsideView);
		Assert.True(GlobalNetwork.isNoDamageIndicator && GlobalNetwork.isNoFuelDisplay && GlobalNetwork.isAllowCollisions);
		Assert.False(GlobalNetwork.isUnlimitedFuel || GlobalNetwork.isUnlimitedAmmo || GlobalNetwork.isNoDamage);
		Assert.False(GlobalInput.easyFlightModel);
		// Leaving the intro, the main menu dropped its Everyplay subscription.
		System.Delegate ready = (System.Delegate)typeof(Everyplay).GetField("ReadyForRecording", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		// A null delegate is turned into an empty array, so the check also passes when no
		// subscriber is left.
		Assert.DoesNotContain(menu, ready == null ? new object[0] : System.Array.ConvertAll(ready.GetInvocationList(), d => d.Target));
	}

	[Fact]
	public void PilotProfileShowsStoredStatsAndKeepsATypedCallsignAcrossReload()
	{
		MainMenu();
		PlayerPrefs.SetFloat("profileMaxG", 15f);
		PlayerPrefs.SetInt("offline_profile_AA_Kills", 7);
		PlayerPrefs.SetInt("online_profile_AA_Kills", 2);
		Scenes.ClickButton("tapPilotProfile");
		Host.Frame();
		Assert.Equal("pilot_profile", Application.loadedLevelName);
		PilotProfileSceneController profile = Object.FindObjectOfType<PilotProfileSceneController>();
		// The popup's first value, set in Start, raises its change event.
		profile.OnChangeGameMode();
		Assert.Equal("12", profile.txtMaxG.text);
		Assert.Equal("7", profile.txtAirkills.text);
		// Setting the popup value raises no event here, so the change handler is called by hand,
		// as Start's first value is at 623.
		profile.popGameMode.value = "Online";
		profile.OnChangeGameMode();
		Assert.Equal("2", profile.txtAirkills.text);
		profile.inCallsign.value = "Maverick";
		// The password goes through the static profile field before OK, because btnOK reads it
		// from there.
		GlobalPilotProfile.profilePassword = "hunter2";
		profile.btnOK();
		Host.Frame();
		Assert.Equal("intro", Application.loadedLevelName);
		// The password is not stored as typed.
		Assert.DoesNotContain("hunter2", PlayerPrefs.GetString("profilePassword"));

		// Reloading the scene shows that the callsign, the chosen game mode and that mode's kill
		// count all come back from storage.
		Application.LoadLevel("pilot_profile");
		Host.Frames(2);
		profile = Object.FindObjectOfType<PilotProfileSceneController>();
		Assert.Equal("Maverick", profile.inCallsign.value);
		Assert.Equal("Online", profile.popGameMode.value);
		Assert.Equal("2", profile.txtAirkills.text);
	}

	[Fact]
	public void EmptyCallsignIsSavedAsTypedAndShownEmpty()
	{
		Scenes.Start();
		Application.LoadLevel("pilot_profile");
		Host.Frames(2);
		PilotProfileSceneController profile = Object.FindObjectOfType<PilotProfileSceneController>();
		profile.OnChangeGameMode();
		// With no callsign stored, the field shows Guest.
		Assert.Equal("Guest", profile.inCallsign.value);
		profile.inCallsign.value = "";
		// OK also sets the splash to be skipped, as the assert below shows.
		profile.btnOK();
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keySkipSplash));
		Application.LoadLevel("pilot_profile");
		Host.Frames(2);
		// An empty callsign comes back empty and does not fall back to Guest.
		Assert.Equal("", Object.FindObjectOfType<PilotProfileSceneController>().inCallsign.value);
	}

	// Korea's single player: the menu loads the single_player scene; its popups' first values raise their change
	// events as the scene wires them.
	static SinglePlayerSceneController SinglePlayer()
	{
		MainMenu();
		// The title is set after the main menu is up but before the click, because with it the
		// single player button loads a scene instead of moving to the difficulty page at position
		// 7.
		Global.gameTitle = GlobalDist.GameTitle.KOREA;
		Scenes.ClickButton("tapSinglePlayer");
		Host.Frame();
		SinglePlayerSceneController single = Object.FindObjectOfType<SinglePlayerSceneController>();
		single.popCampaign_OnValChange();
		single.popMission_OnValChange();
		single.popDiff_OnValChange();
		return single;
	}

	[Fact]
	public void SinglePlayerListsUnlockedMissionsAndContinueSetsTheMissionForFlight()
	{
		SinglePlayerSceneController single = SinglePlayer();
		Assert.Equal("single_player", Application.loadedLevelName);
		Assert.Equal(new[] { "Pusan Perimeter", "MiG Alley" }, single.popCampaign.items);
		Assert.Equal("Pusan Perimeter", single.popCampaign.value);
		Assert.Equal("Arcade", single.popDiff.value);
		MissionListing first = GameObject.Find("Campaign0").GetComponent<MissionListing>();
		Assert.Equal(new[] { "Mission #1 of 3" }, first.popMission.items);
		Assert.Contains("Objective 1", first.lblMissionDesc.text);
		Assert.Contains("H-34 Choctaw", first.lblMissionDesc.text);

		// Hard difficulty sets the no-outside-view and no-fuel-display flags and clears the easy
		// model, unlimited ammo and no damage.
		single.popDiff.value = "Hard";
		single.btnContinue_OnClick();
		Host.Frame();
		Assert.Equal("aircrafts", Application.loadedLevelName);
		Assert.Equal("mission_c0_m1", Global.SelectedMissionPrefabName);
		Assert.Equal("terrain_pusan", Global.TerrainPrefabName);
		Assert.Equal("K-10", Global.TakeoffLocation);
		Assert.Equal(6f, GlobalDifficulty.startHour);
		Assert.Equal(Global.OnlineMode.OFFLINE, Global.onlineMode);
		Assert.True(GlobalNetwork.isNoOutsideView && GlobalNetwork.isNoFuelDisplay);
		Assert.False(GlobalInput.easyFlightModel || GlobalNetwork.isUnlimitedAmmo || GlobalNetwork.isNoDamage);
	}

	[Fact]
	public void SinglePlayerCampaignAndDifficultyChoicesAreKeptAndUnlocksOpenMoreMissions()
	{
		SinglePlayer();
		SinglePlayerSceneController single = Object.FindObjectOfType<SinglePlayerSceneController>();
		single.popCampaign.value = "MiG Alley";
		single.popCampaign_OnValChange();
		single.popDiff.value = "Realistic";
		single.popDiff_OnValChange();
		// The 1.1 s run lets the page settle before the unlock and the back button.
		Host.Run(1.1f);
		// A mission of the second campaign won: the next two are opened.
		MissionListing.UnlockNextMission(3);
		single.btnBack_OnClick();
		Host.Frame();
		Assert.Equal("intro", Application.loadedLevelName);

		Application.LoadLevel("single_player");
		Host.Frames(2);
		single = Object.FindObjectOfType<SinglePlayerSceneController>();
		Assert.Equal("MiG Alley", single.popCampaign.value);
		Assert.Equal("Realistic", single.popDiff.value);
		single.popCampaign_OnValChange();
		MissionListing second = GameObject.Find("Campaign1").GetComponent<MissionListing>();
		// After the unlock the second campaign lists three missions, and the popup shows the last
		// of them.
		Assert.Equal(3, second.popMission.items.Count);
		Assert.Equal("Mission #3 of 3", second.popMission.value);
	}

	// The missions scene loaded in the edition that boot set (FULL), offline unless the caller says otherwise.
	static MissionSelectionManager Missions(bool online)
	{
		Scenes.Start();
		Application.platform = RuntimePlatform.OSXPlayer;
		// The online flag is set before the scene loads, since Continue decides the next scene and
		// mode from it.
		Global.playOnlineMode = online;
		Application.LoadLevel("missions");
		Host.Frames(2);
		// The scene must load with no errors before any test uses the manager.
		Assert.Empty(Debug.errors);
		return Object.FindObjectOfType<MissionSelectionManager>();
	}

	[Fact]
	public void MissionContinueSetsTheOfflineMissionAndLoadsAircraftSelect()
	{
		MissionSelectionManager missions = Missions(false);
		Assert.Equal("mission1", missions.txtTitle.text);
		Assert.True(missions.btnContinue.activeSelf);
		Assert.False(missions.btnPrev.activeSelf);
		Tap(missions.btnContinue);
		Assert.Equal(1, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Host.Run(1.1f);
		Assert.Equal("aircrafts", Application.loadedLevelName);
		Assert.Equal("Mission1", Global.SelectedMissionPrefabName);
		Assert.Equal(Global.OnlineMode.OFFLINE, Global.onlineMode);
		Assert.Equal("terrain_mission1", Global.TerrainPrefabName);
		Assert.Equal("airbase_mission1", Global.TakeoffLocation);
		Assert.Equal(6f, GlobalDifficulty.startHour);
		// After continuing mission1 the stored mission index is 2.
		Assert.Equal(2, PlayerPrefs.GetInt(Utils.keyMissionIndex));
	}

	[Fact]
	public void PrivateOnlineMissionKeepsItsModeAndGoesToPrivateSettings()
	{
		MissionSelectionManager missions = Missions(true);
		// Private play is a static flag, so it is cleared again at 771 when the test ends.
		GlobalNetwork.isPrivateGame = true;
		Tap(missions.btnContinue);
		Host.Run(1.1f);
		Assert.Equal("network_private_settings", Application.loadedLevelName);
		Assert.Equal(Global.OnlineMode.Unlimited, Global.onlineMode);
		GlobalNetwork.isPrivateGame = false;
	}

	[Fact]
	public void MissionLocksAndEditionGatesHoldAndTheSerialKeyCheckStaysClosed()
	{
		MissionSelectionManager missions = Missions(false);
		Tap(missions.btnNext);
		Assert.Equal("mission2", missions.txtTitle.text);
		Assert.True(missions.btnFreeUnlock.activeSelf);
		Assert.False(missions.btnContinue.activeSelf);
		// Lock keys are numbered one past the mission shown: mission2 uses key "3", and mission3
		// uses key "4" at 805.
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keyMissionLock + "3"));
		Tap(missions.btnNext);
		Assert.Equal("mission3", missions.txtTitle.text);
		Assert.True(missions.btnLocked.activeSelf);
		Assert.False(missions.btnNext.activeSelf);

		Global.gameMode = Global.GameMode.DEV;
		// Going back and forward again redraws mission3's buttons under the newly set game mode.
		Tap(missions.btnPrev); Tap(missions.btnNext);
		Assert.True(missions.btnContinue.activeSelf);

		// The free edition offers the full version from the store; without a serial-key demand nothing loads.
		Global.gameMode = Global.GameMode.FREE;
		Tap(missions.btnPrev); Tap(missions.btnNext);
		Assert.True(missions.btnDownloadFullVersion.activeSelf);
		Assert.False(missions.btnContinue.activeSelf);
		Tap(missions.btnDownloadFullVersion);
		Host.Frame();
		Assert.Equal(GlobalDist.AppStore_FULL_URL, Application.openedURL);
		Assert.Equal("missions", Application.loadedLevelName);
		// The full version link only opens a URL; it leaves the scene as it is and stores no
		// serial-key demand.
		Assert.False(PlayerPrefs.HasKey(Utils.keyRequireSerialKey));

		// A stored unlock opens the mission in the full edition; the scene reopens on the last one viewed.
		Global.gameMode = Global.GameMode.FULL;
		PlayerPrefs.SetInt(Utils.keyMissionLock + "4", 0);
		Application.LoadLevel("missions");
		Host.Frames(2);
		missions = Object.FindObjectOfType<MissionSelectionManager>();
		// The reloaded scene opens on mission3, the last one viewed, and the stored unlock shows
		// its Continue button.
		Assert.Equal("mission3", missions.txtTitle.text);
		Assert.True(missions.btnContinue.activeSelf);
	}
}
