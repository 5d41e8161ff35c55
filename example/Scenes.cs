// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase", "main" };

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
		if (level == "main") Flight();
		if (level == "main") Armory();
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

	// ---- The flight scene `main` (issue 10) and the prefabs that it loads through Resources.

	public const string terrainPath = "MainPrefabs/Terrains/";
	public const string missionPath = "MainPrefabs/Missions/";
	public const string playerPath = "MainPrefabs/Aircrafts/Players/";
	public const string jetName = "jet_F-4D_USAF_player";
	public const string heliName = "heli_UH-1D_player";
	/// <summary>Where the scene's UI (the panels and their camera) stands, well away from the world.</summary>
	const float uiX = 10000f;

	/// <summary>Sets what the single-player and aircraft-select scenes hand to the flight (a mission with its
	/// terrain and take-off location, the aircraft), then loads `main`, as their take-off tap does.</summary>
	public static void StartFlight(string aircraftName)
	{
		Host.Reset();
		PhotonNetwork.HostReset();
		Host.levels = levels;
		Host.OnLevelLoad = Build;
		if (Global.gameVersion == null) Global.gameVersion = "3.3.0";
		SelectFlight(aircraftName);
		Application.LoadLevel("main");
		Host.Frame();
	}

	public static void SelectFlight(string aircraftName)
	{
		Global.SelectedMissionPrefabName = "Mission_Danang";
		Global.TerrainPrefabName = "Terrain_Danang";
		Global.available_location_list = new string[] { "Danang" };
		Global.available_location_list_for_fighters = Global.available_location_list;
		Global.available_location_list_for_helis = Global.available_location_list;
		Global.TakeoffLocation = "Danang";
		Global.onlineMode = Global.OnlineMode.Unlimited;
		Global.playOnlineMode = false;
		Global.PlayerAircraftName = aircraftName;
		Global.PlayerAircraftType = GlobalDB.GetAircraftType(aircraftName);
	}

	/// <summary>The flight scene `main`: the flight environment with the session managers, the world cameras,
	/// and the UI camera with the start, in-flight and pause panels. The terrain, mission and aircraft are
	/// prefabs that it loads.</summary>
	public static GameObject Flight()
	{
		TerrainPrefab("Terrain_Danang");
		MissionPrefab("Mission_Danang", "Danang");
		JetPrefab(jetName);
		NetworkPrefab(jetName);
		HeliPrefab(heliName);
		NetworkPrefab(heliName);

		// The world cameras: chase (the main camera), cockpit and tower, and the cine view.
		GameObject cams = new GameObject("CameraManager");
		cams.tag = "CamManager";
		cams.SetActive(false);
		CameraManager cameraManager = cams.AddComponent<CameraManager>();
		CameraController[] controllers = new CameraController[4];
		string[] camNames = { "ChaseCamera", "CockpitCamera", "TowerCamera", "CineCamera" };
		for (int i = 0; i < controllers.Length; i++)
		{
			GameObject c = FlightPart(cams, camNames[i], Vector3.zero);
			c.AddComponent<Camera>();
			c.AddComponent<AudioListener>();
			controllers[i] = c.AddComponent<CameraController>();
		}
		controllers[0].gameObject.tag = "MainCamera";
		cameraManager.cameraControllers = new CameraController[] { controllers[0], controllers[1], controllers[2] };
		cameraManager.cineviewController = controllers[3];
		int[] shadows = { 100, 50, 100 };
		cameraManager.shadowDistance_fast = cameraManager.shadowDistance_simple = cameraManager.shadowDistance_good = shadows;
		cameraManager.shadowDistance_beautiful = cameraManager.shadowDistance_fantastic = shadows;

		// The UI camera moves between the panels: 0 start, 1 in flight, 2 pause, 3 restart, 4 player down.
		GameObject ui = new GameObject("UICamera");
		ui.tag = "UICamera";
		ui.transform.position = new Vector3(uiX, 0f, -10f);
		Camera uiCamera = ui.AddComponent<Camera>();
		uiCamera.orthographic = true;
		uiCamera.depth = 1f;
		CameraMover mover = ui.AddComponent<CameraMover>();
		mover.positions = new Transform[5];
		for (int i = 0; i < mover.positions.Length; i++)
		{
			mover.positions[i] = new GameObject("uiPos" + i).transform;
			mover.positions[i].position = new Vector3(uiX + i * 20f, 0f, 0f);
		}
		TouchInput touch = ui.AddComponent<TouchInput>();
		touch.firstCamera = uiCamera;
		touch.RayLen = 100f;

		GameObject env = new GameObject("FlightEnvironment");
		env.tag = "FlightEnvironment";
		env.SetActive(false);
		GameObject startPanel = new GameObject("GameStartPanel");
		startPanel.SetActive(false);
		startPanel.transform.position = mover.positions[0].position;
		GameObject inFlight = new GameObject("InFlightPanel");
		inFlight.SetActive(false);
		inFlight.transform.position = mover.positions[1].position;
		GameObject pauseMenu = new GameObject("PauseMenu");
		pauseMenu.SetActive(false);
		pauseMenu.transform.position = mover.positions[2].position;
		GameObject clearance = FlightPart(inFlight, "TakeoffClearance", Vector3.zero);

		// The start panel: a tap anywhere starts the flight.
		GameStartPanelScript start = startPanel.AddComponent<GameStartPanelScript>();
		start.FlightEnvironmentObject = env;
		start.cameraManager = cameraManager;
		start.cameraMover = mover;
		start.prompt = FlightPart(startPanel, "Prompt", Vector3.zero).AddComponent<TextMesh>();
		FlightButton(startPanel, "tapStart", Vector3.zero, new Vector3(16f, 9f, 0.2f), startPanel);

		// The in-flight panel: throttle bar, rudder, gear, pause and calibrate buttons.
		GameObject throttle = FlightButton(inFlight, "throttle", new Vector3(-6f, -3f, 0f), Vector3.one, null);
		throttle.tag = "uiControlThrottle";
		TouchReceiver throttleBar = throttle.GetComponent<TouchReceiver>();
		throttleBar.allowDrag = true;
		throttleBar.DragXAxisAllow = false;
		throttleBar.travelLimitMin = new Vector2(0f, 0f);
		throttleBar.travelLimitMax = new Vector2(0f, 4f);
		GameObject rudder = FlightButton(inFlight, "rudder", new Vector3(0f, -4f, 0f), Vector3.one, null);
		rudder.tag = "uiControlRudder";
		TouchReceiver rudderBar = rudder.GetComponent<TouchReceiver>();
		rudderBar.allowDrag = true;
		rudderBar.autoCenter = true;
		rudderBar.DragYAxisAllow = false;
		rudderBar.travelLimitMin = new Vector2(-1f, 0f);
		rudderBar.travelLimitMax = new Vector2(1f, 0f);
		GameObject throttleText = FlightPart(inFlight, "throttleText", new Vector3(-6f, 2f, 0f));
		throttleText.tag = "uiDisplayThrottle";
		throttleText.AddComponent<TextMesh>();
		GameObject gear = FlightButton(inFlight, "tapGear", new Vector3(7f, -3f, 0f), Vector3.one, null);
		gear.tag = "uiControlGear";
		gear.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		FlightButton(inFlight, "tapPause", new Vector3(7f, 4f, 0f), Vector3.one, inFlight);
		FlightButton(inFlight, "tapCenter", new Vector3(0f, 4f, 0f), Vector3.one, env);
		inFlight.AddComponent<InputModuleController>();

		// The pause menu (NGUI): its buttons call PausePanelScript's btnResume, btnRestart and btnEndGame.
		UIRoot pauseRoot = pauseMenu.AddComponent<UIRoot>();
		PausePanelScript pause = inFlight.AddComponent<PausePanelScript>();
		pause.uiPauseMenu = pauseRoot;
		pause.popLocationList = FlightPart(pauseMenu, "popLocationList", Vector3.zero).AddComponent<UIPopupList>();
		pause.popAircraftList = FlightPart(pauseMenu, "popAircraftList", Vector3.zero).AddComponent<UIPopupList>();
		pause.lblPromptText = FlightPart(pauseMenu, "lblPromptText", Vector3.zero).AddComponent<UILabel>();
		pause.buttonRestart = FlightPart(pauseMenu, "btnRestart", Vector3.zero).AddComponent<UIButton>();
		pause.FlightEnvironmentObject = env;
		pause.cameraManager = cameraManager;
		pause.cameraMover = mover;
		InFlightPanelScript flightPanel = inFlight.AddComponent<InFlightPanelScript>();
		flightPanel.pausePanelScript = pause;
		flightPanel.FlightEnvironmentObject = env;
		flightPanel.cameraMover = mover;
		flightPanel.camManager = cameraManager;
		flightPanel.touchThrottle = throttleBar;
		flightPanel.ReadyForTakeoff = FlightPart(inFlight, "ReadyForTakeoff", Vector3.zero);

		// The flight environment: the session (GameManager), the mission and terrain loaders, and for each
		// play mode a network manager with its spawn-spot manager.
		GameManager game = env.AddComponent<GameManager>();
		game.cameraMover = mover;
		game.cameraManager = cameraManager;
		game.takeoffClearanceUI = clearance;
		game.takeoffClearanceCounter = FlightPart(clearance, "Counter", Vector3.zero).AddComponent<TextMesh>();
		game.txtGamePauseNetworkTimeOut = FlightPart(inFlight, "NetworkTimeOut", Vector3.zero).AddComponent<TextMesh>();
		game.UIInFlightPanel = inFlight;
		// The messages of the flight (showText) are shown by NaviText.
		NaviText navi = FlightPart(env, "NaviText", Vector3.zero).AddComponent<NaviText>();
		navi.guiStyle = new GUIStyle();
		start.naviText = navi;
		env.AddComponent<MissionLoader>().gameManager = game;
		TerrainLoader terrain = env.AddComponent<TerrainLoader>();
		terrain.gameManager = game;
		terrain.terrainPath = terrainPath;
		Global.OnlineMode[] modes = { Global.OnlineMode.OFFLINE, Global.OnlineMode.Unlimited };
		foreach (Global.OnlineMode mode in modes)
		{
			GameObject net = FlightPart(env, "GameManagerNET_" + mode, Vector3.zero);
			GameManagerNET manager = net.AddComponent<GameManagerNET>();
			manager.myOnlineMode = mode;
			manager.uiSelectRoomToJoin = FlightPart(net, "SelectRoomToJoin", Vector3.zero).AddComponent<UIRoot>();
			net.AddComponent<SpawnSpotManagerNET>();
		}

		cams.SetActive(true);
		startPanel.SetActive(true);
		inFlight.SetActive(true);
		env.SetActive(true);
		return env;
	}

	/// <summary>A terrain: ground and runway boxes on the ground layer (8), the sea level, and the
	/// AutoAddMeshCollider that asks for the mission once the ground is ready.</summary>
	public static GameObject TerrainPrefab(string name)
	{
		GameObject terrain = Host.Prefab(terrainPath + name);
		GameObject tiles = FlightPart(terrain, "Tiles", Vector3.zero);
		GameObject ground = FlightPart(tiles, "Ground", Vector3.zero);
		GameObject runway = FlightPart(tiles, "Runway", Vector3.zero);
		GameObject sea = FlightPart(terrain, "SeaLevel", Vector3.zero);
		sea.tag = "SeaLevel";
		ground.layer = runway.layer = 8;
		BoxCollider groundBox = ground.AddComponent<BoxCollider>();
		groundBox.size = new Vector3(8000f, 10f, 12000f);
		groundBox.center = new Vector3(0f, -5f, 0f);
		BoxCollider runwayBox = runway.AddComponent<BoxCollider>();
		runwayBox.size = new Vector3(50f, 0.2f, 3200f);
		runwayBox.center = new Vector3(0f, -0.1f, 0f);
		AutoAddMeshCollider colliders = terrain.AddComponent<AutoAddMeshCollider>();
		colliders.parentTransform = tiles.transform;
		colliders.countProgress = false;
		return terrain;
	}

	/// <summary>A mission with the spawn spots of one take-off location: the names hold the location and the
	/// aircraft type, as SpawnSpotManagerNET matches them.</summary>
	public static GameObject MissionPrefab(string name, string location)
	{
		GameObject mission = Host.Prefab(missionPath + name);
		GameObject fighter = FlightPart(mission, "spawnSpot_" + location + "_fighter_1", new Vector3(0f, 5f, -1400f));
		GameObject heli = FlightPart(mission, "spawnSpot_" + location + "_heli_1", new Vector3(60f, 5f, -1300f));
		fighter.tag = heli.tag = "spawnSpot";
		return mission;
	}

	/// <summary>The networked wrapper that GameManager.Spawn instantiates by name (aircraft + "_network"): its
	/// PlayerManagerNET builds the aircraft from MainPrefabs/Aircrafts/Players/.</summary>
	public static GameObject NetworkPrefab(string aircraftName)
	{
		GameObject net = Host.Prefab(aircraftName + "_network");
		net.AddComponent<PhotonView>();
		PlayerManagerNET manager = net.AddComponent<PlayerManagerNET>();
		manager.playerPrefabPath = playerPath;
		manager.playerPrefabName = aircraftName;
		return net;
	}

	/// <summary>A jet fighter: a 10 t body on three wheels; wings on the NACA 64-215 tables (their airfoils are
	/// also the ailerons), a flat-plate tail (elevators, rudder), a turbine with its thrust, and the controls.</summary>
	public static GameObject JetPrefab(string name)
	{
		GameObject jet = Host.Prefab(playerPath + name);
		jet.tag = "Player";
		GameObject wingBox = FlightPart(jet, "WingBox", Vector3.zero);
		GameObject cg = FlightPart(jet, "CG", Vector3.zero);
		GameObject wings = FlightPart(jet, "Wings", Vector3.zero);
		GameObject wingL = FlightPart(wings, "WingLeft", new Vector3(-3f, 0f, 0f));
		GameObject wingR = FlightPart(wings, "WingRight", new Vector3(3f, 0f, 0f));
		GameObject tail = FlightPart(jet, "Tail", Vector3.zero);
		GameObject eleL = FlightPart(tail, "ElevatorLeft", new Vector3(-1.5f, 0f, -7f));
		GameObject eleR = FlightPart(tail, "ElevatorRight", new Vector3(1.5f, 0f, -7f));
		GameObject fin = FlightPart(tail, "Rudder", new Vector3(0f, 0f, -7f));
		GameObject engine = FlightPart(jet, "Engine", new Vector3(0f, 0f, -7f));
		GameObject[] wheels = { FlightPart(jet, "WheelNose", new Vector3(0f, -1.6f, 4f)),
			FlightPart(jet, "WheelLeft", new Vector3(-4f, -1.6f, -1f)), FlightPart(jet, "WheelRight", new Vector3(4f, -1.6f, -1f)) };
		// The wings meet the air 3 degrees nose up; the fin stands on its side.
		wingL.transform.localEulerAngles = wingR.transform.localEulerAngles = new Vector3(-3f, 0f, 0f);
		fin.transform.localEulerAngles = new Vector3(0f, 0f, 90f);

		wingBox.AddComponent<BoxCollider>().size = new Vector3(11f, 0.3f, 3f);
		SimAircraftControl control = FlightBody(jet, new Vector3(1.5f, 1.5f, 16f), wheels, 0.5f, 10000f);
		SimAircraft aircraft = control.aircraft;
		Rigidbody body = aircraft.myRigid;
		SimAtmosphere atmosphere = jet.GetComponent<SimAtmosphere>();
		body.angularDrag = 3.5f;
		aircraft.transformCG = cg.transform;
		aircraft.bodyDragCo = 0.01f;
		aircraft.stallSpeed = 60f;
		aircraft.topSpeed = 300f;
		control.bankGain = 2f;
		control.pitchGain = 5f;
		control.AilInputGain = -2000f;

		SimAirfoil[] surfaces = new SimAirfoil[5];
		GameObject[] parts = { wingL, wingR, eleL, eleR, fin };
		float[] areas = { 25f, 25f, 4f, 4f, 5f };
		for (int i = 0; i < parts.Length; i++)
		{
			surfaces[i] = parts[i].AddComponent<SimAirfoil>();
			surfaces[i].aircraft = aircraft;
			surfaces[i].atmosphere = atmosphere;
			surfaces[i].wingArea = areas[i];
		}
		wings.AddComponent<SimNACA_64215>();
		tail.AddComponent<SimNACA_plate>().extAirfoils = new SimAirfoil[0];
		aircraft.alphaProbe = surfaces[0];
		control.ailLeft = surfaces[0];
		control.ailRight = surfaces[1];
		control.eleLeft = surfaces[2];
		control.eleRight = surfaces[3];
		control.rudder = surfaces[4];
		SimAutoTrim trim = jet.AddComponent<SimAutoTrim>();
		trim.eleAirfoil = surfaces[2];

		SimTurbineEngine turbine = engine.AddComponent<SimTurbineEngine>();
		turbine.aircraftControl = control;
		turbine.engineON = true;
		turbine.useThrottle = true;
		turbine.engineUPResponse = 1f;
		turbine.engineDNResponse = 0.5f;
		SimJetThrust thrust = engine.AddComponent<SimJetThrust>();
		thrust.atmosphere = atmosphere;
		thrust.turbineEngine = turbine;
		thrust.aircraft = aircraft;
		thrust.RPM_Thurst_Ratio = 6f;
		thrust.AfterBurnerThrust = 30000f;

		FlightGear(jet, aircraft, control, body, wheels);
		FlightPilot(jet, -2.25f);
		return jet;
	}

	/// <summary>A helicopter: a 2.5 t body on four skid wheels, a turbine driving the main rotor (SimHeliRotor),
	/// and the controls.</summary>
	public static GameObject HeliPrefab(string name)
	{
		GameObject heli = Host.Prefab(playerPath + name);
		heli.tag = "Player";
		GameObject rotor = FlightPart(heli, "Rotor", new Vector3(0f, 1.5f, 0f));
		GameObject engine = FlightPart(heli, "Engine", new Vector3(0f, 1f, -1f));
		GameObject[] skids = { FlightPart(heli, "SkidFL", new Vector3(-1f, -1.3f, 1.5f)), FlightPart(heli, "SkidFR", new Vector3(1f, -1.3f, 1.5f)),
			FlightPart(heli, "SkidRL", new Vector3(-1f, -1.3f, -1.5f)), FlightPart(heli, "SkidRR", new Vector3(1f, -1.3f, -1.5f)) };
		SimAircraftControl control = FlightBody(heli, new Vector3(2f, 2f, 8f), skids, 0.2f, 2500f);
		SimAircraft aircraft = control.aircraft;
		Rigidbody body = aircraft.myRigid;
		SimAtmosphere atmosphere = heli.GetComponent<SimAtmosphere>();
		body.angularDrag = 3f;
		aircraft.isHeli = true;
		aircraft.bodyDragCo = 0.2f;
		aircraft.stallSpeed = 0f;

		SimTurbineEngine turbine = engine.AddComponent<SimTurbineEngine>();
		turbine.aircraftControl = control;
		turbine.engineON = true;
		turbine.useThrottle = true;
		turbine.engineUPResponse = 1f;
		SimHeliRotor main = rotor.AddComponent<SimHeliRotor>();
		main.rotorsAnimation = rotor.AddComponent<Animation>();
		main.rotorsAnimationClip = new AnimationClip();
		main.rotorsAnimationClip.name = "rotor";
		main.rotorsAnimationClip.length = 1f;
		main.rotorsAnimation.AddClip(main.rotorsAnimationClip, "rotor");
		main.rotorSpinRender = new Renderer[0];
		main.rotorStaticRender = new Renderer[0];
		main.atmosphere = atmosphere;
		main.aircraftControl = control;
		main.aircraft = aircraft;
		main.heliEngine = turbine;

		FlightGear(heli, aircraft, control, body, skids);
		FlightPilot(heli, -1.65f);
		return heli;
	}

	// The body: its fuselage box, the wheels (or skids), the rigid body, SimAircraft, the atmosphere around it,
	// and the controls.
	static SimAircraftControl FlightBody(GameObject aircraftObject, Vector3 fuselageSize, GameObject[] wheels, float wheelRadius, float mass)
	{
		FlightPart(aircraftObject, "Fuselage", Vector3.zero).AddComponent<BoxCollider>().size = fuselageSize;
		foreach (GameObject w in wheels)
		{
			WheelCollider wheel = w.AddComponent<WheelCollider>();
			wheel.radius = wheelRadius;
			wheel.suspensionDistance = 0.3f;
		}
		Rigidbody body = aircraftObject.AddComponent<Rigidbody>();
		body.mass = mass;
		SimAircraft aircraft = aircraftObject.AddComponent<SimAircraft>();
		aircraft.myRigid = body;
		aircraftObject.AddComponent<SimAtmosphere>().aircraft = aircraft;
		SimAircraftControl control = aircraftObject.AddComponent<SimAircraftControl>();
		control.aircraft = aircraft;
		control.flaps = new SimAirfoil[0];
		return control;
	}

	// The gear: SimLandingGear with the AnimationMixer that plays its clips; the wheels are its gear objects.
	static void FlightGear(GameObject aircraftObject, SimAircraft aircraft, SimAircraftControl control, Rigidbody body, GameObject[] wheels)
	{
		Animation clips = aircraftObject.AddComponent<Animation>();
		foreach (string clip in new string[] { "elevator", "aileron", "throttle", "rudder", "gear" })
		{
			AnimationClip c = new AnimationClip();
			c.length = 1f;
			clips.AddClip(c, clip);
		}
		AnimationMixer mixer = aircraftObject.AddComponent<AnimationMixer>();
		mixer.acfRig = body;
		mixer.target = clips;
		mixer.aircraftControl = control;
		mixer.aircraft = aircraft;
		mixer.hasGear = true;
		mixer.suspensionClipNames = new string[0];
		mixer.suspensionAnimators = new SuspensionAnimator[0];
		SimLandingGear gear = aircraftObject.AddComponent<SimLandingGear>();
		gear.animationMixer = mixer;
		gear.gearSoundSource = aircraftObject.AddComponent<AudioSource>();
		gear.gearUpClip = new AudioClip();
		gear.gearDownClip = new AudioClip();
		gear.gearGOs = wheels;
		aircraft.simLandingGear = gear;
	}

	// What every player aircraft carries: the network sync, the accelerometer calibration, and the snap onto
	// the ground at its spawn spot (the wheels resting at half their travel).
	static void FlightPilot(GameObject aircraftObject, float groundOffset)
	{
		aircraftObject.AddComponent<StateSyncNET>();
		aircraftObject.AddComponent<AccelerometerCal>();
		aircraftObject.AddComponent<SnapOnTerrain>().offset = new Vector3(0f, groundOffset, 0f);
	}

	static GameObject FlightPart(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent.transform;
		part.transform.localPosition = localPosition;
		return part;
	}

	// A touch button or bar of the flight UI: a collider with a TouchReceiver that taps the target.
	static GameObject FlightButton(GameObject parent, string name, Vector3 localPosition, Vector3 size, GameObject target)
	{
		GameObject button = FlightPart(parent, name, localPosition);
		button.AddComponent<BoxCollider>().size = size;
		TouchReceiver receiver = button.AddComponent<TouchReceiver>();
		receiver.allowTap = true;
		receiver.allowDrag = false;
		receiver.touchEventTarget = target;
		return button;
	}

	// ---- Weapons and radar (issue 12): the armed jet with its weapon and radar controls, the ordnance
	// prefabs, and the targets, bomber and radar site that the weapons meet.

	public const string armedJetName = "jet_F-4B_NAVY_player";
	public const string ordnancePath = "Weapons/";
	public const int airLayer = 11, groundLayer = 12;

	/// <summary>What `main` holds for the weapons: the in-flight panel's weapon and radar controls, the
	/// ordnance prefabs and the armed jet with its network wrapper.</summary>
	public static void Armory()
	{
		GameObject inFlight = GameObject.Find("InFlightPanel");
		string[] taps = { "tapFire", "tapFireCannon", "tapWeapon", "tapJettison", "tapRadarSelect", "tapRadarLock", "tapRadarRange", "tapRadarMode" };
		string[] tags = { "uiControlFire", "uiControlFireCannon", "uiControlWeapon", "uiControlJettison", "uiControlRadarSelect", "uiControlRadarLock", "uiControlRadarRange", "uiControlRadarMode" };
		for (int i = 0; i < taps.Length; i++)
		{
			GameObject tap = FlightButton(inFlight, taps[i], new Vector3(i < 4 ? 4f : -3f, i < 4 ? 2f - 1.5f * i : 8f - 1.5f * i, 0f), Vector3.one, null);
			tap.tag = tags[i];
			tap.AddComponent<Renderer>();
		}
		string[] texts = { "uiDisplayWeapon", "uiDisplayRadarRange", "txtRadarMode" };
		for (int i = 0; i < texts.Length; i++)
		{
			GameObject text = FlightPart(inFlight, texts[i], new Vector3(2f, 3f - i, 0f));
			if (i < 2) text.tag = texts[i];
			text.AddComponent<TextMesh>();
			text.AddComponent<Renderer>();
		}

		GameObject splash = Host.Prefab(ordnancePath + "Splash");
		GameObject bullet = Ordnance("Bullet", 0.5f, 0f);
		SimBullet simBullet = bullet.AddComponent<SimBullet>();
		simBullet.splashExplosive = simBullet.splashOnMetal = simBullet.splashOnTerrain = splash;
		GameObject missile = Ordnance("AIM-9", 1f, 85f);
		missile.rigidbody.useGravity = false;
		SimHeatSeekMissile seeker = missile.AddComponent<SimHeatSeekMissile>();
		seeker.trailRender = FlightPart(missile, "Trail", Vector3.zero);
		seeker.tLooker = FlightPart(missile, "Looker", Vector3.zero).transform;
		seeker.Explosion_prefab = splash;
		SimRocket rocket = Ordnance("Rocket", 0.5f, 0f).AddComponent<SimRocket>();
		rocket.ExplosionPrefab = splash;
		rocket.damageRadius = 20f;
		SimBomb bomb = Ordnance("Mk82", 0.5f, 227f).AddComponent<SimBomb>();
		bomb.Explosion_prefab = splash;
		bomb.damageRadius = 50f;
		GameObject guided = Ordnance("GBU-8", 0.5f, 1000f);
		guided.AddComponent<SimTVGuided>();
		guided.AddComponent<SimBomb>().Explosion_prefab = splash;
		guided.GetComponent<SimBomb>().damageRadius = 50f;

		ArmJet(JetPrefab(armedJetName));
		NetworkPrefab(armedJetName);
	}

	// An ordnance prefab: a trigger sphere on a rigid body (kinematic when it flies by itself, mass 0).
	static GameObject Ordnance(string name, float radius, float mass)
	{
		GameObject o = Host.Prefab(ordnancePath + name);
		SphereCollider sphere = o.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = true;
		Rigidbody body = o.AddComponent<Rigidbody>();
		if (mass > 0f) body.mass = mass; else body.isKinematic = true;
		return o;
	}

	/// <summary>Arms a jet: the weapons manager with 0 the gun, 1 two heat seekers on hangers, 2 a rocket pod,
	/// 3 two bombs on hangers that can be jettisoned;
	/// the radar with the heat-seek tone, range displays, bullet lead and gunsights, the fire-control radar
	/// screen with its range, mode and auto-lock, the ground map, and the radar warning receiver.</summary>
	public static GameObject ArmJet(GameObject jet)
	{
		Rigidbody body = jet.rigidbody;
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		GameObject weapons = FlightPart(jet, "Weapons", Vector3.zero);
		GameObject gun = FlightPart(weapons, "Gun", Vector3.zero);
		GameObject m61 = FlightPart(gun, "M61", new Vector3(0f, 0f, 9f));
		GameObject muzzle = FlightPart(m61, "Muzzle", new Vector3(0f, 0f, 1f));
		GameObject seekers = FlightPart(weapons, "Sidewinders", Vector3.zero);
		GameObject[] hangers = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject pylon = FlightPart(seekers, "Pylon" + i, new Vector3(i == 0 ? -4f : 4f, -0.5f, 0f));
			hangers[i] = FlightPart(pylon, "Hanger", Vector3.zero);
		}
		GameObject rockets = FlightPart(weapons, "Rockets", Vector3.zero);
		GameObject pod = FlightPart(rockets, "LAU-3", new Vector3(0f, -1f, 9f));

		MultipleGunShootManager gunShoot = gun.AddComponent<MultipleGunShootManager>();
		gunShoot.Weapons = new GameObject[] { m61 };
		gunShoot.fullLoad = 200;
		gunShoot.delayTime = 0.02f;
		gunShoot.weaponDesc = "M61";
		SimMachineGun cannon = m61.AddComponent<SimMachineGun>();
		cannon.goBullet = (GameObject)Resources.Load(ordnancePath + "Bullet");
		cannon.muzzleFlash = muzzle;
		cannon.aircraftRig = body;
		cannon.collidersToIgnore = new Collider[0];
		MultipleGunShootManager seekShoot = seekers.AddComponent<MultipleGunShootManager>();
		seekShoot.Weapons = hangers;
		seekShoot.fullLoad = 2;
		seekShoot.alternateWeapon = true;
		seekShoot.weaponDesc = "AIM-9";
		foreach (GameObject hanger in hangers)
		{
			WeaponHanger store = hanger.AddComponent<WeaponHanger>();
			store.playerRigid = body;
			store.attachGO = hanger.transform.parent.gameObject;
			store.ordnance_prefab = (GameObject)Resources.Load(ordnancePath + "AIM-9");
		}
		GameObject bombs = FlightPart(weapons, "Bombs", Vector3.zero);
		WeaponDrop drop = bombs.AddComponent<WeaponDrop>();
		drop.weaponDesc = "Mk82";
		drop.fullLoad = 2;
		drop.willJettison = true;
		drop.loads = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject pylon = FlightPart(bombs, "BombPylon" + i, new Vector3(i == 0 ? -2f : 2f, -0.8f, 0f));
			WeaponHanger store = FlightPart(pylon, "Hanger", Vector3.zero).AddComponent<WeaponHanger>();
			store.playerRigid = body;
			store.attachGO = pylon;
			store.ordnance_prefab = (GameObject)Resources.Load(ordnancePath + "Mk82");
			drop.loads[i] = store.gameObject;
		}
		MultipleGunShootManager rocketShoot = rockets.AddComponent<MultipleGunShootManager>();
		rocketShoot.Weapons = new GameObject[] { pod };
		rocketShoot.weaponDesc = "LAU-3";
		SimRocketLauncher launcher = pod.AddComponent<SimRocketLauncher>();
		launcher.goRocket = (GameObject)Resources.Load(ordnancePath + "Rocket");
		launcher.aircraftRig = body;
		launcher.launchForce = 0f;
		launcher.collidersToIgnore = new Collider[0];
		WeaponsManager manager = weapons.AddComponent<WeaponsManager>();
		manager.Weapons = new GameObject[] { gun, seekers, rockets, bombs };
		manager.haveJettison = true;
		manager.Gunsights = new GameObject[0];
		manager.AIGunnersToDisable = new AIGunner[0];

		// The radar in the nose; what it finds goes to its children by RadarUpdate.
		GameObject radar = FlightPart(jet, "Radar", new Vector3(0f, 0f, 8f));
		SimRadar simRadar = radar.AddComponent<SimRadar>();
		simRadar.targetLayer = 1 << airLayer;
		simRadar.radarBlockLayer = 1 << 8;
		simRadar.scanFreq = 0.8f;
		radar.AddComponent<RadarGyrosStablizer>().aircraft = aircraft;
		GameObject tone = FlightPart(radar, "HeatSeekTone", Vector3.zero);
		tone.AddComponent<AudioSource>();
		SimHeatSeekTone seekTone = tone.AddComponent<SimHeatSeekTone>();
		seekTone.radar = simRadar;
		seekTone.heatSeekMissiles = seekers;
		seekTone.heatSeekMissiles2 = new GameObject[0];
		seekTone.seekTone = new AudioClip();
		seekTone.lockTone = new AudioClip();
		SimRangeDisplay range = FlightPart(radar, "RangeDisplay", Vector3.zero).AddComponent<SimRangeDisplay>();
		range.radar = simRadar;
		range.rangeTransform1 = FlightPart(range.gameObject, "RangeMark", Vector3.zero).transform;
		SimRangeDisplayRotate needle = FlightPart(radar, "RangeNeedle", Vector3.zero).AddComponent<SimRangeDisplayRotate>();
		needle.radar = simRadar;
		needle.maxRange = 20000f;
		needle.isReverse = true;
		needle.tRotateDisc = FlightPart(needle.gameObject, "Disc", Vector3.zero).transform;
		SimBulletLeadCalc lead = FlightPart(jet, "LeadCalc", new Vector3(0f, 0f, 9f)).AddComponent<SimBulletLeadCalc>();
		lead.myRigid = body;
		lead.radar = simRadar;
		lead.rangeDisplay = range;
		lead.targetLayer = 1 << airLayer;
		GameObject sight = FlightPart(jet, "Gunsight", new Vector3(0f, 1f, 3f));
		GunsightRangeProjector projector = sight.AddComponent<GunsightRangeProjector>();
		projector.rangeDisplay = range;
		projector.rangeFactor = 100f;
		projector.diamonds = new Transform[] { FlightPart(sight, "Diamond", Vector3.zero).transform };
		GameObject pipper = FlightPart(sight, "Pipper", Vector3.zero);
		GyroGunsight gyro = pipper.AddComponent<GyroGunsight>();
		gyro.aircraft = aircraft;
		gyro.rangeDisplay = range;

		// The fire-control radar screen: blips, selector and lock dot on its housing; its range steps, modes and
		// auto-lock; the ground map as its ground element; the player's radar tells its targets (SimRWRTrans).
		GameObject screen = FlightPart(radar, "FireRadar", Vector3.zero);
		GameObject housing = FlightPart(jet, "RadarScope", new Vector3(0f, 0.5f, 2f));
		FireRadarDisplay fire = screen.AddComponent<FireRadarDisplay>();
		fire.simRadar = simRadar;
		fire.tDisplayHousing = housing.transform;
		fire.tSelector = FlightPart(housing, "Selector", Vector3.zero).transform;
		fire.tDot = FlightPart(housing, "Dot", Vector3.zero).transform;
		fire.tScanBar = FlightPart(housing, "ScanBar", Vector3.zero).transform;
		fire.missilePods = seekers;
		fire.missilePod_more = new GameObject[0];
		fire.isAllowToggleLock = false;
		fire.blipAbovePlayerPrefab = Blip(housing, "BlipAbove");
		fire.blipBelowPlayerPrefab = Blip(housing, "BlipBelow");
		screen.AddComponent<SimRWRTrans>().isPlayerRadar = true;
		screen.GetComponent<SimRWRTrans>().simRadar = simRadar;
		DisplayRange ranges = screen.AddComponent<DisplayRange>();
		ranges.radarDisplay = fire;
		ranges.simRadar = simRadar;
		ranges.Ranges = new float[] { 0f, 10000f, 40000f };
		ranges.displayText = new string[] { "OFF", "10", "40" };
		ranges.rangeIndex = 1;
		RadarModeController modes = screen.AddComponent<RadarModeController>();
		modes.simRadar = simRadar;
		modes.fireRadar = fire;
		modes.radarGyro = radar.GetComponent<RadarGyrosStablizer>();
		modes.modeLimit = 3;
		modes.layerAir = 1 << airLayer;
		modes.layerGround = 1 << groundLayer;
		modes.gndPitchAngle = 5f;
		modes.fireRadarElement = housing;
		modes.groundRadarElement = GroundMap(screen, simRadar, jet.transform);
		screen.AddComponent<AutoLock>().fireRadar = fire;
		ScanBarAnimator scan = housing.AddComponent<ScanBarAnimator>();
		scan.displayRange = ranges;
		scan.aircraft = aircraft;
		scan.radarDisplay = fire;
		scan.tScanBar = fire.tScanBar;
		scan.tHorizon = FlightPart(housing, "Horizon", Vector3.zero).transform;

		RWRReceiver(jet);
		return jet;
	}

	/// <summary>A radar warning receiver in an aircraft: its four lamps, the vectors it draws, and its tone.</summary>
	public static SimRWRReceiver RWRReceiver(GameObject aircraft)
	{
		GameObject rwr = FlightPart(aircraft, "RWR", new Vector3(0f, 0.5f, 2f));
		rwr.AddComponent<AudioSource>();
		SimRWRReceiver receiver = rwr.AddComponent<SimRWRReceiver>();
		receiver.vector_LOCK_prefab = FlightPart(rwr, "VectorLock", Vector3.zero);
		receiver.vector_LAUNCH_prefab = FlightPart(rwr, "VectorLaunch", Vector3.zero);
		receiver.vector_SEARCH_prefab = FlightPart(rwr, "VectorSearch", Vector3.zero);
		receiver.renLightLeftFront = Lamp(rwr, "LampLeftFront");
		receiver.renLightRightFront = Lamp(rwr, "LampRightFront");
		receiver.renLightRightBack = Lamp(rwr, "LampRightBack");
		receiver.renLightLeftBack = Lamp(rwr, "LampLeftBack");
		receiver.aud_LOCK = new AudioClip();
		receiver.aud_LAUNCH = new AudioClip();
		receiver.aud_SEARCH = new AudioClip();
		return receiver;
	}

	// A blip of a radar screen, kept inactive for the screen to clone: a lamp named after its look.
	static GameObject Blip(GameObject housing, string name)
	{
		GameObject blip = FlightPart(housing, name, Vector3.zero);
		blip.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		blip.renderer.material.name = name;
		return blip;
	}

	static Renderer Lamp(GameObject parent, string name)
	{
		Renderer lamp = FlightPart(parent, name, Vector3.zero).AddComponent<Renderer>();
		lamp.material = new Material(Shader.Find("Diffuse"));
		return lamp;
	}

	// A ground-map radar page under `parent` (which must get the radar's RadarUpdate): the map and its blip.
	static GameObject GroundMap(GameObject parent, SimRadar radar, Transform aircraft)
	{
		GameObject page = FlightPart(parent, "GroundMap", Vector3.zero);
		GNDRadarDisplay map = page.AddComponent<GNDRadarDisplay>();
		map.simRadar = radar;
		map.aircraft = aircraft;
		map.tMapMesh = FlightPart(page, "MapMesh", Vector3.zero).transform;
		map.tMapMesh.gameObject.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		map.orgBlip = FlightPart(map.tMapMesh.gameObject, "Blip", Vector3.zero);
		map.orgBlip.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		map.tDesignator = FlightPart(page, "Designator", Vector3.zero).transform;
		return page;
	}

	/// <summary>A target in the scene: a box with SimDamagablePart (100 health) on `side`; an aircraft (tag
	/// Aircraft, air layer) flies straight at `velocity`, anything else is a ground vehicle.</summary>
	public static GameObject Target(string name, Vector3 position, Vector3 size, float side, Vector3 velocity, bool aircraft)
	{
		GameObject target = new GameObject(name);
		target.SetActive(false);
		target.tag = aircraft ? "Aircraft" : "GroundVehicle";
		target.layer = aircraft ? airLayer : groundLayer;
		target.transform.position = position;
		target.transform.rotation = velocity == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(velocity);
		target.AddComponent<BoxCollider>().size = size;
		Rigidbody body = target.AddComponent<Rigidbody>();
		body.useGravity = false;
		body.isKinematic = velocity == Vector3.zero;
		body.velocity = velocity;
		SimDamagablePart part = target.AddComponent<SimDamagablePart>();
		part.mySide = side;
		part.unitType = aircraft ? GlobalPilotProfile.UnitType.AIR : GlobalPilotProfile.UnitType.GND;
		target.SetActive(true);
		return target;
	}

	/// <summary>An anti-aircraft gun of `side` on the ground, aimed by `rotation`: its SimDamagablePart hands
	/// its side to the gun once the spawn grace has passed.</summary>
	public static SimMachineGun AAGun(Vector3 position, Quaternion rotation, float side)
	{
		GameObject site = new GameObject("AAA");
		site.SetActive(false);
		site.transform.position = position;
		site.transform.rotation = rotation;
		site.AddComponent<SimDamagablePart>().mySide = side;
		SimMachineGun gun = FlightPart(site, "Gun", Vector3.zero).AddComponent<SimMachineGun>();
		gun.goBullet = (GameObject)Resources.Load(ordnancePath + "Bullet");
		gun.bulletOutAtMuzzle = false;
		gun.collidersToIgnore = new Collider[0];
		site.SetActive(true);
		return gun;
	}

	/// <summary>A bomber held in level flight at `speed` along +z (the airframe of an AI, without its pilot):
	/// a rack of two Mk82 on hangers, the ground-map radar, and the bombardier computer over AI_Bombardier.
	/// The cockpit's radar-select control designates on its ground map.</summary>
	public static GameObject Bomber(Vector3 position, float speed)
	{
		GameObject bomber = new GameObject("Bomber");
		bomber.SetActive(false);
		bomber.transform.position = position;
		FlightPart(bomber, "Fuselage", Vector3.zero).AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 20f);
		Rigidbody body = bomber.AddComponent<Rigidbody>();
		body.mass = 20000f;
		body.useGravity = false;
		body.velocity = Vector3.forward * speed;
		SimAircraft aircraft = bomber.AddComponent<SimAircraft>();
		aircraft.myRigid = body;
		aircraft.bodyDragCo = 0f;
		aircraft.isAI = true;
		GameObject rack = FlightPart(bomber, "BombRack", new Vector3(0f, -2f, 0f));
		for (int i = 0; i < 2; i++)
		{
			WeaponHanger store = FlightPart(rack, "Hanger" + i, new Vector3(i == 0 ? -1f : 1f, 0f, 0f)).AddComponent<WeaponHanger>();
			store.playerRigid = body;
			store.attachGO = rack;
			store.ordnance_prefab = (GameObject)Resources.Load(ordnancePath + "Mk82");
		}
		GameObject radar = FlightPart(bomber, "Radar", new Vector3(0f, 0f, 10f));
		SimRadar simRadar = radar.AddComponent<SimRadar>();
		simRadar.targetTag = "GroundVehicle";
		simRadar.targetLayer = 1 << groundLayer;
		GameObject map = GroundMap(radar, simRadar, bomber.transform);
		AI_Bombardier bombardier = bomber.AddComponent<AI_Bombardier>();
		bombardier.acf = aircraft;
		bombardier.bombRack = rack;
		bombardier.autoFindTarget = false;
		bombardier.carpetRadius = 0f;
		bombardier.dropRate = 0.02f;
		GameObject sight = FlightPart(bomber, "BombSight", Vector3.zero);
		SimBombardierComputer computer = sight.AddComponent<SimBombardierComputer>();
		computer.gndRadar = map.GetComponent<GNDRadarDisplay>();
		computer.ai_bombardier = bombardier;
		computer.tTargetMarker = FlightPart(sight, "TargetMarker", new Vector3(0f, 0f, -1000f)).transform;
		computer.tLooker = FlightPart(sight, "Looker", Vector3.zero).transform;
		computer.tSteeringBar = FlightPart(sight, "SteeringBar", Vector3.zero).transform;
		computer.tRangeBar = FlightPart(sight, "RangeBar", Vector3.zero).transform;
		computer.tRangeBar2 = FlightPart(sight, "RangeBar2", Vector3.zero).transform;
		bomber.SetActive(true);
		GameObject.FindGameObjectWithTag("uiControlRadarSelect").GetComponent<TouchReceiver>().touchEventTarget = map;
		return bomber;
	}

	/// <summary>An enemy search radar site looking along `forward`: it finds whatever stands on the default
	/// layer and tells each what it found (SimRWRTrans).</summary>
	public static SimRadar RadarSite(Vector3 position, Vector3 forward)
	{
		GameObject site = new GameObject("RadarSite");
		site.SetActive(false);
		site.transform.position = position;
		site.transform.rotation = Quaternion.LookRotation(forward);
		SimRadar radar = site.AddComponent<SimRadar>();
		radar.targetTag = "Untagged";
		radar.targetLayer = 1;
		site.AddComponent<SimRWRTrans>().simRadar = radar;
		site.SetActive(true);
		return radar;
	}

	/// <summary>A strike aircraft held in level flight at `speed` along +z, with one TV-guided GBU-8 on a
	/// hanger and its targeting pod (looking 30 degrees down until the pilot slews it). Its weapons manager
	/// has the GBU-8 as weapon 0.</summary>
	public static WeaponsManager GuidedBomber(Vector3 position, float speed)
	{
		GameObject bomber = new GameObject("StrikeAircraft");
		bomber.SetActive(false);
		bomber.transform.position = position;
		Rigidbody body = bomber.AddComponent<Rigidbody>();
		body.mass = 20000f;
		body.useGravity = false;
		body.velocity = Vector3.forward * speed;
		GameObject weapons = FlightPart(bomber, "Weapons", Vector3.zero);
		GameObject rack = FlightPart(weapons, "GBU-8", new Vector3(0f, -2f, 0f));
		WeaponHanger store = FlightPart(rack, "Hanger", Vector3.zero).AddComponent<WeaponHanger>();
		store.playerRigid = body;
		store.attachGO = rack;
		store.ordnance_prefab = (GameObject)Resources.Load(ordnancePath + "GBU-8");
		WeaponDrop drop = rack.AddComponent<WeaponDrop>();
		drop.loads = new GameObject[] { store.gameObject };
		drop.fullLoad = 1;
		drop.dropRate = 0f;
		drop.weaponDesc = "GBU-8";
		WeaponsManager manager = weapons.AddComponent<WeaponsManager>();
		manager.Weapons = new GameObject[] { rack };
		manager.Gunsights = new GameObject[0];
		manager.AIGunnersToDisable = new AIGunner[0];
		GameObject pod = FlightPart(rack, "TGP", new Vector3(0f, -1f, 2f));
		pod.transform.localEulerAngles = new Vector3(30f, 0f, 0f);
		SimTV_TGP tgp = pod.AddComponent<SimTV_TGP>();
		tgp.targetLayers = (1 << 8) | (1 << groundLayer);
		tgp.guideCamera = pod.AddComponent<Camera>();
		tgp.goWeaponRack = rack;
		tgp.weaponManager = manager;
		tgp.weaponDropManager = drop;
		tgp.tvScreen = FlightPart(bomber, "TVScreen", Vector3.zero).AddComponent<Renderer>();
		tgp.TVoff_material = new Material(Shader.Find("Diffuse"));
		tgp.TVon_material = new Material(Shader.Find("Diffuse"));
		bomber.SetActive(true);
		return manager;
	}

	/// <summary>A SAM site: its gunner finds aircraft within 5 km (it does not fire here), the SAM pod turns its
	/// turret and launcher rails after the gunner's target, and the FLIR camera follows it onto the cockpit's
	/// FLIR display.</summary>
	public static AIGunner SAMSite(Vector3 position)
	{
		GameObject site = new GameObject("SAMSite");
		site.SetActive(false);
		site.transform.position = position;
		AIGunner gunner = site.AddComponent<AIGunner>();
		gunner.targetLayer = 1 << airLayer;
		gunner.range = 5000f;
		gunner.isFirable = false;
		SimSAMpod_controller sam = site.AddComponent<SimSAMpod_controller>();
		sam.aiGunner = gunner;
		sam.tYaw = FlightPart(site, "Turret", Vector3.zero).transform;
		sam.tPitch = FlightPart(sam.tYaw.gameObject, "Rails", new Vector3(0f, 1f, 0f)).transform;
		sam.tYaws = new Transform[0];
		sam.tPitchs = new Transform[0];
		GameObject flir = FlightPart(site, "FLIR", new Vector3(0f, 2f, 0f));
		flir.AddComponent<Camera>();
		flir.AddComponent<FLIR_controller>().gunner = gunner;
		new GameObject("displayFLIR").AddComponent<Renderer>().enabled = false;
		site.SetActive(true);
		return gunner;
	}

	/// <summary>A gunship holding its hover on autopilot (the helicopter's airframe, set in the scene as an
	/// AI's) with a door gun on its right: the gunner's mount (panned by the controls) looks through the camera `cameraAim` (the main
	/// camera), the turret controller points the gun at what the mount sees, and the gun's AI gunner rests
	/// meanwhile.</summary>
	public static GunTurretController DoorGun(Vector3 position)
	{
		GameObject prefab = HeliPrefab("heli_gunship");
		prefab.tag = "Untagged";
		prefab.rigidbody.isKinematic = true;
		SimHeliAutoPilot autopilot = FlightPart(prefab, "AutoPilot", Vector3.zero).AddComponent<SimHeliAutoPilot>();
		autopilot.simAircraft = prefab.GetComponent<SimAircraft>();
		autopilot.simAircraftControl = prefab.GetComponent<SimAircraftControl>();
		autopilot.activate = true;
		GameObject mount = FlightPart(prefab, "GunnerMount", new Vector3(1.2f, 0f, 0.5f));
		GameObject aim = FlightPart(mount, "cameraAim", Vector3.zero);
		aim.tag = "MainCamera";
		aim.AddComponent<Camera>();
		GameObject gun = FlightPart(prefab, "DoorGun", new Vector3(1.2f, -0.3f, 0.5f));
		GameObject weapons = FlightPart(prefab, "Weapons", Vector3.zero);
		MultipleGunShootManager shoot = FlightPart(weapons, "M60", Vector3.zero).AddComponent<MultipleGunShootManager>();
		shoot.Weapons = new GameObject[] { gun };
		shoot.weaponDesc = "M60";
		WeaponsManager manager = weapons.AddComponent<WeaponsManager>();
		manager.Weapons = new GameObject[] { shoot.gameObject };
		manager.Gunsights = new GameObject[0];
		manager.AIGunnersToDisable = new AIGunner[0];
		AIGunner gunner = gun.AddComponent<AIGunner>();
		gunner.tGun = gun.transform;
		gunner.isFirable = false;
		GunTurretController turret = mount.AddComponent<GunTurretController>();
		turret.hitLayer = (1 << 8) | (1 << groundLayer);
		turret.tGun = gun.transform;
		turret.AIGunnerToDisable = gunner;
		turret.heliAP = autopilot;
		turret.wpManager = manager;
		CameraMountAccelPan accelPan = mount.AddComponent<CameraMountAccelPan>();
		accelPan.heliAutoPilot = autopilot;
		turret.cameraMountAccelPan = accelPan;
		turret.cameraMountZoomPan = mount.AddComponent<CameraMountZoomPan>();
		turret.cameraMountZoomPan.enabled = false;
		GameObject gunship = (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);
		// What an AI's aircraft setting tells its airframe before it starts.
		gunship.BroadcastMessage("SetAIAircraft", SendMessageOptions.DontRequireReceiver);
		return gunship.GetComponentInChildren<GunTurretController>();
	}

	/// <summary>The tail view's gunsight: the tail camera `cameraTail` (the main camera) at `position`, the HUD
	/// camera that GunsightController keeps centred on the gun's aim point, and the reticle's spinning
	/// diamond.</summary>
	public static GunsightController TailGunsight(Vector3 position)
	{
		GameObject tail = new GameObject("cameraTail");
		tail.tag = "MainCamera";
		tail.transform.position = position;
		tail.AddComponent<Camera>();
		GameObject sight = new GameObject("TailGunsight");
		sight.SetActive(false);
		GunsightController controller = sight.AddComponent<GunsightController>();
		controller.HUDCam = FlightPart(sight, "HUDCamera", Vector3.zero).AddComponent<Camera>();
		controller.HUDCam.rect = new Rect(0.4f, 0.4f, 0.2f, 0.2f);
		controller.tGunAim = FlightPart(sight, "GunAim", position + Vector3.forward * 500f).transform;
		sight.AddComponent<RectileSpinner>().tDiamondRoot = FlightPart(sight, "Diamond", Vector3.zero).transform;
		sight.SetActive(true);
		return controller;
	}
}
