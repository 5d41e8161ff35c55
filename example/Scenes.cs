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
	public static void StartFlight(string aircraftName, string location = "Danang", Global.OnlineMode mode = Global.OnlineMode.Unlimited)
	{
		Host.Reset();
		PhotonNetwork.HostReset();
		Host.levels = levels;
		Host.OnLevelLoad = Build;
		if (Global.gameVersion == null) Global.gameVersion = "3.3.0";
		SelectFlight(aircraftName, location, mode);
		Application.LoadLevel("main");
		Host.Frame();
	}

	/// <summary>The flight of a take-off location ("Danang": the runway; "Tonkin": in the air) and a play mode
	/// (OFFLINE is the free flight that starts in the air).</summary>
	public static void SelectFlight(string aircraftName, string location = "Danang", Global.OnlineMode mode = Global.OnlineMode.Unlimited)
	{
		Global.SelectedMissionPrefabName = "Mission_Danang";
		Global.TerrainPrefabName = "Terrain_Danang";
		Global.available_location_list = new string[] { location };
		Global.available_location_list_for_fighters = Global.available_location_list;
		Global.available_location_list_for_helis = Global.available_location_list;
		Global.TakeoffLocation = location;
		Global.onlineMode = mode;
		Global.playOnlineMode = false;
		Global.PlayerAircraftName = aircraftName;
		Global.PlayerAircraftType = GlobalDB.GetAircraftType(aircraftName);
		// The difficulty's flight model: the full one.
		GlobalInput.easyFlightModel = false;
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
		FlightButton(startPanel, "tapStart", Vector2.zero, new Vector3(16f, 9f, 0.2f), startPanel);

		// The in-flight panel: throttle bar, rudder, gear, pause and calibrate buttons.
		GameObject throttle = FlightButton(inFlight, "throttle", new Vector2(-0.9f, -0.6f), Vector3.one, null);
		throttle.tag = "uiControlThrottle";
		TouchReceiver throttleBar = throttle.GetComponent<TouchReceiver>();
		throttleBar.allowDrag = true;
		throttleBar.DragXAxisAllow = false;
		throttleBar.travelLimitMin = new Vector2(0f, 0f);
		throttleBar.travelLimitMax = new Vector2(0f, 4f);
		GameObject rudder = FlightButton(inFlight, "rudder", new Vector2(0f, -0.8f), Vector3.one, null);
		rudder.tag = "uiControlRudder";
		TouchReceiver rudderBar = rudder.GetComponent<TouchReceiver>();
		rudderBar.allowDrag = true;
		rudderBar.autoCenter = true;
		rudderBar.DragYAxisAllow = false;
		rudderBar.travelLimitMin = new Vector2(-1f, 0f);
		rudderBar.travelLimitMax = new Vector2(1f, 0f);
		GameObject throttleText = FlightPart(inFlight, "throttleText", new Vector3(-6f, 1f, 0f));
		throttleText.tag = "uiDisplayThrottle";
		throttleText.AddComponent<TextMesh>();
		GameObject gear = FlightButton(inFlight, "tapGear", new Vector2(0.9f, -0.6f), Vector3.one, null);
		gear.tag = "uiControlGear";
		gear.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		FlightButton(inFlight, "tapPause", new Vector2(0.9f, 0.8f), Vector3.one, inFlight);
		FlightButton(inFlight, "tapCenter", new Vector2(0f, 0.8f), Vector3.one, env);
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
		FlightPart(env, "Wind", Vector3.zero).AddComponent<SimWind>().windDir = SimWind.WindDirection.Calm;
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
		// An air start over the sea (offline free flight starts its aircraft in the air).
		GameObject air = FlightPart(mission, "spawnSpot_Tonkin_fighter_1", new Vector3(0f, 1500f, 0f));
		fighter.tag = heli.tag = air.tag = "spawnSpot";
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
		// The wing tips bend with their lift; the elevator input also twists the body (SimTorqueControl).
		for (int i = 0; i < 2; i++)
		{
			SimWingFlex flex = parts[i].AddComponent<SimWingFlex>();
			flex.airfoil = surfaces[i];
			flex.wingJoint = FlightPart(parts[i], "WingTip", new Vector3(i == 0 ? -2f : 2f, 0f, 0f)).transform;
			flex.reverse = i == 1;
		}
		SimTorqueControl torque = jet.AddComponent<SimTorqueControl>();
		torque.aircraftControl = control;
		torque.aircraft = aircraft;
		tail.AddComponent<SimNACA_plate>().extAirfoils = new SimAirfoil[0];
		aircraft.alphaProbe = surfaces[0];
		control.ailLeft = surfaces[0];
		control.ailRight = surfaces[1];
		control.eleLeft = surfaces[2];
		control.eleRight = surfaces[3];
		control.rudder = surfaces[4];
		// The elevators trim the nose down as the speed grows, so that the lift stays near the weight.
		for (int i = 2; i < 4; i++)
		{
			SimAutoTrim trim = jet.AddComponent<SimAutoTrim>();
			trim.eleAirfoil = surfaces[i];
			trim.trimFactor = -0.016f;
		}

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

	// A touch button or bar of the flight UI: a collider with a TouchReceiver that taps the target, placed by its
	// TouchObjectEditor at a place of the UI camera's view (-1..1 across and up).
	static GameObject FlightButton(GameObject parent, string name, Vector2 place, Vector3 size, GameObject target)
	{
		GameObject button = FlightPart(parent, name, Vector3.zero);
		TouchObjectEditor placing = button.AddComponent<TouchObjectEditor>();
		placing.guiCam = GameObject.FindGameObjectWithTag("UICamera");
		placing.position = place;
		button.AddComponent<BoxCollider>().size = size;
		TouchReceiver receiver = button.AddComponent<TouchReceiver>();
		receiver.allowTap = true;
		receiver.allowDrag = false;
		receiver.touchEventTarget = target;
		return button;
	}
}
