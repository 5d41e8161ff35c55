// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase", "session_result", "aircrafts", "mig21_upgrade", "locations" };

	/// <summary>Resets the engine and builds each level as it loads, starting with boot.</summary>
	public static void Start()
	{
		Host.Reset();
		Host.levels = levels;
		Host.OnLevelLoad = Build;
		Application.LoadLevel("boot");
		Host.Frame();
	}

	static void Build(string level)
	{
		if (level == "boot") Boot();
		if (level == "intro") Intro();
		if (level == "aircrafts") Aircrafts();
		if (level == "mig21_upgrade") Mig21Upgrade();
		if (level == "locations") Locations();
		if (level == "session_result") SessionResult();
		if (level == "view_replay") ViewReplay();
		if (level == "purchase") Purchase();
	}

	public static void Boot()
	{
		// Scene objects are built inactive, so that Awake sees the inspector values, as in a loaded scene.
		GameObject boot = new GameObject("GameDistributionManager");
		boot.SetActive(false);
		GameDistributionManager dist = boot.AddComponent<GameDistributionManager>();
		dist.gameTitle = GlobalDist.GameTitle.VIETNAM;
		dist.gameDist = GlobalDist.GameDistribution.USAF;
		dist.platDist = GlobalDist.PlatformDistribution.IOS;
		dist.gameMode = Global.GameMode.FULL;
		boot.SetActive(true);
		GameObject settings = new GameObject("PlatformSettings");
		settings.SetActive(false);
		settings.AddComponent<PlatformSettings>().sunLight = new GameObject("Sun").AddComponent<Light>();
		settings.SetActive(true);
		new GameObject("LoadIntroScene").AddComponent<LoadIntroScene>();
	}

	/// <summary>The intro scene: the splash, the main menu and the readme are places of one camera.</summary>
	public static GameObject Intro()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.positions = new Transform[8];
		for (int i = 0; i < mover.positions.Length; i++)
		{
			mover.positions[i] = new GameObject("pos" + i).transform;
			mover.positions[i].position = new Vector3(i * 20f, 0f, 0f);
		}
		cam.transform.position = new Vector3(0f, 0f, -10f);
		TouchInput touch = cam.AddComponent<TouchInput>();
		touch.firstCamera = camera;
		touch.RayLen = 100f;

		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		TextMesh message = new GameObject("ReturnMessage").AddComponent<TextMesh>();
		message.transform.parent = managers.transform;
		splashManager splash = managers.AddComponent<splashManager>();
		splash.camMover = mover;
		splash.returnMessage = message;
		menuManager menu = managers.AddComponent<menuManager>();
		menu.camMover = mover;
		menu.btnUnlockProduct = new GameObject("btnUnlockProduct");
		menu.btnReplays = new GameObject("btnReplays");
		managers.AddComponent<readmeManager>().camMover = mover;
		managers.SetActive(true);

		// The splash's background, the menu's buttons and the readme's back button: colliders in front of the
		// camera's places, each tapping the managers.
		string[] buttons = { "backGround", "tapSinglePlayer", "tapMultiPlayer", "tapPilotProfile", "tapWebsite", "tapReadme", "tapBack" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = new GameObject(buttons[i]);
			button.transform.position = i == 0 ? Vector3.zero : i == 6 ? new Vector3(40f, 0f, 0f) : new Vector3(20f, 5f - 2f * i, 0f);
			button.AddComponent<BoxCollider>().size = new Vector3(4f, 1.5f, 0.2f);
			TouchReceiver receiver = button.AddComponent<TouchReceiver>();
			receiver.allowTap = true;
			receiver.allowDrag = false;
			receiver.touchEventTarget = managers;
		}
		return managers;
	}

	/// <summary>Clicks the named button where the main camera shows it, through the device's mouse, once the
	/// camera has settled.</summary>
	public static void ClickButton(string name)
	{
		Host.Run(0.1f);
		Vector3 screen = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Host.Click(new Vector2(screen.x, screen.y));
	}

	/// <summary>A menu camera with its places along x (20 apart) and the touch chain, as the menu scenes hold it.</summary>
	static CameraMover MenuCamera(int places, int start)
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.SetActive(false);
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.positions = new Transform[places];
		for (int i = 0; i < places; i++)
		{
			mover.positions[i] = new GameObject("pos" + i).transform;
			mover.positions[i].position = new Vector3(i * 20f, 0f, 0f);
		}
		mover.currentIndex = start;
		cam.transform.position = new Vector3(start * 20f, 0f, -10f);
		TouchInput touch = cam.AddComponent<TouchInput>();
		touch.firstCamera = cam.AddComponent<Camera>();
		touch.RayLen = 100f;
		cam.SetActive(true);
		return mover;
	}

	/// <summary>A tappable button: a collider whose TouchReceiver taps the target by the button's name.</summary>
	static GameObject TapButton(string name, Transform parent, Vector3 position, GameObject target)
	{
		GameObject button = new GameObject(name);
		button.transform.parent = parent;
		button.transform.position = position;
		button.AddComponent<BoxCollider>().size = new Vector3(3f, 1.5f, 0.2f);
		TouchReceiver receiver = button.AddComponent<TouchReceiver>();
		receiver.allowTap = true;
		receiver.allowDrag = false;
		receiver.touchEventTarget = target;
		return button;
	}

	public const string aircraftDisplayPath = "Aircrafts/Display/";

	/// <summary>The aircraft select scene: the display prefabs, the manager with its texts and buttons (camera
	/// place 1), the free-unlock panel (place 0), the store receiver and the ownership check.</summary>
	public static AircraftSelectManager Aircrafts()
	{
		AircraftDisplay("1.display_h-19_prefab", "H-19 Chickasaw", AircraftProfile.AcfType.heli, AircraftProfile.Availability.Free, false, "heli_H-19_player", "H19", 1, "", "2x M60 door guns");
		AircraftDisplay("10.display_f-100d_prefab", "F-100D Super Sabre", AircraftProfile.AcfType.fighter, AircraftProfile.Availability.FullVersionOnly, true, "jet_F100D_player", "F100D", 1, "", "4x M39 cannon", "4x M39, 2x AIM-9B", "4x M39, 4x Mk.82");
		AircraftDisplay("9.display_ah-1_prefab", "AH-1G Cobra", AircraftProfile.AcfType.heli, AircraftProfile.Availability.FaceBookLike, true, "heli_AH-1G_player", "AH1G", 1, "", "M134 minigun", "2x XM158 rockets");
		AircraftDisplay("14.display_MIG-21_prefab", "MIG-21PFL Fishbed", AircraftProfile.AcfType.fighter, AircraftProfile.Availability.FullVersionOnly, true, "jet_MIG21_player", "MIG21", 2, "mig21_upgrade", "2x K-13", "GP-9 gun pod");
		AircraftDisplay("26.display_Mig-15bis_prefab", "Mig-15Bis Fagot", AircraftProfile.AcfType.fighter, AircraftProfile.Availability.PutRating, true, "jet_Mig-15bis_player", "MIG15", 2, "", "N-37D, 2x NR-23");

		CameraMover mover = MenuCamera(3, 1);
		GameObject go = new GameObject("AircraftSelectManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		go.AddComponent<StoreStandIn>();
		AircraftSelectManager manager = go.AddComponent<AircraftSelectManager>();
		manager.camMover = mover;
		manager.display_prefab_path = aircraftDisplayPath;
		manager.displayPosition = new GameObject("DisplayPosition").transform;
		manager.displayPosition.parent = go.transform;
		manager.displayPosition.position = new Vector3(20f, -2f, 20f);
		manager.txtTitle = new GameObject("txtTitle").AddComponent<TextMesh>();
		manager.txtHistory = new GameObject("txtHistory").AddComponent<TextMesh>();
		manager.txtArmament = new GameObject("txtArmament").AddComponent<TextMesh>();
		manager.txtPerformance = new GameObject("txtPerformance").AddComponent<TextMesh>();
		manager.txtPrice = new GameObject("txtPrice").AddComponent<TextMesh>();
		manager.goLoadingCenter = new GameObject("goLoadingCenter");
		manager.goDamageMessage = new GameObject("goDamageMessage");
		string[] names = { "btnPrev", "btnNext", "btnTakeOff", "btnLocked", "btnFreeUnlock", "btnDownloadFullVersion", "btnLoadOut", "btnBuy", "btnRestorePurchase", "btnUpgrade", "btnAbort" };
		GameObject[] buttons = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
			buttons[i] = TapButton(names[i], null, new Vector3(14f + 4f * (i % 4), 4f - 2f * (i / 4), 0f), go);
		manager.btnPrev = buttons[0]; manager.btnNext = buttons[1]; manager.btnTakeOff = buttons[2]; manager.btnLocked = buttons[3];
		manager.btnFreeUnlock = buttons[4]; manager.btnDownloadFullVersion = buttons[5]; manager.btnLoadout = buttons[6];
		manager.btnBuy = buttons[7]; manager.btnRestorePurchase = buttons[8]; manager.btnUpgrade = buttons[9];
		go.SetActive(true);

		// The free-unlock panel at camera place 0: like, rate, or back to the aircraft.
		GameObject panel = new GameObject("FreeUnlockPanel");
		panel.SetActive(false);
		FreeUnlockManager unlock = panel.AddComponent<FreeUnlockManager>();
		unlock.btnRate = TapButton("btnRateMe", panel.transform, new Vector3(0f, 2f, 0f), go);
		TapButton("btnLike", panel.transform, new Vector3(0f, 0f, 0f), go);
		TapButton("btnAbortBonus", panel.transform, new Vector3(0f, -2f, 0f), go);
		unlock.txtRateMe = new GameObject("txtRateMe");
		unlock.txtLikeFacebook = new GameObject("txtLikeFacebook").AddComponent<TextMesh>();
		panel.SetActive(true);

		new GameObject("OwnershipManager").AddComponent<OwnershipManager>();
		return manager;
	}

	/// <summary>One aircraft's display prefab: its profile on the root and a loadout child per armament.</summary>
	static void AircraftDisplay(string name, string title, AircraftProfile.AcfType type, AircraftProfile.Availability availability, bool locked, string prefabName, string productId, int side, string upgradeScene, params string[] armaments)
	{
		GameObject root = Host.Prefab(aircraftDisplayPath + name);
		GameObject weapons = new GameObject("Loadouts");
		weapons.transform.parent = root.transform;
		GameObject[] loadOuts = new GameObject[armaments.Length];
		for (int i = 0; i < armaments.Length; i++)
		{
			loadOuts[i] = new GameObject("loadout" + i);
			loadOuts[i].transform.parent = weapons.transform;
		}
		AircraftProfile profile = root.AddComponent<AircraftProfile>();
		profile.title = title;
		profile.acfType = type;
		profile.availability = availability;
		profile.locked = locked;
		profile.prefab_Name = prefabName;
		profile.IAP_prodID = productId;
		profile.mySide = side;
		profile.upgradeSceneName = upgradeScene;
		profile.maxLoadOutConfig = armaments.Length;
		profile.freeLoadoutID = armaments.Length - 1;
		AircraftLoadout loadout = weapons.AddComponent<AircraftLoadout>();
		loadout.Armaments = armaments;
		loadout.loadOuts = loadOuts;
	}

	/// <summary>The aircraft lists that a mission profile prefab carries: one AircraftFilter per edition and
	/// game mode; the one matching the build sets Global.available_aircraft_list when the profile starts.</summary>
	public static GameObject MissionAircraftFilters(Transform missionProfile)
	{
		GameObject filters = new GameObject("AircraftFilters");
		filters.SetActive(false);
		filters.transform.parent = missionProfile;
		string[] full = { "1.display_h-19_prefab", "10.display_f-100d_prefab", "9.display_ah-1_prefab", "14.display_MIG-21_prefab", "26.display_Mig-15bis_prefab" };
		AircraftFilter filter = filters.AddComponent<AircraftFilter>();
		filter.gameDist = GlobalDist.GameDistribution.USAF;
		filter.aircraftList = full;
		filter = filters.AddComponent<AircraftFilter>();
		filter.gameDist = GlobalDist.GameDistribution.USAF;
		filter.gameMode = Global.GameMode.FREE;
		filter.aircraftList = new string[] { full[0], full[1], full[2] };
		filter = filters.AddComponent<AircraftFilter>();
		filter.gameDist = GlobalDist.GameDistribution.KOREA;
		filter.aircraftList = new string[] { full[4] };
		filters.SetActive(true);
		return filters;
	}

	/// <summary>The MIG-21 upgrade scene (an aircraft's upgradeSceneName): a purchase button and an installed
	/// text per product, restore and back, and the store receiver.</summary>
	public static Mig21UpgradeManager Mig21Upgrade()
	{
		MenuCamera(1, 0);
		GameObject go = new GameObject("Mig21UpgradeManager");
		go.SetActive(false);
		go.AddComponent<StoreStandIn>();
		Mig21UpgradeManager manager = go.AddComponent<Mig21UpgradeManager>();
		string[] products = { "mig21_r3s_missiles", "mig21_gunpod" };
		manager.productPurchaseButtons = new GameObject[products.Length];
		manager.productInstalledTexts = new GameObject[products.Length];
		for (int i = 0; i < products.Length; i++)
		{
			manager.productPurchaseButtons[i] = TapButton(products[i], null, new Vector3(-4f, 2f - 2f * i, 0f), go);
			manager.productInstalledTexts[i] = new GameObject(products[i] + "_installed");
		}
		TapButton("tapRestorePurchase", null, new Vector3(4f, 2f, 0f), go);
		TapButton("tapBack", null, new Vector3(4f, 0f, 0f), go);
		go.SetActive(true);
		return manager;
	}

	/// <summary>The location select scene: two locations at camera places 0 and 1, place 3 for the fly-out;
	/// its controls ride with the camera.</summary>
	public static LocationsSelectManager Locations()
	{
		CameraMover mover = MenuCamera(4, 0);
		GameObject go = new GameObject("LocationsSelectManager");
		go.SetActive(false);
		go.AddComponent<AudioSource>();
		LocationsSelectManager manager = go.AddComponent<LocationsSelectManager>();
		manager.camMover = mover;
		manager.panel = new GameObject("LocationsPanel");
		manager.controls = new GameObject("Controls");
		manager.controls.transform.parent = mover.transform;
		manager.controls.transform.localPosition = new Vector3(0f, 0f, 10f);
		manager.btnBack = TapButton("btnBack", manager.controls.transform, mover.transform.position + new Vector3(-4f, 0f, 10f), go).GetComponent<TouchReceiver>();
		manager.btnNext = TapButton("btnNext", manager.controls.transform, mover.transform.position + new Vector3(4f, 0f, 10f), go).GetComponent<TouchReceiver>();
		manager.btnSelect = TapButton("btnFly", manager.controls.transform, mover.transform.position + new Vector3(0f, -3f, 10f), go).GetComponent<TouchReceiver>();
		TapButton("btnMainMenu", manager.controls.transform, mover.transform.position + new Vector3(0f, 3f, 10f), go);
		manager.locationNames = new string[] { "location_da_nang", "location_khe_sanh" };
		go.SetActive(true);
		return manager;
	}

	/// <summary>The session result: the result panel's labels; its OK button (NGUI) calls btnOK.</summary>
	public static MissionResultController SessionResult()
	{
		GameObject panel = new GameObject("MissionResult");
		panel.SetActive(false);
		MissionResultController result = panel.AddComponent<MissionResultController>();
		result.txtFriendlyKills = Label(panel, "txtFriendlyKills");
		result.txtAirKill = Label(panel, "txtAirKill");
		result.txtGroundKill = Label(panel, "txtGroundKill");
		result.txtEjections = Label(panel, "txtEjections");
		result.txtRescues = Label(panel, "txtRescues");
		result.txtDeaths = Label(panel, "txtDeaths");
		result.txtVictories = Label(panel, "txtVictories");
		result.txtTotal = Label(panel, "txtTotal");
		result.txtGgain = Label(panel, "txtGgain");
		panel.SetActive(true);
		return result;
	}

	static UILabel Label(GameObject parent, string name)
	{
		GameObject label = new GameObject(name);
		label.transform.parent = parent.transform;
		return label.AddComponent<UILabel>();
	}

	/// <summary>The replay settings: three check boxes and the loading panel; its NGUI buttons call the
	/// controller's btn* handlers.</summary>
	public static ViewReplaySceneController ViewReplay()
	{
		GameObject manager = new GameObject("ViewReplaySceneController");
		manager.SetActive(false);
		ViewReplaySceneController replay = manager.AddComponent<ViewReplaySceneController>();
		replay.pnlLoading = new GameObject("pnlLoading");
		replay.pnlLoading.SetActive(false);
		replay.chkDontRecordHUD = new GameObject("chkDontRecordHUD").AddComponent<UIToggle>();
		replay.chkAutoStartRecorder = new GameObject("chkAutoStartRecorder").AddComponent<UIToggle>();
		replay.chkAutoStartFaceCam = new GameObject("chkAutoStartFaceCam").AddComponent<UIToggle>();
		manager.SetActive(true);
		return replay;
	}

	/// <summary>The purchase scene: the promotion page (place 0 of the camera, with its store and back buttons)
	/// and the main place 1; the code window's black cover; the version in the corner.</summary>
	public static GameObject Purchase()
	{
		CameraMover mover = TouchCamera("Main Camera", 2);

		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		purchaseManager purchase = managers.AddComponent<purchaseManager>();
		purchase.loResFont = new Font();
		purchase.blackCover = new GameObject("blackCover");
		purchase.ReturnMessage = new GameObject("ReturnMessage").AddComponent<TextMesh>();
		managers.AddComponent<promotionManager>().camMover = mover;
		managers.AddComponent<VersionDisplayScript>().textStyle = new GUIStyle();
		managers.SetActive(true);

		TapButton(new GameObject("tapDownloadFullVersion"), new Vector3(0f, 2f, 0f), managers);
		TapButton(new GameObject("tapBack"), new Vector3(0f, -2f, 0f), managers);
		return managers;
	}

	/// <summary>A button at this place whose taps the touch chain sends to the target.</summary>
	static void TapButton(GameObject button, Vector3 position, GameObject target)
	{
		button.transform.position = position;
		button.AddComponent<BoxCollider>().size = new Vector3(4f, 1.5f, 0.2f);
		TouchReceiver receiver = button.AddComponent<TouchReceiver>();
		receiver.allowTap = true;
		receiver.allowDrag = false;
		receiver.touchEventTarget = target;
	}

	/// <summary>A main camera whose places lie 20 apart along x, with the touch input that taps what it shows.</summary>
	static CameraMover TouchCamera(string name, int places)
	{
		GameObject cam = new GameObject(name);
		cam.tag = "MainCamera";
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.positions = new Transform[places];
		for (int i = 0; i < places; i++)
		{
			mover.positions[i] = new GameObject(name + " pos" + i).transform;
			mover.positions[i].position = new Vector3(i * 20f, 0f, 0f);
		}
		cam.transform.position = new Vector3(0f, 0f, -10f);
		TouchInput touch = cam.AddComponent<TouchInput>();
		touch.firstCamera = cam.AddComponent<Camera>();
		touch.RayLen = 100f;
		return mover;
	}

	/// <summary>The recorder controls of the multiplayer flight: under the game manager, which broadcasts
	/// PhotonNetworkJoinedRoom when a room is joined; the pause panel it resumes; the HUD camera; and the
	/// pause/resume tap seen by the UI camera.</summary>
	public static EveryPlayController RecorderControls()
	{
		CameraMover mover = TouchCamera("UICamera", 5);
		new GameObject("HUDCamera").AddComponent<Camera>().gameObject.AddComponent<EveryplayHudCamera>();

		GameObject pause = new GameObject("PausePanel");
		pause.SetActive(false);
		PausePanelScript pausePanel = pause.AddComponent<PausePanelScript>();
		pausePanel.uiPauseMenu = new GameObject("uiPauseMenu").AddComponent<UIRoot>();
		pausePanel.cameraMover = mover;
		pause.SetActive(true);

		GameObject manager = new GameObject("GameManager");
		manager.SetActive(false);
		GameManagerNET net = manager.AddComponent<GameManagerNET>();
		net.myOnlineMode = Global.onlineMode;
		net.uiSelectRoomToJoin = new GameObject("uiSelectRoomToJoin").AddComponent<UIRoot>();
		net.lstRoomList = new GameObject("lstRoomList").AddComponent<ListViewController>();
		net.lstRoomList.uiGrid = new GameObject("uiGrid").AddComponent<UIGrid>();
		GameObject recorder = new GameObject("EveryPlayController");
		recorder.transform.parent = manager.transform;
		EveryPlayController controls = recorder.AddComponent<EveryPlayController>();
		controls.btnStartStopRecordVideo = new GameObject("btnStartStopRecordVideo");
		controls.btnFaceCamOnOff = new GameObject("btnFaceCamOnOff");
		controls.tapPauseResumeRecorder = new GameObject("tapPauseResumeRecorder");
		controls.tapPauseResumeRecorder.AddComponent<Renderer>();
		TapButton(controls.tapPauseResumeRecorder, Vector3.zero, recorder);
		controls.material_Pause = new Material((Shader)null) { name = "Pause" };
		controls.material_Resume = new Material((Shader)null) { name = "Resume" };
		controls.lblFaceCamOnOff = Label(recorder, "lblFaceCamOnOff");
		controls.lblStartStopRecordVideo = Label(recorder, "lblStartStopRecordVideo");
		controls.pausePanel = pausePanel;
		manager.SetActive(true);
		return controls;
	}
}
