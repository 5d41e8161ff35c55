// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "main", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase", "session_result", "aircrafts", "mig21_upgrade", "locations", "missions", "online", "network_private_settings" };

	/// <summary>Resets the engine and builds each level as it loads, starting with boot.</summary>
	public static void Start()
	{
		Host.Reset();
		PhotonNetwork.HostReset();
		Host.levels = levels;
		Host.OnLevelLoad = Build;
		Application.LoadLevel("boot");
		Host.Frame();
	}

	static void Build(string level)
	{
		if (level == "boot") Boot();
		if (level == "intro") Intro();
		if (level == "main") PresetFlight();
		if (level == "main") Flight();
		if (level == "main") Armory();
		if (level == "main") MissionParts();
		if (level == "main") PlayerAircraftParts();
		if (level == "main") WorldParts();
		if (level == "main") OnlineParts();
		if (level == "network_settings") NetworkSettings();
		if (level == "network_private_settings") NetworkPrivateSettings();
		if (level == "online") Online();
		if (level == "intro") { ControlSettings(); Difficulty(); }
		if (level == "pilot_profile") PilotProfile();
		if (level == "single_player") SinglePlayer();
		if (level == "missions") Missions();
		if (level == "aircrafts") Aircrafts();
		if (level == "mig21_upgrade") Mig21Upgrade();
		if (level == "locations") Locations();
		if (level == "session_result") SessionResult();
		if (level == "view_replay") ViewReplay();
		if (level == "purchase") Purchase();
	}

	public static void Boot()
	{
		// Scene objects are built inactive, so that Awake sees the inspector values, as in a loaded scene. The
		// distribution applies its edition: the matching store and icon entries fill the game mode manager.
		GameObject boot = new GameObject("GameDistributionManager");
		boot.SetActive(false);
		boot.AddComponent<GameModeManager>();
		GameDistributionManager dist = boot.AddComponent<GameDistributionManager>();
		dist.gameTitle = GlobalDist.GameTitle.VIETNAM;
		dist.gameDist = GlobalDist.GameDistribution.USAF;
		dist.platDist = GlobalDist.PlatformDistribution.IOS;
		dist.gameMode = Global.GameMode.FULL;
		dist.apply = true;
		foreach (GlobalDist.GameDistribution d in new[] { GlobalDist.GameDistribution.USAF, GlobalDist.GameDistribution.VPAF })
		{
			GameDistAppStoreURL store = Part<GameDistAppStoreURL>(boot, "Store_" + d);
			store.gameDist = d;
			store.platDist = GlobalDist.PlatformDistribution.IOS;
			store.APPSTORE_URL = "http://store.example/" + d;
			store.APPSTORE_FULL_URL = "http://store.example/" + d + "/full";
			store.APPSTORE_BUNDLE_ID = "example." + d;
			GameDistIcons icons = Part<GameDistIcons>(boot, "Icons_" + d);
			icons.gameDist = d;
			icons.AppName = "Game " + d;
		}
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
		CameraMover mover = TouchCamera("Main Camera", 8, 0);

		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		TextMesh message = new GameObject("ReturnMessage").AddComponent<TextMesh>();
		message.transform.parent = managers.transform;
		splashManager splash = managers.AddComponent<splashManager>();
		splash.camMover = mover;
		splash.returnMessage = message;
		menuManager menu = managers.AddComponent<menuManager>();
		menu.camMover = mover;
		// The menu's other buttons beside the control settings' one, the unlock button that Start hides among them.
		string[] more = { "tapRateMe", "tapHelp", "tapFacebook", "tapQuitGame", "tapReplays", "tapUnlockProduct" };
		for (int i = 0; i < more.Length; i++)
			MenuButton(more[i], new Vector3(i < 4 ? 25f : 15f, 3f - 2f * (i % 4), 0f), managers, null);
		menu.btnReplays = GameObject.Find("tapReplays");
		menu.btnUnlockProduct = GameObject.Find("tapUnlockProduct");
		managers.AddComponent<readmeManager>().camMover = mover;
		managers.SetActive(true);

		// The splash's background, the menu's buttons and the readme's back button: colliders in front of the
		// camera's places, each tapping the managers.
		string[] buttons = { "backGround", "tapSinglePlayer", "tapMultiPlayer", "tapPilotProfile", "tapWebsite", "tapReadme", "tapBack" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = new GameObject(buttons[i]);
			button.transform.position = i == 0 ? Vector3.zero : i == 6 ? new Vector3(40f, 0f, 0f) : new Vector3(20f, 5f - 2f * i, 0f);
			Tappable(button, new Vector3(4f, 1.5f, 0.2f), managers);
		}

		// The menus' music, played on across the menu scenes in the edition's clip, and the menu's sun at its hour.
		GameObject music = new GameObject("BGMusic");
		music.SetActive(false);
		GameDistMusic edition = music.AddComponent<GameDistMusic>();
		edition.gameDist = GlobalDist.GameDistribution.USAF;
		edition.musicClip = new AudioClip { name = "theme", length = 120f };
		edition.player = music.AddComponent<AudioSource>();
		music.AddComponent<BGMusicContinousPlayer>();
		SunController sun = Part<SunController>(managers, "SunController");
		sun.sunLight = Part<Light>(sun.gameObject, "MenuSun");
		sun.hour = 9f;
		music.SetActive(true);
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

	// ---- The AI's prefabs (issue 14), as their prefab files hold them.
	// Layers as the code reads them: 8 terrain, 10 the player or a target, 12 transports, 13 AI, 21 personnel.

	static GameObject Child(Transform parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>A plain target where the code needs the player or an enemy: a box with a rigid body that does
	/// not fall, tagged and layered as the code looks it up.</summary>
	public static GameObject Target(string name, string tag, int layer, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.layer = layer;
		go.transform.position = position;
		go.AddComponent<BoxCollider>().size = new Vector3(10f, 4f, 10f);
		go.AddComponent<Rigidbody>().useGravity = false;
		return go;
	}

	/// <summary>The AI fighter prefab "AI_Aircraft": AIPlane's modes over its actions, the autopilot they set and
	/// the radars that find its enemies ("Aircraft" on layer 10). Its airframe carries no flight model: the
	/// rigid body keeps the velocity it has.</summary>
	public static GameObject AIAircraft()
	{
		GameObject root = Host.Prefab("AI_Aircraft");
		root.tag = "AI";
		root.layer = 13;
		Transform r = root.transform;
		GameObject apGo = Child(r, "AutoPilot", Vector3.zero);
		GameObject radarGo = Child(r, "Radar", Vector3.zero);
		GameObject attackGo = Child(radarGo.transform, "ActionAttack", Vector3.zero);
		GameObject friendGo = Child(r, "FriendlyRadar", Vector3.zero);
		GameObject weapons = Child(r, "Weapons", Vector3.zero);
		GameObject takeoffGo = Child(r, "ActionTakeOff", Vector3.zero);
		GameObject enrouteGo = Child(r, "ActionWayPoint", Vector3.zero);
		GameObject climbGo = Child(r, "ActionClimb", Vector3.zero);
		GameObject brainGo = Child(r, "Brain", Vector3.zero);
		GameObject defenseGo = Child(r, "ActionDefense", Vector3.zero);
		string[] brainNames = { "Level", "RollLeft", "RollRight" };
		GameObject[] brain = new GameObject[3];
		for (int i = 0; i < 3; i++) brain[i] = Child(brainGo.transform, brainNames[i], Vector3.zero);
		string[] defenseNames = { "LowDive", "BarrelRoll", "Loop", "Dive" };
		GameObject[] defense = new GameObject[4];
		for (int i = 0; i < 4; i++) defense[i] = Child(defenseGo.transform, defenseNames[i], Vector3.zero);

		Rigidbody rb = root.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 10000f;
		root.AddComponent<BoxCollider>().size = new Vector3(10f, 3f, 12f);
		SimAircraft aircraft = root.AddComponent<SimAircraft>();
		aircraft.myRigid = rb;
		SimAircraftControl control = root.AddComponent<SimAircraftControl>();
		control.aircraft = aircraft;
		root.AddComponent<AircraftMasterSetting>();
		AITeamWork team = root.AddComponent<AITeamWork>();
		SimPlaneAutoPilot ap = apGo.AddComponent<SimPlaneAutoPilot>();
		ap.simAircraft = aircraft;
		ap.simAircraftControl = control;
		SimRadar radar = radarGo.AddComponent<SimRadar>();
		radar.targetLayer = 1 << 10;
		radar.radarBlockLayer = 1 << 8;
		radar.scanFreq = 2f;
		GameObject flash = Child(weapons.transform, "MuzzleFlash", new Vector3(0f, 0f, 6f));
		weapons.AddComponent<GOEnableOnEnable>().enableTarget = flash;
		flash.SetActive(false);
		SimRadar friendly = friendGo.AddComponent<SimRadar>();
		friendly.targetLayer = 1 << 13;
		friendly.targetTag = "AI";
		friendly.radarRange = 150f;

		ActionTakeOff takeoff = takeoffGo.AddComponent<ActionTakeOff>();
		takeoff.aircraft = aircraft; takeoff.autopilot = ap; takeoff.controls = control;
		ActionWayPoint enroute = enrouteGo.AddComponent<ActionWayPoint>();
		enroute.aircraft = aircraft; enroute.autopilot = ap; enroute.control = control;
		enroute.waypoints = new Transform[0];
		ActionClimb climb = climbGo.AddComponent<ActionClimb>();
		climb.aircraft = aircraft; climb.auto = ap; climb.control = control;
		ActionTrackTarget attack = attackGo.AddComponent<ActionTrackTarget>();
		attack.aircraft = aircraft; attack.control = control; attack.auto = ap; attack.simRadar = radar;
		attack.friendlyRadar = friendly; attack.aiTeamWork = team; attack.weaponGroup = weapons;
		AIPlane plane = root.AddComponent<AIPlane>();
		plane.radar = radar; plane.actionEnrouteWaypoint = enroute; plane.actionClimb = climb; plane.actionAttack = attack;
		plane.autopilot = ap; plane.aircraft = aircraft; plane.aircraftControl = control;
		attack.aiPlane = plane;

		// The externally driven brain: its actions 1-3 are the rolls and the levelling that a barrel roll calls.
		ActionLevel level = brain[0].AddComponent<ActionLevel>();
		level.autopilot = ap; level.aircraft = aircraft;
		for (int i = 1; i < 3; i++)
		{
			ActionRoll roll = brain[i].AddComponent<ActionRoll>();
			roll.autopilot = ap; roll.aircraft = aircraft;
			roll.bankAngle = i == 1 ? 60f : -60f;
		}
		ActionController ac = brainGo.AddComponent<ActionController>();
		ac.pilotActions = new GameObject[] { enrouteGo, brain[1], brain[2], brain[0] };

		ActionDive lowDive = defense[0].AddComponent<ActionDive>();
		lowDive.autopilot = ap; lowDive.aircraft = aircraft; lowDive.control = control; lowDive.reportCompleted = true;
		lowDive.dive_delta_ALT = 200f;
		ActionBarrelRoll barrel = defense[1].AddComponent<ActionBarrelRoll>();
		barrel.control = control; barrel.aircraft = aircraft; barrel.auto = ap; barrel.ac = ac;
		ActionLoop loop = defense[2].AddComponent<ActionLoop>();
		loop.autopilot = ap; loop.aircraft = aircraft; loop.reportComplete = true;
		ActionDive dive = defense[3].AddComponent<ActionDive>();
		dive.autopilot = ap; dive.aircraft = aircraft; dive.control = control; dive.reportCompleted = true;
		ActionDefense def = defenseGo.AddComponent<ActionDefense>();
		def.aircraft = aircraft;
		def.lowALT_actions = new GameObject[] { defense[0] };
		def.midALT_actions = new GameObject[] { defense[1] };
		def.highALT_actions = new GameObject[] { defense[2], defense[3] };

		// A heat seeker held under the wing until ActionFireMissile fires it.
		GameObject missile = Child(r, "Missile", new Vector3(3f, -1f, 0f));
		GameObject trail = Child(missile.transform, "Trail", Vector3.zero);
		Rigidbody mrb = missile.AddComponent<Rigidbody>();
		mrb.useGravity = false;
		mrb.mass = 85f;
		missile.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 3f);
		missile.AddComponent<FixedJoint>().connectedBody = rb;
		SimHeatSeekMissile seeker = missile.AddComponent<SimHeatSeekMissile>();
		seeker.trailRender = trail;
		seeker.tLooker = Child(missile.transform, "Looker", Vector3.zero).transform;
		seeker.collidersToIgnore = new Collider[0];
		ActionFireMissile fireMissile = attackGo.AddComponent<ActionFireMissile>();
		fireMissile.actionTrackTarget = attack;
		fireMissile.weaponPods = new GameObject[] { missile };
		fireMissile.firingRangeMin = 300f;

		foreach (GameObject g in new GameObject[] { enrouteGo, climbGo, attackGo, defenseGo }) g.SetActive(false);
		foreach (GameObject g in brain) g.SetActive(false);
		foreach (GameObject g in defense) g.SetActive(false);
		return root;
	}

	/// <summary>A scene's spawn point for a network prefab: AutoSceneSpawn with the waypoints it hands on.</summary>
	public static AutoSceneSpawn SceneSpawn(GameObject prefab, Vector3 position, Transform[] wayPoints)
	{
		GameObject go = new GameObject("AutoSceneSpawn_" + prefab.name);
		go.SetActive(false);
		go.transform.position = position;
		AutoSceneSpawn spawn = go.AddComponent<AutoSceneSpawn>();
		spawn.objectNetworkPrefab = prefab;
		spawn.delaySpawn = 0f;
		spawn.wayPoints = wayPoints;
		go.SetActive(true);
		return spawn;
	}

	/// <summary>The gun's round "AI/Bullet": a SimBullet that bursts into "AI/Splash" where it hits.</summary>
	public static GameObject Bullet()
	{
		GameObject splash = Host.Prefab("AI/Splash");
		splash.AddComponent<TimedDestroy>().timeOut = 2f;
		GameObject bullet = Host.Prefab("AI/Bullet");
		bullet.AddComponent<BoxCollider>().isTrigger = true;
		SimBullet round = bullet.AddComponent<SimBullet>();
		round.splashExplosive = splash;
		bullet.AddComponent<TimedDestroy>().timeOut = 4f;
		return bullet;
	}

	/// <summary>A gunner (ground or on board) with its turret gun; it aims at what it finds on the target layers.</summary>
	public static AIGunner Gunner(Transform parent, string name, Vector3 localPosition, Rigidbody platform)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		GameObject gunGo = Child(go.transform, "Gun", Vector3.zero);
		SimMachineGun gun = gunGo.AddComponent<SimMachineGun>();
		gun.goBullet = Bullet();
		gun.bulletOutAtMuzzle = false;
		gun.mySide = -1;
		gun.collidersToIgnore = new Collider[0];
		gun.aircraftRig = platform;
		AIGunner gunner = go.AddComponent<AIGunner>();
		gunner.tGun = gunGo.transform;
		gunner.platformRig = platform;
		gunner.targetLayer = 1 << 10;
		gunner.range = 1500f;
		go.SetActive(true);
		return gunner;
	}

	/// <summary>The dogfighter prefab "AI_DogFighter": AI_PilotDogFight chases its gunner's target through the
	/// autopilot. Like AI_Aircraft, its airframe keeps the velocity it has.</summary>
	public static GameObject DogFighter()
	{
		GameObject root = Host.Prefab("AI_DogFighter");
		root.tag = "AI";
		root.layer = 13;
		Transform r = root.transform;
		GameObject apGo = Child(r, "AutoPilot", Vector3.zero);
		GameObject pilotGo = Child(r, "Pilot", Vector3.zero);
		GameObject targetLooker = Child(pilotGo.transform, "TargetLooker", Vector3.zero);
		GameObject homeLooker = Child(pilotGo.transform, "HomeLooker", Vector3.zero);
		Rigidbody rb = root.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 8000f;
		root.AddComponent<BoxCollider>().size = new Vector3(10f, 3f, 12f);
		SimAircraft aircraft = root.AddComponent<SimAircraft>();
		aircraft.myRigid = rb;
		SimAircraftControl control = root.AddComponent<SimAircraftControl>();
		control.aircraft = aircraft;
		root.AddComponent<AircraftMasterSetting>();
		SimPlaneAutoPilot ap = apGo.AddComponent<SimPlaneAutoPilot>();
		ap.simAircraft = aircraft;
		ap.simAircraftControl = control;
		AI_PilotDogFight pilot = pilotGo.AddComponent<AI_PilotDogFight>();
		pilot.aircraft = aircraft;
		pilot.AP = ap;
		pilot.tTargetLooker = targetLooker.transform;
		pilot.tHomeLooker = homeLooker.transform;
		pilot.gunner = Gunner(r, "Gunner", new Vector3(0f, 0f, 6f), rb);
		return root;
	}

	/// <summary>The wingman prefab "AI_Wingman": AI_FixedWing_Aircraft on a character controller, following the
	/// first object tagged as its leader.</summary>
	public static GameObject Wingman(string leaderTag)
	{
		GameObject root = Host.Prefab("AI_Wingman");
		root.layer = 13;
		AI_FixedWing_Aircraft wing = root.AddComponent<AI_FixedWing_Aircraft>();
		wing.charController = root.AddComponent<CharacterController>();
		wing.followThis_GO_Tag = leaderTag;
		wing.terrainLayer = 1 << 8;
		wing.minTargetDistance = 300f;
		wing.targetTrackingSpd = 150f;
		wing.moveDirection = new Vector3(0f, 0f, 150f);
		return root;
	}

	/// <summary>A route's waypoint: a trigger box that hands AIs (tag "AI", layer 13) on to the next one and tells
	/// notifyThisGO that it was reached.</summary>
	public static AI_Waypoint AIWaypoint(string name, Transform parent, Vector3 position, float size, Transform nextWP, GameObject notifyThisGO)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(size, size, size);
		AI_Waypoint wp = go.AddComponent<AI_Waypoint>();
		wp.nextWP = nextWP;
		wp.notifyThisGO = notifyThisGO;
		go.SetActive(true);
		return wp;
	}

	/// <summary>The route flier prefab "AI_Flier": AI_FixedWing_Aircraft that flies to the waypoint it was last
	/// handed, tagged for the waypoints; its rigid body is kinematic, for what hangs under it.</summary>
	public static GameObject Flier(string path)
	{
		GameObject root = Host.Prefab(path);
		root.tag = "AI";
		root.layer = 13;
		root.AddComponent<Rigidbody>().isKinematic = true;
		AI_FixedWing_Aircraft wing = root.AddComponent<AI_FixedWing_Aircraft>();
		wing.charController = root.AddComponent<CharacterController>();
		wing.followThis_GO_Tag = "";
		wing.terrainLayer = 1 << 8;
		wing.minAGL = 300f;
		// 150 m/s, 30 degrees a second in the 60-degree bank that a point abeam asks for: the circle it would fly
		// round a point lies within a 600 m trigger, so a bombing run reaches its blast point from any heading.
		wing.targetFwdSpeed = wing.maxFwdSpeed = wing.moveDirection.z = 150f;
		wing.turnRateFactor = 0.01f;
		return root;
	}

	/// <summary>A group of AIs under AI_Group_Manager's trigger box, asleep until the player comes in.</summary>
	public static AI_Group_Manager AIGroup(Vector3 position, float size, params GameObject[] members)
	{
		GameObject go = new GameObject("AI_Group");
		go.SetActive(false);
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(size, size, size);
		foreach (GameObject m in members) m.transform.parent = go.transform;
		AI_Group_Manager group = go.AddComponent<AI_Group_Manager>();
		go.SetActive(true);
		return group;
	}

	/// <summary>Bombs on hangers under a carrier's rigid body: each hanger loads its bomb, held there by the bomb's
	/// joints until its Fire, and takes every later Fire.</summary>
	static void Bombs(Transform carrier, Rigidbody carrierRig, int count)
	{
		GameObject bomb = Host.Prefab("AI/Bomb");
		bomb.AddComponent<Rigidbody>().mass = 227f;
		bomb.AddComponent<BoxCollider>().isTrigger = true;
		bomb.AddComponent<FixedJoint>();
		bomb.AddComponent<HingeJoint>();
		SimBomb simBomb = bomb.AddComponent<SimBomb>();
		simBomb.collidersToIgnore = new Collider[0];
		simBomb.Explosion_prefab = Host.Prefab("AI/Explosion");
		simBomb.Explosion_prefab.AddComponent<TimedDestroy>().timeOut = 5f;
		for (int i = 0; i < count; i++)
		{
			WeaponHanger hanger = Child(carrier, "Hanger" + i, new Vector3(i * 2f - count + 1f, -2f, 0f)).AddComponent<WeaponHanger>();
			hanger.playerRigid = carrierRig;
			hanger.ordnance_prefab = bomb;
		}
	}

	/// <summary>A bomber on patrol (AI_Bomber over AI_FixedWing_Aircraft): it flies to its patrol point and, once it
	/// finds a target tagged USASmoke on layer 10, flies its bombing run through the initial and blast points. The
	/// bombs leave at its speed and ride on under it for 3 s, so from 1500 m they go 2450 m short of the target.</summary>
	public static AI_Bomber Bomber(Vector3 position, Transform patrol)
	{
		GameObject go = (GameObject)Object.Instantiate(Flier("AI/Bomber"), position, Quaternion.identity);
		go.SetActive(false);
		Transform t = go.transform;
		GameObject run = Child(t, "BombingWP", Vector3.zero);
		AI_Waypoint blast = AIWaypoint("BlastPoint", run.transform, position, 600f, null, go);
		AI_Waypoint initial = AIWaypoint("InitialPoint", run.transform, position, 2000f, blast.transform, null);
		initial.transform.localPosition = new Vector3(0f, position.y, -5500f);
		blast.transform.localPosition = new Vector3(0f, position.y, -2450f);
		Bombs(t, go.rigidbody, 2);
		AI_Bomber bomber = go.AddComponent<AI_Bomber>();
		bomber.AI_aircraft = go.GetComponent<AI_FixedWing_Aircraft>();
		bomber.AI_aircraft.tTarget = patrol;
		bomber.targetLayer = 1 << 10;
		bomber.tWaypoint = bomber.tResumeWaypoint = patrol;
		bomber.tBombingWP = run.transform;
		bomber.tBombInitialPoint = initial.transform;
		go.SetActive(true);
		return bomber;
	}

	/// <summary>A dive bomber (AI_DiveBomberPilot): its run starts high at the initial point and dives to the blast
	/// point low and 700 m short of the target, where it lets its bombs go, at its speed.</summary>
	public static AI_DiveBomberPilot DiveBomber(Vector3 position, Transform route)
	{
		GameObject go = (GameObject)Object.Instantiate(Flier("AI/DiveBomber"), position, Quaternion.identity);
		go.SetActive(false);
		Transform t = go.transform;
		GameObject run = Child(t, "BombingWP", Vector3.zero);
		AI_Waypoint blast = AIWaypoint("BlastPoint", run.transform, position, 600f, null, go);
		AI_Waypoint initial = AIWaypoint("InitialPoint", run.transform, position, 2000f, blast.transform, null);
		initial.transform.localPosition = new Vector3(0f, position.y, -3500f);
		blast.transform.localPosition = new Vector3(0f, 400f, -700f);
		Bombs(t, go.rigidbody, 1);
		AI_DiveBomberPilot pilot = go.AddComponent<AI_DiveBomberPilot>();
		pilot.AI_aircraft = go.GetComponent<AI_FixedWing_Aircraft>();
		pilot.AI_aircraft.tTarget = route;
		pilot.AI_aircraft.minAGL = 100f;
		pilot.AI_aircraft.maxPitchAngle = 60f;
		pilot.targetLayer = 1 << 10;
		pilot.tBombingWP = run.transform;
		pilot.tBombInitialPoint = initial.transform;
		pilot.wpBlastPoint = blast;
		go.SetActive(true);
		return pilot;
	}

	/// <summary>A level bomber (AI_Bombardier) on an airframe that keeps its velocity: it finds the MainTarget and
	/// lets its rack of four Mk82 on hangers go where its bombs will fall on it.</summary>
	public static AI_Bombardier Bombardier(Vector3 position, Vector3 velocity)
	{
		GameObject go = new GameObject("AI_Bombardier");
		go.SetActive(false);
		go.layer = 13;
		go.transform.position = position;
		go.transform.rotation = Quaternion.LookRotation(velocity);
		GameObject rack = Child(go.transform, "BombRack", Vector3.zero);
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 20000f;
		rb.velocity = velocity;
		go.AddComponent<BoxCollider>().size = new Vector3(20f, 4f, 15f);
		SimAircraft aircraft = go.AddComponent<SimAircraft>();
		aircraft.myRigid = rb;
		for (int i = 0; i < 4; i++)
		{
			WeaponHanger store = Child(rack.transform, "Hanger" + i, new Vector3(i * 2f - 3f, -2f, 0f)).AddComponent<WeaponHanger>();
			store.playerRigid = rb;
			store.attachGO = rack;
			store.ordnance_prefab = (GameObject)Resources.Load(ordnancePath + "Mk82");
		}
		AI_Bombardier bombardier = go.AddComponent<AI_Bombardier>();
		bombardier.acf = aircraft;
		bombardier.bombRack = rack;
		// Every hanger takes the rack's Fire: the four go at once, where they fall on the target.
		bombardier.carpetRadius = 0f;
		go.SetActive(true);
		return bombardier;
	}

	/// <summary>A missile site: an AIGunner whose turret is AI_MissileLauncher, with a pod (WeaponDrop) holding one
	/// heat seeker.</summary>
	public static AI_MissileLauncher MissileSite(Vector3 position)
	{
		GameObject go = new GameObject("SAM");
		go.SetActive(false);
		go.transform.position = position;
		GameObject launcherGo = Child(go.transform, "Launcher", Vector3.zero);
		GameObject pod = Child(launcherGo.transform, "Pod", new Vector3(0f, 2f, 0f));
		GameObject missile = Child(pod.transform, "Missile", Vector3.zero);
		GameObject trail = Child(missile.transform, "Trail", Vector3.zero);
		missile.AddComponent<Rigidbody>().useGravity = false;
		missile.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 3f);
		SimHeatSeekMissile seeker = missile.AddComponent<SimHeatSeekMissile>();
		seeker.trailRender = trail;
		seeker.tLooker = Child(missile.transform, "Looker", Vector3.zero).transform;
		seeker.collidersToIgnore = new Collider[0];
		WeaponDrop drop = pod.AddComponent<WeaponDrop>();
		drop.loads = new GameObject[] { missile };
		drop.fullLoad = 1;
		drop.dropRate = 0f;
		AI_MissileLauncher launcher = launcherGo.AddComponent<AI_MissileLauncher>();
		launcher.MissilePods = pod;
		launcher.TargetReceivers = new GameObject[0];
		launcher.AutoClearHeatSeekTarget = true;
		AIGunner gunner = go.AddComponent<AIGunner>();
		gunner.tGun = launcherGo.transform;
		gunner.targetLayer = 1 << 10;
		gunner.range = 5000f;
		gunner.max_target_offset_angle = 30f;
		launcher.aiGunner = gunner;
		go.SetActive(true);
		return launcher;
	}

	/// <summary>The player's rescue helicopter (layer 12, a transport): SimTransportable with four seats and two
	/// deploy spots, and the hoist's hook (tag Hoist) under it. No flight model: the player's flying is the host's.</summary>
	public static SimTransportable RescueHelicopter(Vector3 position)
	{
		GameObject go = new GameObject("Heli");
		go.SetActive(false);
		go.tag = "Player";
		go.layer = 12;
		go.transform.position = position;
		Transform[] seats = new Transform[4];
		for (int i = 0; i < 4; i++) seats[i] = Child(go.transform, "Seat" + i, new Vector3(i - 1.5f, 0f, 0f)).transform;
		Transform[] spots = new Transform[2];
		for (int i = 0; i < 2; i++) spots[i] = Child(go.transform, "DeploySpot" + i, new Vector3(i * 4f - 2f, -1f, 10f)).transform;
		GameObject hook = Child(go.transform, "Hook", new Vector3(0f, -6f, 0f));
		hook.tag = "Hoist";
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.mass = 3000f;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(16f, 6f, 16f);
		Rigidbody hookRig = hook.AddComponent<Rigidbody>();
		hookRig.useGravity = false;
		hookRig.mass = 100f;
		hook.AddComponent<BoxCollider>().isTrigger = true;
		go.AddComponent<StateSyncNET>();
		SimTransportable transport = go.AddComponent<SimTransportable>();
		transport.aircraft_rig = rb;
		transport.seats = seats;
		transport.deploySpots = spots;
		go.SetActive(true);
		return transport;
	}

	/// <summary>A soldier waiting for a transport (layer 21): AI_Soldier on SimpleCharacterMotor.</summary>
	public static AI_Soldier Soldier(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = "Soldier";
		go.layer = 21;
		go.transform.position = position;
		SimpleCharacterMotor motor = go.AddComponent<SimpleCharacterMotor>();
		motor.charController = go.AddComponent<CharacterController>();
		AI_Soldier soldier = go.AddComponent<AI_Soldier>();
		soldier.controller = motor;
		soldier.transportLayer = 1 << 12;
		go.SetActive(true);
		return soldier;
	}

	/// <summary>A downed pilot on the ground (tag DownedPilot, layer 21) with a look for each of its phases.</summary>
	public static AI_Downed_Pilot DownedPilot(Vector3 position)
	{
		GameObject go = new GameObject("DownedPilot");
		go.SetActive(false);
		go.tag = "DownedPilot";
		go.layer = 21;
		go.transform.position = position;
		GameObject[] looks = new GameObject[5];
		string[] names = { "Wait", "Wave", "Run", "OnBoard", "Release" };
		for (int i = 0; i < 5; i++) looks[i] = Child(go.transform, names[i], Vector3.zero);
		go.AddComponent<Rigidbody>().mass = 80f;
		go.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
		go.AddComponent<TimedDestroy>().timeOut = 600f;
		AI_Downed_Pilot pilot = go.AddComponent<AI_Downed_Pilot>();
		pilot.transportLayer = 1 << 12;
		pilot.go_A_WaitForRescue = looks[0];
		pilot.go_B_WaveForRescue = looks[1];
		pilot.go_C_RunForRescue = looks[2];
		pilot.go_D_OnBoard = looks[3];
		pilot.go_E_Release = looks[4];
		go.SetActive(true);
		return pilot;
	}

	/// <summary>The base: a reload zone (tag ReLoad) where the transport lets its passengers go, and the receive
	/// centre that hands rescued pilots to the flight environment.</summary>
	public static ReceiveCenter RescueBase(Vector3 position)
	{
		GameObject zone = new GameObject("ReLoadZone");
		zone.tag = "ReLoad";
		zone.transform.position = position;
		BoxCollider box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(60f, 20f, 60f);
		GameObject go = new GameObject("ReceiveCenter");
		go.transform.position = position + new Vector3(0f, 0f, 10f);
		box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(30f, 10f, 30f);
		return go.AddComponent<ReceiveCenter>();
	}

	/// <summary>A sling load: cargo with HoistAttacher that hooks itself to a helicopter's Hoist hook, an attractor
	/// round it that draws the hook in, and the drop-off zone where the load is let go.</summary>
	public static HoistAttacher HoistCargo(Transform parent, Vector3 position, Vector3 dropOff)
	{
		GameObject go = new GameObject("Cargo");
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = position;
		go.AddComponent<Rigidbody>().mass = 500f;
		go.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		HoistAttacher attacher = go.AddComponent<HoistAttacher>();
		attacher.goCargo = go;
		attacher.lineRenderer = go.AddComponent<LineRenderer>();
		go.SetActive(true);
		GameObject field = new GameObject("HoistAttractor");
		field.SetActive(false);
		field.transform.position = position + new Vector3(0f, 20f, 0f);
		BoxCollider box = field.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(20f, 40f, 20f);
		field.AddComponent<HoistAttractor>().tTarget = go.transform;
		field.SetActive(true);
		GameObject zone = new GameObject("DropOffZone");
		zone.transform.position = dropOff;
		box = zone.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(60f, 200f, 60f);
		return attacher;
	}

	/// <summary>A boss that spawns its AIs (AI_Boss) at three spots round it and sends them home to its base.</summary>
	public static AI_Boss Boss(Vector3 position, GameObject aiPrefab, Transform home)
	{
		GameObject go = new GameObject("AI_Boss");
		go.SetActive(false);
		go.transform.position = position;
		Transform[] spots = new Transform[3];
		for (int i = 0; i < 3; i++) spots[i] = Child(go.transform, "SpawnSpot" + i, new Vector3(i * 500f - 500f, 0f, 0f)).transform;
		AI_Boss boss = go.AddComponent<AI_Boss>();
		boss.AI_prefabs = new GameObject[] { aiPrefab };
		boss.spawnSpots = spots;
		boss.tHome = home;
		boss.maxNumberOfInstances = 2;
		boss.totalNumberOfInstances = 3;
		go.SetActive(true);
		return boss;
	}

	/// <summary>A mission's network AI spawner (AI_Multiplayer_Boss_Controller) with two spawn spots; the master
	/// client spawns the network prefab (registered with Resources by its name) as scene objects.</summary>
	public static AI_Multiplayer_Boss_Controller NetworkBoss(Transform parent, Vector3 position, GameObject networkPrefab)
	{
		GameObject go = new GameObject("AI_NetworkBoss");
		go.SetActive(false);
		go.transform.parent = parent;
		go.transform.position = position;
		Transform[] spots = new Transform[2];
		for (int i = 0; i < 2; i++) spots[i] = Child(go.transform, "NetSpawnSpot" + i, new Vector3(i * 1000f, 0f, 0f)).transform;
		AI_Multiplayer_Boss_Controller boss = go.AddComponent<AI_Multiplayer_Boss_Controller>();
		boss.AI_network_prefab = new GameObject[] { networkPrefab };
		boss.spawnSpots = spots;
		boss.maxCurrentCount = 2;
		boss.maxAvailable = 3;
		boss.DisableIfPlayerSide = -1;
		go.SetActive(true);
		return boss;
	}

	// ---- The flight scene `main` (issue 10) and the prefabs that it loads through Resources.

	public const string terrainPath = "MainPrefabs/Terrains/";
	public const string missionPath = "MainPrefabs/Missions/";
	public const string playerPath = "MainPrefabs/Aircrafts/Players/";
	public const string jetName = "jet_F-4D_USAF_player";
	public const string heliName = "heli_UH-1D_player";
	/// <summary>The flight's missions as the asset database holds them: each mission prefab with its terrain and
	/// take-off location. The menu scenes' profiles hand these names to the flight: the free flight's own (0), the
	/// missions scene's (1-4), the online missions' (5-9) and the single player's two campaigns (10-15).</summary>
	public static readonly string[][] flightMissions = {
		new[] { "Mission_Danang", "Terrain_Danang", "Danang" },
		new[] { "Mission0", "terrain_debug", "airbase_debug" }, new[] { "Mission1", "terrain_mission1", "airbase_mission1" },
		new[] { "Mission2", "terrain_mission2", "airbase_mission2" }, new[] { "Mission3", "terrain_mission3", "airbase_mission3" },
		new[] { "DebugMission", "Islands", "Airbase" }, new[] { "SurvivalMission", "Islands", "Airbase" },
		new[] { "DogfightMission", "Islands", "Airbase" }, new[] { "EscortMission", "Islands", "Airbase" },
		new[] { "TrainingMission", "Islands", "Airbase" },
		new[] { "mission_c0_m1", "terrain_pusan", "K-10" }, new[] { "mission_c0_m2", "terrain_pusan", "K-11" },
		new[] { "mission_c0_m3", "terrain_pusan", "K-12" }, new[] { "mission_c1_m1", "terrain_yalu", "K-20" },
		new[] { "mission_c1_m2", "terrain_yalu", "K-21" }, new[] { "mission_c1_m3", "terrain_yalu", "K-22" } };
	/// <summary>The terrains that the locations scene hands to the flight.</summary>
	public static readonly string[] flightLocations = { "location_da_nang", "location_khe_sanh" };
	/// <summary>The player aircraft as the asset database holds them: the flight's own jet and helicopter and those
	/// that the aircrafts scene offers (its profiles' prefab names).</summary>
	public static readonly string[] flightAircraft = { jetName, heliName, "heli_H-19_player", "jet_F100D_player", "heli_AH-1G_player", "jet_MIG21_player", "jet_Mig-15bis_player" };
	/// <summary>Every player aircraft prefab of `main`: those above, the propeller aircraft and the armed jet.</summary>
	static readonly System.Collections.Generic.List<string> playerAircraft = new System.Collections.Generic.List<string>(flightAircraft) { propName, armedJetName };

	/// <summary>Registers the flight's prefabs with Resources: every mission, terrain and player aircraft (with its
	/// networked wrapper) that a menu scene may hand to the flight.</summary>
	static void FlightAssets()
	{
		foreach (string[] m in flightMissions)
		{
			MissionPrefab(m[0], m[2]);
			if (Resources.Load(terrainPath + m[1]) == null) TerrainPrefab(m[1]);
		}
		foreach (string location in flightLocations) TerrainPrefab(location);
		foreach (string aircraft in flightAircraft)
		{
			if (GlobalDB.GetAircraftType(aircraft) == "heli") HeliPrefab(aircraft);
			else JetPrefab(aircraft);
			NetworkPrefab(aircraft);
		}
		PropPrefab(propName);
		NetworkPrefab(propName);
	}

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
		Global.SelectedMissionPrefabName = flightMissions[0][0];
		Global.TerrainPrefabName = flightMissions[0][1];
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
		FlightAssets();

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
		start.prompt = Part<TextMesh>(startPanel, "Prompt");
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
		// Read reversed: InputModuleController negates it into right rudder.
		rudderBar.ReverseX = true;
		GameObject throttleText = FlightPart(inFlight, "throttleText", new Vector3(-6f, 1f, 0f));
		throttleText.tag = "uiDisplayThrottle";
		throttleText.AddComponent<TextMesh>();
		GameObject gear = FlightButton(inFlight, "tapGear", new Vector2(0.9f, -0.6f), Vector3.one, null);
		gear.tag = "uiControlGear";
		gear.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		FlightButton(inFlight, "tapPause", new Vector2(0.9f, 0.8f), Vector3.one, inFlight);
		FlightButton(inFlight, "tapAuto", new Vector2(0.9f, -0.3f), Vector3.one, null).tag = "uiControlAuto";
		FlightButton(inFlight, "tapCenter", new Vector2(0f, 0.8f), Vector3.one, env);
		inFlight.AddComponent<InputModuleController>();

		// The pause menu (NGUI): its buttons call PausePanelScript's btnResume, btnRestart and btnEndGame.
		UIRoot pauseRoot = pauseMenu.AddComponent<UIRoot>();
		PausePanelScript pause = inFlight.AddComponent<PausePanelScript>();
		pause.uiPauseMenu = pauseRoot;
		pause.popLocationList = Part<UIPopupList>(pauseMenu, "popLocationList");
		pause.popAircraftList = Part<UIPopupList>(pauseMenu, "popAircraftList");
		pause.lblPromptText = Part<UILabel>(pauseMenu, "lblPromptText");
		pause.buttonRestart = Part<UIButton>(pauseMenu, "btnRestart");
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

		// The flight environment: the session (GameManager), the mission and terrain loaders, and the online part.
		env.AddComponent<PhotonView>();
		GameManager game = env.AddComponent<GameManager>();
		game.cameraMover = mover;
		game.cameraManager = cameraManager;
		game.takeoffClearanceUI = clearance;
		game.takeoffClearanceCounter = Part<TextMesh>(clearance, "Counter");
		game.txtGamePauseNetworkTimeOut = Part<TextMesh>(inFlight, "NetworkTimeOut");
		game.UIInFlightPanel = inFlight;
		start.naviText = OnlineFlightEnvironment(env);
		Part<SimWind>(env, "Wind").windDir = SimWind.WindDirection.Calm;
		env.AddComponent<MissionLoader>().gameManager = game;
		TerrainLoader terrain = env.AddComponent<TerrainLoader>();
		terrain.gameManager = game;
		terrain.terrainPath = terrainPath;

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
		runway.tag = "PavedSurface";
		BoxCollider groundBox = ground.AddComponent<BoxCollider>();
		groundBox.size = new Vector3(8000f, 10f, 12000f);
		groundBox.center = new Vector3(0f, -5f, 0f);
		BoxCollider runwayBox = runway.AddComponent<BoxCollider>();
		runwayBox.size = new Vector3(50f, 0.2f, 3200f);
		// The runway lies on the ground: its surface 1 mm above the ground's, so that a wheel on it finds the runway.
		runwayBox.center = new Vector3(0f, -0.099f, 0f);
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
		GameObject second = FlightPart(mission, "spawnSpot_" + location + "_fighter_2", new Vector3(0f, 5f, -1200f));
		GameObject heli = FlightPart(mission, "spawnSpot_" + location + "_heli_1", new Vector3(60f, 5f, -1300f));
		// The propeller aircraft's: on the runway, and on the grass beside it ("Grass").
		GameObject prop = FlightPart(mission, "spawnSpot_" + location + "_prop_1", new Vector3(0f, 5f, -1000f));
		GameObject grass = FlightPart(mission, "spawnSpot_Grass_prop_1", new Vector3(100f, 5f, -1000f));
		// An air start over the sea (offline free flight starts its aircraft in the air).
		GameObject air = FlightPart(mission, "spawnSpot_Tonkin_fighter_1", new Vector3(0f, 1500f, 0f));
		fighter.tag = second.tag = heli.tag = prop.tag = grass.tag = air.tag = "spawnSpot";
		return mission;
	}

	/// <summary>The networked wrapper that GameManager.Spawn instantiates by name (aircraft + "_network"): its
	/// PlayerManagerNET builds the aircraft from MainPrefabs/Aircrafts/Players/ for its owner, elsewhere the observer
	/// that stands for it (a body that the wrapper moves, its owner's name, its gear, a missile, its ruin, the loadouts
	/// as the armed jet's); its message relay passes the owner's RPCs to that observer.</summary>
	public static GameObject NetworkPrefab(string aircraftName)
	{
		GameObject net = Host.Prefab(aircraftName + "_network");
		net.AddComponent<PhotonView>();
		PlayerManagerNET manager = net.AddComponent<PlayerManagerNET>();
		manager.playerPrefabPath = playerPath;
		manager.playerPrefabName = aircraftName;
		manager.obsrvrPrefabPath = observerPath;
		manager.obsrvrPrefabName = aircraftName;
		net.AddComponent<PlayerMessageManagerNET>().playerManager = manager;

		GameObject observer = Host.Prefab(observerPath + aircraftName);
		observer.tag = "Aircraft";
		observer.AddComponent<BoxCollider>().size = new Vector3(11f, 2f, 16f);
		Rigidbody body = observer.AddComponent<Rigidbody>();
		body.mass = 10000f;
		body.useGravity = false;
		observer.AddComponent<OwnerInfo>();
		observer.AddComponent<StateSyncRemoteNET>();
		SimHeatSeekMissile missile = FlightPart(observer, "Missile", new Vector3(0f, -1f, 0f)).AddComponent<SimHeatSeekMissile>();
		missile.trailRender = FlightPart(missile.gameObject, "Trail", Vector3.zero);
		GameObject ruin = Host.Prefab(observerPath + aircraftName + "_ruin");
		ruin.AddComponent<Rigidbody>().useGravity = false;
		observer.AddComponent<SimDamagePartBlowUp>().ruin_prefab = ruin;
		StateObserverController state = observer.AddComponent<StateObserverController>();
		state.goLandingGearUp = FlightPart(observer, "GearUp", Vector3.zero);
		state.goLandingGearDown = FlightPart(observer, "GearDown", Vector3.zero);
		state.goLandingGearUp.SetActive(false);
		LoadoutManager loadouts = observer.AddComponent<LoadoutManager>();
		loadouts.isRemote = true;
		loadouts.loadouts = System.Array.ConvertAll(new[] { 0, 1, 2 }, i => FlightPart(observer, "Loadout" + i, Vector3.zero).AddComponent<WeaponsManager>());
		foreach (WeaponsManager w in loadouts.loadouts) w.isRemote = true;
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

		SimTurbineEngine turbine = FlightTurbine(engine, control);
		turbine.engineDNResponse = 0.5f;
		// A propeller aircraft's thrust is its own (PropPrefab).
		if (GlobalDB.GetAircraftType(name) != "prop")
		{
			SimJetThrust thrust = engine.AddComponent<SimJetThrust>();
			thrust.atmosphere = atmosphere;
			thrust.turbineEngine = turbine;
			thrust.aircraft = aircraft;
			thrust.RPM_Thurst_Ratio = 6f;
			thrust.AfterBurnerThrust = 30000f;
		}

		FlightGear(jet, aircraft, control, body, wheels);
		FlightPilot(jet, -2.25f);
		// Its autopilot (tapAuto): offline it holds the jet until the start tap, and it takes over when a mission is lost.
		SimPlaneAutoPilot autoPilot = FlightPart(jet, "AutoPilot", Vector3.zero).AddComponent<SimPlaneAutoPilot>();
		autoPilot.simAircraft = aircraft;
		autoPilot.simAircraftControl = control;
		return jet;
	}

	/// <summary>A helicopter: a 2.5 t body (with the cockpit's 810 kg of fuel) on four skid wheels, a turbine driving
	/// the main rotor (SimHeliRotor), and the controls.</summary>
	public static GameObject HeliPrefab(string name)
	{
		GameObject heli = Host.Prefab(playerPath + name);
		heli.tag = "Player";
		GameObject rotor = FlightPart(heli, "Rotor", new Vector3(0f, 1.5f, 0f));
		GameObject engine = FlightPart(heli, "Engine", new Vector3(0f, 1f, -1f));
		GameObject[] skids = { FlightPart(heli, "SkidFL", new Vector3(-1f, -1.3f, 1.5f)), FlightPart(heli, "SkidFR", new Vector3(1f, -1.3f, 1.5f)),
			FlightPart(heli, "SkidRL", new Vector3(-1f, -1.3f, -1.5f)), FlightPart(heli, "SkidRR", new Vector3(1f, -1.3f, -1.5f)) };
		SimAircraftControl control = FlightBody(heli, new Vector3(2f, 2f, 8f), skids, 0.2f, 1690f);
		SimAircraft aircraft = control.aircraft;
		Rigidbody body = aircraft.myRigid;
		SimAtmosphere atmosphere = heli.GetComponent<SimAtmosphere>();
		body.angularDrag = 3f;
		aircraft.isHeli = true;
		aircraft.bodyDragCo = 0.2f;
		aircraft.stallSpeed = 0f;

		SimTurbineEngine turbine = FlightTurbine(engine, control);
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
		Part<BoxCollider>(aircraftObject, "Fuselage").size = fuselageSize;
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

	// The turbine, running and on the throttle.
	static SimTurbineEngine FlightTurbine(GameObject engine, SimAircraftControl control)
	{
		SimTurbineEngine turbine = engine.AddComponent<SimTurbineEngine>();
		turbine.aircraftControl = control;
		turbine.engineON = true;
		turbine.useThrottle = true;
		turbine.engineUPResponse = 1f;
		return turbine;
	}

	// The gear: SimLandingGear with the AnimationMixer that plays its clips; the wheels are its gear objects.
	static void FlightGear(GameObject aircraftObject, SimAircraft aircraft, SimAircraftControl control, Rigidbody body, GameObject[] wheels)
	{
		Animation clips = aircraftObject.AddComponent<Animation>();
		foreach (string clip in new string[] { "elevator", "aileron", "throttle", "rudder", "gear" })
			clips.AddClip(Clip(1f), clip);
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
	// TouchObjectEditor at a place of the UI camera's view (-1..1 across and up); built inactive, so that the
	// placing's Awake sees its place also on a panel that is already active.
	static GameObject FlightButton(GameObject parent, string name, Vector2 place, Vector3 size, GameObject target)
	{
		GameObject button = FlightPart(parent, name, Vector3.zero);
		button.SetActive(false);
		TouchObjectEditor placing = button.AddComponent<TouchObjectEditor>();
		placing.guiCam = GameObject.FindGameObjectWithTag("UICamera");
		placing.position = place;
		Tappable(button, size, target);
		button.SetActive(true);
		return button;
	}

	/// <summary>The world of `main`: the day and night rig, the small helpers on the flight environment, the world
	/// cameras' layer distances, each terrain prefab's parts and each player aircraft prefab's sounds, ground map,
	/// engine smoke and blob shadow.</summary>
	static void WorldParts()
	{
		DayNight();
		Helpers(GameObject.FindGameObjectWithTag("FlightEnvironment"));
		CameraManager cams = GameObject.FindGameObjectWithTag("CamManager").GetComponent<CameraManager>();
		foreach (CameraController c in cams.cameraControllers) c.gameObject.AddComponent<T4MCamera>();
		cams.cameraControllers[0].gameObject.AddComponent<FloatingOrigin>();
		// The cine view's pivot, which its ViewModeController places by world position, stands at the scene's root;
		// the UI's roots stand on layer 9, which the floating origin leaves in place.
		foreach (ViewModeController pivot in cams.GetComponentsInChildren<ViewModeController>()) pivot.transform.parent = null;
		CameraMover ui = GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>();
		foreach (Transform root in ui.positions) root.gameObject.layer = 9;
		GameObject inFlight = GameObject.Find("InFlightPanel");
		ui.gameObject.layer = GameObject.Find("GameStartPanel").layer = inFlight.layer = inFlight.GetComponent<PausePanelScript>().uiPauseMenu.gameObject.layer = 9;
		Host.Prefab("MainPrefabs/Airbase_prefabs/Tower");
		Host.Prefab("Clouds/Cumulus");
		foreach (string[] m in flightMissions) Terrain((GameObject)Resources.Load(terrainPath + m[1]));
		foreach (string location in flightLocations) Terrain((GameObject)Resources.Load(terrainPath + location));
		foreach (string name in playerAircraft) AircraftSounds(name);
	}

	/// <summary>The flight scene `main` as it starts alone, without the menus: its TestEnvPresetManager fills the
	/// mission, terrain, aircraft and take-off location that no menu chose (the flight's own helicopter).</summary>
	static void PresetFlight()
	{
		GameObject go = new GameObject("TestEnvPresetManager");
		go.SetActive(false);
		TestEnvPresetManager preset = go.AddComponent<TestEnvPresetManager>();
		preset.missionPrefabName = flightMissions[0][0];
		preset.terrainPrefabName = flightMissions[0][1];
		preset.takeOffLocation = flightMissions[0][2];
		preset.available_location_list = new string[] { flightMissions[0][2] };
		preset.aircraftNetworkPrefabName = heliName;
		preset.aircraftType = "heli";
		preset.onlineMode = Global.OnlineMode.Unlimited;
		preset.gameDist = GlobalDist.GameDistribution.USAF;
		go.SetActive(true);
	}

	static Material NewMaterial(string name)
	{
		Material m = new Material(Shader.Find("Diffuse"));
		m.name = name;
		return m;
	}

	static GenericDayNightColorController DayNightColors(Transform parent, string name, Color night, Color noon)
	{
		GenericDayNightColorController c = new GameObject(name).AddComponent<GenericDayNightColorController>();
		c.transform.parent = parent;
		c.colorNight = night;
		c.colorNoon = noon;
		c.colorDawn = Color.Lerp(night, noon, 0.4f);
		c.colorDusk = Color.Lerp(night, noon, 0.6f);
		return c;
	}

	/// <summary>The flight scene's day and night: the sun and moon rig, the colour controllers and what they
	/// colour, the runway lights and the cockpit lights.</summary>
	static GameObject DayNight()
	{
		GameObject env = new GameObject("DayNight");
		env.SetActive(false);
		Transform t = env.transform;
		GameObject rig = new GameObject("SunMoon");
		rig.transform.parent = t;
		rig.AddComponent<SunMoonController>();
		Light sun = new GameObject("Sun").AddComponent<Light>();
		sun.transform.parent = rig.transform;

		EnvColorController envColors = env.AddComponent<EnvColorController>();
		envColors.sunColorController = DayNightColors(t, "SunColor", new Color(0.2f, 0.2f, 0.4f, 0f), new Color(1f, 0.95f, 0.9f, 0.5f));
		envColors.moonColorController = DayNightColors(t, "MoonColor", Color.white, new Color(0f, 0f, 0f, 0f));
		envColors.sunGlowColorController = envColors.sunFlareColorController = envColors.sunColorController;
		envColors.skyColorController = DayNightColors(t, "SkyColor", new Color(0.02f, 0.02f, 0.1f, 1f), new Color(0.4f, 0.6f, 1f, 1f));
		envColors.horizonColorController = envColors.skyColorController;
		envColors.fogColorController = DayNightColors(t, "FogColor", new Color(0.05f, 0.05f, 0.1f, 1f), new Color(0.7f, 0.8f, 0.9f, 1f));
		envColors.ambientColorController = DayNightColors(t, "AmbientColor", new Color(0.1f, 0.1f, 0.2f, 1f), new Color(0.6f, 0.6f, 0.6f, 1f));
		envColors.waterColorController = envColors.whiteSmokeColorController = envColors.hudController = envColors.ambientColorController;
		envColors.sunLight = sun;
		envColors.sunGlow = new GameObject("SunGlow").AddComponent<Renderer>();
		envColors.sunGlow.sharedMaterial = NewMaterial("SunGlow");
		envColors.sunFlare = sun.gameObject.AddComponent<LensFlare>();
		envColors.sky = new GameObject("Sky").AddComponent<Renderer>();
		envColors.sky.sharedMaterial = NewMaterial("Sky");
		envColors.Horizon = new GameObject("Horizon").AddComponent<Renderer>();
		envColors.Horizon.sharedMaterial = NewMaterial("Horizon");
		envColors.moonMaterial = NewMaterial("Moon");
		envColors.waterMaterial = NewMaterial("Water");
		envColors.whiteSmokeMaterial = NewMaterial("WhiteSmoke");
		envColors.particle_materials = new Material[] { NewMaterial("Smoke") };
		envColors.hud_materials = new Material[] { NewMaterial("HUD") };
		foreach (Component c in new Component[] { envColors.sunGlow, envColors.sky, envColors.Horizon }) c.transform.parent = t;

		GlassColorController glass = env.AddComponent<GlassColorController>();
		glass.outsideColorController = DayNightColors(t, "GlassOutside", new Color(0f, 0f, 0f, 0.1f), new Color(1f, 1f, 1f, 0.8f));
		glass.insideColorController = envColors.ambientColorController;
		glass.glassInsideMaterial = NewMaterial("GlassInside");
		glass.glassOutsideMaterial = NewMaterial("GlassOutside");
		glass.glassOutsideMaterial_Advanced = NewMaterial("GlassOutsideAdvanced");
		env.AddComponent<FlareRenderOnFog>().lensFlare = envColors.sunFlare;
		SunColorController sunColor = env.AddComponent<SunColorController>();
		sunColor.sunLight = sun;
		sunColor.colorController = envColors.sunColorController;
		sunColor.sunGlowMaterial = NewMaterial("SunGlowShared");
		GenericDayNightColorApply clouds = new GameObject("Clouds").AddComponent<GenericDayNightColorApply>();
		clouds.transform.parent = t;
		clouds.colorController = envColors.skyColorController;
		clouds.ren = clouds.gameObject.AddComponent<Renderer>();
		clouds.ren.sharedMaterial = NewMaterial("Clouds");
		clouds.propertyName = "_TintColor";

		RunwayLightController runway = env.AddComponent<RunwayLightController>();
		runway.goRunwayLight = new GameObject("RunwayLights");
		runway.goRunwayLight.transform.parent = t;
		CockpitLightController cockpit = env.AddComponent<CockpitLightController>();
		cockpit.cockpitLight = new GameObject("CockpitLight").AddComponent<Light>();
		cockpit.taxLight = new GameObject("TaxiLight").AddComponent<Light>();
		cockpit.panelMaterial = NewMaterial("Panel");
		cockpit.cockpitLight.transform.parent = cockpit.taxLight.transform.parent = t;
		env.SetActive(true);
		return env;
	}

	/// <summary>A terrain prefab's parts: its tiles with their LOD textures in Resources, two of them far out, a
	/// village (and its colliders) shown near the player, the airbase's materials, parts and textures by texture
	/// resolution and edition, a thermal, and the water that follows the camera over the sea level.</summary>
	static void Terrain(GameObject terrain)
	{
		if (terrain.GetComponent<LODTerrainManager>() != null) return;
		GameObject parts = terrain.transform.Find("Tiles").gameObject;
		FlightPart(parts, "tile1", new Vector3(70000f, 0f, 0f));
		FlightPart(parts, "tile2", new Vector3(90000f, 0f, 0f));
		for (int i = 0; i < parts.transform.childCount; i++)
		{
			GameObject tile = parts.transform.GetChild(i).gameObject;
			tile.AddComponent<Renderer>().sharedMaterial = NewMaterial(tile.name);
			FlightPart(tile, "Trees", Vector3.zero);
			foreach (string lod in new[] { "LOD2", "LOD3" })
				Host.Register("Terrains/" + lod + "/" + tile.name, new Texture2D { name = lod + "_" + tile.name });
		}
		LODTerrainManager lods = terrain.AddComponent<LODTerrainManager>();
		lods.terrainParentGO = parts;
		lods.LOD2_texture_path = "Terrains/LOD2/";
		lods.LOD3_texture_path = "Terrains/LOD3/";

		GameObject village = FlightPart(terrain, "Village", new Vector3(0f, 0f, 3000f));
		GameObject houses = FlightPart(village, "Houses", Vector3.zero);
		FlightPart(FlightPart(houses, "House1", Vector3.zero), "House0", Vector3.zero);
		houses.AddComponent<MeshColliderManagerOnActive>();
		village.AddComponent<PlayerDistanceGroupManager>();

		GameObject airbase = FlightPart(terrain, "Airbase", Vector3.zero);
		GameObject hangar = FlightPart(airbase, "Hangar", Vector3.zero);
		hangar.AddComponent<Renderer>().sharedMaterial = NewMaterial("Hangar_quarter");
		MultiMaterialManager materials = airbase.AddComponent<MultiMaterialManager>();
		materials.FullResMaterial = NewMaterial("Hangar_full");
		materials.HalfResMaterial = NewMaterial("Hangar_half");
		materials.QuaResMaterial = hangar.renderer.sharedMaterial;
		materials.Targets = new GameObject[] { hangar };
		GameObject lowDetail = FlightPart(airbase, "LowDetail", Vector3.zero), highDetail = FlightPart(airbase, "HighDetail", Vector3.zero);
		highDetail.SetActive(false);
		PartRenderingManager rendering = airbase.AddComponent<PartRenderingManager>();
		rendering.PartsToDisable_FullRes = rendering.PartsToDisable_HalfRes = new GameObject[] { lowDetail };
		rendering.PartsToEnable_FullRes = rendering.PartsToEnable_HalfRes = new GameObject[] { highDetail };
		rendering.PartsToDisable_QuatRes = rendering.PartsToEnable_QuatRes = new GameObject[0];
		MultiPartLoader loader = airbase.AddComponent<MultiPartLoader>();
		loader.prefabPathAndName = "MainPrefabs/Airbase_prefabs/Tower";
		loader.defLocalPosition = new Vector3(50f, 0f, 0f);

		// The runway's textures by resolution, the edition's insignia and the skin.
		TextureResManager textures = airbase.AddComponent<TextureResManager>();
		textures.orgPath = "Terrains/Test/Textures/";
		textures.materials = new Material[] { NewMaterial("Runway") };
		textures.FullRes_Textures_path = new[] { "runway_full" };
		textures.HalfRes_Textures_path = new[] { "runway_half" };
		textures.QuatRes_Textures_path = new[] { "runway_quarter" };
		foreach (string name in new[] { "runway_full", "runway_half", "runway_quarter" })
			Host.Register(textures.orgPath + name, new Texture2D { name = name });
		TextureDistManager insignia = airbase.AddComponent<TextureDistManager>();
		insignia.gameDistribution = GlobalDist.GameDistribution.USAF;
		insignia.targetMaterial = NewMaterial("Insignia");
		insignia.applyTexture = new Texture2D { name = "insignia_USAF" };
		MultiTextureResManager skin = airbase.AddComponent<MultiTextureResManager>();
		skin.targetMaterial = NewMaterial("Skin");
		skin.targetMaterial.mainTexture = new Texture2D { name = "skin" };
		Host.Register(skin.TexturePath + "skin_half", new Texture2D { name = "skin_half" });

		FlightPart(terrain, "Water", Vector3.zero).AddComponent<WaterFollowPlayer>().fixedAltitude = 1f;
		GameObject thermal = FlightPart(terrain, "Thermal", new Vector3(0f, 50f, 500f));
		thermal.transform.localScale = new Vector3(100f, 200f, 100f);
		// Its cloud is in the prefab already, at the top of the thermal's volume, so SimThermal adds none.
		FlightPart(thermal, "Cumulus", new Vector3(0f, 0.5f, 0f));
		thermal.AddComponent<SimThermal>().cloudPrefabs = new GameObject[] { (GameObject)Resources.Load("Clouds/Cumulus") };
	}

	/// <summary>A player aircraft prefab's sounds: its engine (a helicopter's with the rotor blades; an airplane's
	/// turbine or piston engine with its echo and child, its cockpit and outside copies by the canopy, the exhaust
	/// by speed, the fly-by and the cockpit wind), the wind and wind noise and the damage sounds, each source muted
	/// while the game pauses; the ground map and the engine smoke; the blob shadow (a jet's by its wings folded or
	/// open with the weapon rack).</summary>
	static void AircraftSounds(string name)
	{
		GameObject a = (GameObject)Resources.Load(playerPath + name);
		SimAircraft aircraft = a.GetComponent<SimAircraft>();
		Rigidbody body = aircraft.myRigid;
		GameObject engine = a.transform.Find("Engine").gameObject;
		SimTurbineEngine turbine = engine.GetComponent<SimTurbineEngine>();
		AudioClip loop = new AudioClip { name = "loop", length = 5f };
		string[] names = { "EngineSound", "Wind", "WindNoise", "DamageSound", "FlyBy", "CockpitWind", "EngineEcho" };
		AudioSource[] sources = new AudioSource[aircraft.isHeli ? 4 : names.Length];
		for (int i = 0; i < sources.Length; i++)
		{
			sources[i] = Part<AudioSource>(i == 0 ? engine : a, names[i]);
			sources[i].clip = loop;
			sources[i].loop = sources[i].playOnAwake = i != 3;
			sources[i].gameObject.AddComponent<AudioWillPause>();
		}
		sources[2].gameObject.AddComponent<WindNoiseController>().rig = body;
		SimSoundEffectManager wind = a.AddComponent<SimSoundEffectManager>();
		wind.aircraft = aircraft;
		wind.wind = sources[1];
		SimDamageSoundEffects damage = a.AddComponent<SimDamageSoundEffects>();
		damage.audioSource = sources[3];
		damage.audioClips = new AudioClip[] { new AudioClip { name = "hit", length = 0.5f } };
		damage.audioClip_bigDamage = new AudioClip[] { new AudioClip { name = "bigHit", length = 2f } };

		GameObject map = FlightPart(a, "TerrainMap", Vector3.zero);
		map.AddComponent<Renderer>().sharedMaterial = NewMaterial("Map");
		map.AddComponent<TextureMapScroller>().aircraft = a.transform;
		EngineSmokeTrailController smoke = engine.AddComponent<EngineSmokeTrailController>();
		smoke.obsRig = body;
		smoke.turbineEngine = turbine;
		smoke.particleEmitter = Part<ParticleEmitter>(engine, "EngineSmoke");
		GameObject shadow = FlightPart(a, "BlobShadow", Vector3.zero);
		ShadowManager shadows = shadow.AddComponent<ShadowManager>();
		shadows.simAircraft = aircraft;
		shadows.shadowProjector = shadow.AddComponent<Projector>();

		if (aircraft.isHeli)
		{
			SimSoundEffectHeli rotorSounds = a.AddComponent<SimSoundEffectHeli>();
			rotorSounds.atmosphere = a.GetComponent<SimAtmosphere>();
			rotorSounds.turbineEngine = turbine;
			rotorSounds.rotorSimulator = a.GetComponentInChildren<SimHeliRotor>();
			rotorSounds.audioBlade = Part<AudioSource>(rotorSounds.rotorSimulator.gameObject, "BladeSound");
			rotorSounds.audioEngine = sources[0];
			return;
		}
		SimSoundEffectPlanes planes = a.AddComponent<SimSoundEffectPlanes>();
		planes.simAircraft = aircraft;
		planes.turbineEngine = turbine;
		planes.isPistonEngine = GlobalDB.GetAircraftType(name) == "prop";
		// A turbine's pitch climbs with RPM/engineMinRPM, up to 6 at full throttle: it stays under the source's 3.
		if (!planes.isPistonEngine) planes.pitchMin = 0.4f;
		planes.turbineSound = sources[0];
		planes.planeSoundFar1 = sources[4];
		planes.cockpit_wind = sources[5];
		sources[6].gameObject.AddComponent<AudioSourceCopy>().original = sources[0];
		AudioSource child = Part<AudioSource>(sources[0].gameObject, "EngineChild");
		child.clip = loop;
		sources[0].gameObject.AddComponent<AudioSourceChildController>().audChild = child;
		AudioSource exhaust = Part<AudioSource>(a, "Exhaust");
		exhaust.clip = loop;
		AudioSourceControlBySpeed bySpeed = exhaust.gameObject.AddComponent<AudioSourceControlBySpeed>();
		bySpeed.turbineEngine = turbine;
		bySpeed.rig_platform = body;

		// The canopy that the jet's systems fit, else its own.
		SimAutoCanopy canopy = a.GetComponent<SimAutoCanopy>();
		if (canopy == null)
		{
			canopy = a.AddComponent<SimAutoCanopy>();
			canopy.acf = aircraft;
			canopy.aniMixer = a.GetComponent<AnimationMixer>();
			canopy.wingLoads = new GameObject[0];
		}
		foreach (string copy in new string[] { "CockpitTurbine", "OutsideTurbine" })
		{
			AudioSourceExtControl control = Part<AudioSource>(a, copy).gameObject.AddComponent<AudioSourceExtControl>();
			control.controllerAudioSource = sources[0];
			control.rig_platform = body;
			control.simAutoCanopy = canopy;
			control.isExternal = copy == "OutsideTurbine";
		}
		ShadowSwitcher switcher = shadow.AddComponent<ShadowSwitcher>();
		switcher.autoCanopy = canopy;
		switcher.shadowMaterial = NewMaterial("Shadow");
		switcher.wingFold_Shadow = new Texture2D { name = "wingFold" };
		switcher.wingOpen_Shadow = new Texture2D { name = "wingOpen" };
	}

	/// <summary>The small helpers of `main` on its flight environment: the time button's scale manager and the
	/// tap's click; and, under "Helpers", parts that attach, place, turn, show, hide, blow up or fade themselves,
	/// a radio muted at first, a horn played when shown and debris that falls silent on the ground, aside the runway.</summary>
	static void Helpers(GameObject env)
	{
		env.AddComponent<GameTimeScaleManager>();
		AudioSource click = env.AddComponent<AudioSource>();
		click.clip = new AudioClip { name = "click", length = 0.2f };
		click.playOnAwake = false;
		env.AddComponent<PlayOnTap>();
		GameObject inFlight = GameObject.Find("InFlightPanel");
		inFlight.SetActive(false);
		FlightButton(inFlight, "tapTime", new Vector2(0.7f, 0.6f), Vector3.one, env);
		inFlight.SetActive(true);

		GameObject root = FlightPart(env, "Helpers", new Vector3(300f, 0f, 0f));
		root.SetActive(false);
		Transform anchor = FlightPart(root, "Anchor", new Vector3(10f, 0f, 0f)).transform;
		GameObject attached = FlightPart(root, "Attached", Vector3.zero);
		attached.transform.eulerAngles = new Vector3(0f, 45f, 0f);
		AutoChild autoChild = attached.AddComponent<AutoChild>();
		autoChild.targetParent = anchor;
		autoChild.zeroEulerAngles = true;
		Part<AutoDestroySharp>(root, "Debris").time = 1f;
		GameObject wreck = FlightPart(root, "Wreck", Vector3.zero);
		wreck.AddComponent<AutoDestroyWhenEmpty>();
		Part<TimedDestroy>(wreck, "Burning").timeOut = 2f;
		FlightPart(root, "Beacon", Vector3.zero);
		AutoObjectPositioning positioning = FlightPart(root, "BeaconSpot", new Vector3(5f, 0f, 5f)).AddComponent<AutoObjectPositioning>();
		positioning.objName = "Beacon";
		positioning.tRef = positioning.transform;
		positioning.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Part<AutoRotate>(root, "Radar");
		GameObject hidden = FlightPart(root, "Reinforcements", Vector3.zero);
		hidden.SetActive(false);
		DelayEnable delay = Part<DelayEnable>(root, "DelayEnable");
		delay.targetGO = hidden;
		delay.delayTime = 1f;
		Part<DisableOnStart>(root, "EditorOnly");
		Part<DisplayOnStandAlone>(root, "StandAloneOnly");
		GameObject fragment = FlightPart(root, "Fragment", Vector3.zero);
		fragment.AddComponent<Rigidbody>().useGravity = false;
		fragment.AddComponent<ExplosionOnStart>();
		GameObject target = FlightPart(root, "WaypointTarget", Vector3.zero);
		target.SetActive(false);
		Part<GOEnableOnEnable>(root, "Waypoint").enableTarget = target;
		GameObject missile = FlightPart(root, "Missile", Vector3.zero);
		missile.AddComponent<ParticleAutoFade>().particleEmiter = Part<ParticleEmitter>(missile, "Smoke");
		GameObject promo = FlightPart(root, "Promotion", Vector3.zero);
		EnableOnDist onDist = Part<EnableOnDist>(root, "PromotionSwitch");
		onDist.distribution = GlobalDist.GameDistribution.USAF;
		onDist.targetObject = promo;
		OpenURLOnTap rate = Part<OpenURLOnTap>(root, "RateButton");
		rate.platform = GlobalDist.PlatformDistribution.IOS;
		rate.buttonName = "tapRate";
		rate.URL = "http://store.example/rate";
		GameObject soldier = FlightPart(root, "Soldier", Vector3.zero);
		FastAnimation frames = soldier.AddComponent<FastAnimation>();
		frames.stand = FlightPart(soldier, "stand", Vector3.zero);
		frames.sit = FlightPart(soldier, "sit", Vector3.zero);
		frames.runnings = new GameObject[] { FlightPart(soldier, "run0", Vector3.zero), FlightPart(soldier, "run1", Vector3.zero), FlightPart(soldier, "run2", Vector3.zero) };
		frames.aniMode = FastAnimation.AniMode.Run;
		GameObject flag = FlightPart(root, "Flag", Vector3.zero);
		AnimationControl wave = flag.AddComponent<AnimationControl>();
		wave.ani = flag.AddComponent<Animation>();
		wave.clip = new AnimationClip { name = "wave", length = 1f };
		wave.ani.AddClip(wave.clip, "wave");
		wave.speed = 2f;
		Part<ObjectInfo>(root, "Bunker");
		AudioClip clip = new AudioClip { name = "sound", length = 3f };
		GameObject horn = FlightPart(root, "Horn", Vector3.zero);
		horn.SetActive(false);
		PlayOnEnable onEnable = horn.AddComponent<PlayOnEnable>();
		onEnable.source = horn.AddComponent<AudioSource>();
		onEnable.clip = clip;
		AudioSource radio = Part<AudioSource>(root, "Radio");
		radio.clip = clip;
		radio.gameObject.AddComponent<AudioSourceDelayStart>().delayMuteTime = 2f;
		GameObject debris = FlightPart(root, "FallingDebris", new Vector3(0f, 3f, 20f));
		debris.AddComponent<BoxCollider>();
		debris.AddComponent<Rigidbody>();
		debris.AddComponent<AudioSource>().clip = clip;
		debris.AddComponent<MuteWhenHitGround>();
		root.SetActive(true);
	}

	/// <summary>A child object of the parent with a new component of this type.</summary>
	static T Part<T>(GameObject parent, string name) where T : Component
	{
		return FlightPart(parent, name, Vector3.zero).AddComponent<T>();
	}

	/// <summary>The network_settings scene: public or private play and the callsign.</summary>
	public static GameObject NetworkSettings()
	{
		GameObject scene = new GameObject("PublicPrivateSceneController");
		scene.SetActive(false);
		PublicPrivateSceneController controller = scene.AddComponent<PublicPrivateSceneController>();
		controller.txtCallSign = Part<UIInput>(scene, "txtCallSign");
		controller.chkPublic = Part<UIToggle>(scene, "chkPublic");
		controller.chkPrivate = Part<UIToggle>(scene, "chkPrivate");
		controller.pnlLoading = new GameObject("pnlLoading");
		controller.pnlLoading.transform.parent = scene.transform;
		controller.pnlLoading.SetActive(false);
		scene.SetActive(true);
		return scene;
	}

	/// <summary>The network_private_settings scene: the private room's rules, code and size.</summary>
	public static GameObject NetworkPrivateSettings()
	{
		GameObject scene = new GameObject("PrivateSettingsController");
		scene.SetActive(false);
		PrivateSettingsController controller = scene.AddComponent<PrivateSettingsController>();
		controller.chkPlayerCollision = Part<UIToggle>(scene, "chkPlayerCollision");
		controller.chkFriendlyFires = Part<UIToggle>(scene, "chkFriendlyFires");
		controller.chkUnlimitedFuel = Part<UIToggle>(scene, "chkUnlimitedFuel");
		controller.chkUnlimitedAmmo = Part<UIToggle>(scene, "chkUnlimitedAmmo");
		controller.chkUnlimitedCannon = Part<UIToggle>(scene, "chkUnlimitedCannon");
		controller.chkNoHUD = Part<UIToggle>(scene, "chkNoHUD");
		controller.chkNoDamage = Part<UIToggle>(scene, "chkNoDamage");
		controller.txtNetworkCode = Part<UIInput>(scene, "txtNetworkCode");
		controller.lblMaxPlayer = Part<UILabel>(scene, "lblMaxPlayer");
		controller.pnlLoading = new GameObject("pnlLoading");
		controller.pnlLoading.transform.parent = scene.transform;
		controller.pnlLoading.SetActive(false);
		scene.SetActive(true);
		return scene;
	}

	/// <summary>The online missions' profiles (index 0 is the debug profile the selection never shows) and
	/// their modes; the offline training profile carries its own game rules.</summary>
	public static readonly string[] onlineMissions = { "Debug", "Survival", "Dogfight", "Escort", "Training" };
	static readonly Global.OnlineMode[] onlineMissionModes = { Global.OnlineMode.Unlimited, Global.OnlineMode.Survival,
		Global.OnlineMode.Unlimited, Global.OnlineMode.NoFriendlyFire, Global.OnlineMode.OFFLINE };

	/// <summary>The online scene: the mission selection, its buttons tapped through the camera's touch chain, with
	/// its room size and difficulty popups and the players-online display, which connects to the cloud of the
	/// selected mission's version.</summary>
	public static GameObject Online()
	{
		for (int i = 0; i < onlineMissions.Length; i++)
		{
			GameObject prefab = Host.Prefab("OnlineMissionProfiles/" + onlineMissions[i]);
			MissionProfile profile = prefab.AddComponent<MissionProfile>();
			profile.availability = MissionProfile.Availability.Free;
			profile.locked = false;
			profile.missionIndex = i;
			string[] flight = flightMissions[5 + i];
			profile.missionPrefabName = flight[0];
			profile.location_prefab_name = flight[1];
			profile.title = onlineMissions[i];
			profile.onlineMode = onlineMissionModes[i];
			profile.takeOffLocations = new string[] { flight[2] };
			profile.takeOffLocationsForFighter = profile.takeOffLocations;
			MissionAircraftFilters(prefab.transform);
			profile.startHour = 6 + i;
			profile.startMin = 30;
			if (profile.onlineMode == Global.OnlineMode.OFFLINE)
			{
				GameParamSettings rules = prefab.AddComponent<GameParamSettings>();
				rules.isUnlimitedAmmo = true;
				rules.isNoDamage = true;
				rules.isEasyFlightModel = true;
			}
		}

		CameraMover mover = TouchCamera("Main Camera", 2, 0);

		GameObject scene = new GameObject("MissionSelection");
		scene.SetActive(false);
		scene.AddComponent<AudioSource>();
		MissionSelectionManager missions = scene.AddComponent<MissionSelectionManager>();
		missions.myComponent = missions;
		missions.myDist = GlobalDist.GameDistribution.USAF;
		missions.camMover = mover;
		missions.missionProfilePrefabPath = "OnlineMissionProfiles/";
		missions.missionProfile_prefab_name = onlineMissions;
		MissionSelectionPanel(missions, scene);

		OnlineGameRoomController room = scene.AddComponent<OnlineGameRoomController>();
		room.popRoomSizeSelector = Part<UIPopupList>(scene, "popRoomSizeSelector");
		room.popRoomSizeSelector.items.AddRange(new string[] { "2 players", "4 players", "6 players", "8 players" });
		room.popRoomSizeSelector.value = "6 players";
		room.roomSizeOptions = new int[] { 2, 4, 6, 8 };
		room.popGameDifficultySelector = Part<UIPopupList>(scene, "popGameDifficultySelector");
		room.popGameDifficultySelector.items.AddRange(new string[] { "semi-arcade", "hardcore", "iron man" });
		room.popGameDifficultySelector.value = "semi-arcade";

		TextMesh players = Part<TextMesh>(scene, "NetworkStats");
		players.text = "connecting...";
		players.gameObject.AddComponent<Renderer>();
		players.gameObject.AddComponent<NetworkStats>().textDisplay = players;
		scene.SetActive(true);
		return scene;
	}

	/// <summary>A list view of the lobby: a grid and the item prefab that each row is cloned from.</summary>
	static ListViewController LobbyListView(GameObject parent, string name, string itemPrefab)
	{
		GameObject item = Host.Prefab(itemPrefab);
		UILabel label = Part<UILabel>(item, "lblItemName");
		item.AddComponent<RoomItemController>().lblItemName = label;
		ListViewController list = Part<ListViewController>(parent, name);
		list.uiGrid = Part<UIGrid>(list.gameObject, "Grid");
		list.uiGrid.arrangement = UIGrid.Arrangement.Vertical;
		list.uiGrid.cellHeight = 40f;
		list.item_prefab = item;
		return list;
	}

	/// <summary>The online part of the flight scene's FlightEnvironment: a network manager with its spawn-spot
	/// manager for each of the offline and unlimited modes (only the one of Global.onlineMode stays; the unlimited
	/// one's lobby lists rooms), the survival mode's waiting room, the room manager that relays reports, and the
	/// NaviText that shows the messages (showText) of the session and of the unlimited mode's manager.</summary>
	static NaviText OnlineFlightEnvironment(GameObject env)
	{
		NaviText navi = null;
		Global.OnlineMode[] modes = { Global.OnlineMode.OFFLINE, Global.OnlineMode.Unlimited };
		foreach (Global.OnlineMode mode in modes)
		{
			// Each manager on its own object: a manager of another mode removes the first GameManagerNET of its object.
			GameObject net = FlightPart(env, "GameManagerNET_" + mode, Vector3.zero);
			net.AddComponent<PhotonView>();
			GameObject lobby = FlightPart(net, "SelectRoomToJoin", Vector3.zero);
			lobby.SetActive(false);
			GameManagerNET manager = net.AddComponent<GameManagerNET>();
			manager.myOnlineMode = mode;
			manager.uiSelectRoomToJoin = lobby.AddComponent<UIRoot>();
			net.AddComponent<SpawnSpotManagerNET>();
			if (mode != Global.OnlineMode.Unlimited) continue;
			lobby.AddComponent<SelectRoomToJoinController>();
			manager.lstRoomList = LobbyListView(lobby, "RoomList", "UI/RoomItem");
			navi = Part<NaviText>(net, "NaviText");
			navi.guiStyle = new GUIStyle();
		}

		GameObject waiting = FlightPart(env, "SurvivalMode", Vector3.zero);
		waiting.SetActive(false);
		GameManagerNETSurvival survival = env.AddComponent<GameManagerNETSurvival>();
		survival.myOnlineMode = Global.OnlineMode.Survival;
		survival.uiSurvivalMode = waiting.AddComponent<UIRoot>();
		survival.lstOpponentList = LobbyListView(waiting, "OpponentList", "UI/OpponentItem");
		survival.btnExit = Part<UIButton>(waiting, "btnExit");

		env.AddComponent<RoomManagerNET>();
		return navi;
	}

	/// <summary>The intro scene's control settings: the main menu's button to them, the stick and head-look page
	/// (camera place 5) and the more-settings head-look page (place 6), each with its own manager.</summary>
	public static void ControlSettings()
	{
		CameraMover mover = Camera.main.GetComponent<CameraMover>();
		MenuButton("tapInputSettings", new Vector3(25f, -5f, 0f), GameObject.Find("Managers"), null);

		GameObject page = new GameObject("ControlSettings");
		page.SetActive(false);
		controlSettingsManager settings = page.AddComponent<controlSettingsManager>();
		settings.camMover = mover;
		TouchSlideBar[] bars = new TouchSlideBar[6];
		TouchCheckBox[] boxes = new TouchCheckBox[6];
		TouchProgressBar[] progress = new TouchProgressBar[6];
		string[] rows = { "Roll", "Pitch", "Yaw", "Throttle", "HeadPitch", "HeadYaw" };
		for (int i = 0; i < rows.Length; i++)
		{
			bars[i] = MenuSlideBar("slide" + rows[i], new Vector3(99f, 4f - i, 0f), page);
			boxes[i] = MenuCheckBox("check" + rows[i], new Vector3(103f, 4f - i, 0f), page);
			progress[i] = Part<TouchProgressBar>(page, "bar" + rows[i]);
		}
		settings.touchRollSens = bars[0]; settings.touchPitchSens = bars[1]; settings.touchYawSens = bars[2];
		settings.touchThrottleSens = bars[3]; settings.touchHeadPitchSens = bars[4]; settings.touchHeadYawSens = bars[5];
		settings.touchRollInvert = boxes[0]; settings.touchPitchInvert = boxes[1]; settings.touchYawInvert = boxes[2];
		settings.touchThrottleInvert = boxes[3]; settings.touchHeadPitchInvert = boxes[4]; settings.touchHeadYawInvert = boxes[5];
		settings.touchProgRoll = progress[0]; settings.touchProgPitch = progress[1]; settings.touchProgYaw = progress[2];
		settings.touchProgThrottle = progress[3]; settings.touchHeadProgPitch = progress[4]; settings.touchHeadProgYaw = progress[5];
		MenuButton("tapBack", new Vector3(96f, -4f, 0f), page, page);
		MenuButton("tapDefaultSettings", new Vector3(100f, -4f, 0f), page, page);
		MenuButton("tapMoreSettings", new Vector3(104f, -4f, 0f), page, page);
		page.SetActive(true);

		GameObject more = new GameObject("ControlSettingsMore");
		more.SetActive(false);
		controlSettingsManagerMore look = more.AddComponent<controlSettingsManagerMore>();
		look.camMover = mover;
		look.touchPitchSens = MenuSlideBar("slideLookPitch", new Vector3(119f, 2f, 0f), more);
		look.touchYawSens = MenuSlideBar("slideLookYaw", new Vector3(119f, 1f, 0f), more);
		look.touchPitchInvert = MenuCheckBox("checkLookPitch", new Vector3(123f, 2f, 0f), more);
		look.touchYawInvert = MenuCheckBox("checkLookYaw", new Vector3(123f, 1f, 0f), more);
		look.touchProgPitch = Part<TouchProgressBar>(more, "barLookPitch");
		look.touchProgYaw = Part<TouchProgressBar>(more, "barLookYaw");
		MenuButton("tapBack", new Vector3(116f, -4f, 0f), more, more);
		MenuButton("tapDefaultSettings", new Vector3(120f, -4f, 0f), more, more);
		more.SetActive(true);
	}

	/// <summary>The intro scene's difficulty page (camera place 7), where single player leads outside Korea.</summary>
	public static void Difficulty()
	{
		GameObject page = new GameObject("Difficulty");
		page.SetActive(false);
		page.AddComponent<difficultyManager>().camMover = Camera.main.GetComponent<CameraMover>();
		string[] buttons = { "tapTraining", "tapEasy", "tapHard", "tapRealistic" };
		for (int i = 0; i < buttons.Length; i++)
			MenuButton(buttons[i], new Vector3(140f, 3f - 2f * i, 0f), page, page);
		MenuButton("tapBack", new Vector3(136f, -5f, 0f), page, page);
		page.SetActive(true);
	}

	/// <summary>The pilot_profile scene: the NGUI panel with its game-mode popup, callsign field and stat labels.</summary>
	public static PilotProfileSceneController PilotProfile()
	{
		GameObject panel = new GameObject("PilotProfile");
		panel.SetActive(false);
		PilotProfileSceneController profile = panel.AddComponent<PilotProfileSceneController>();
		profile.popGameMode = Part<UIPopupList>(panel, "popGameMode");
		profile.popGameMode.items.AddRange(new[] { "Offline", "Online" });
		profile.inCallsign = Part<UIInput>(panel, "inCallsign");
		profile.txtMaxG = Part<UILabel>(panel, "txtMaxG");
		profile.txtAirkills = Part<UILabel>(panel, "txtAirkills");
		profile.txtGndkills = Part<UILabel>(panel, "txtGndkills");
		profile.txtFriendlykills = Part<UILabel>(panel, "txtFriendlykills");
		profile.txtDeaths = Part<UILabel>(panel, "txtDeaths");
		profile.txtEjections = Part<UILabel>(panel, "txtEjections");
		profile.txtRescued = Part<UILabel>(panel, "txtRescued");
		profile.txtVictory = Part<UILabel>(panel, "txtVictory");
		profile.txtTotalPoint = Part<UILabel>(panel, "txtTotalPoint");
		panel.SetActive(true);
		return profile;
	}

	/// <summary>The single_player scene: campaign and difficulty popups and one mission listing per campaign, whose
	/// mission prefabs carry a MissionProfile and an AircraftFilter.</summary>
	public static SinglePlayerSceneController SinglePlayer()
	{
		GameObject panel = new GameObject("SinglePlayer");
		panel.SetActive(false);
		SinglePlayerSceneController controller = panel.AddComponent<SinglePlayerSceneController>();
		controller.avail_campaigns = new[] { "Pusan Perimeter", "MiG Alley" };
		controller.popCampaign = Part<UIPopupList>(panel, "popCampaign");
		controller.popDiff = Part<UIPopupList>(panel, "popDiff");
		controller.popDiff.items.AddRange(new[] { "Arcade", "Easy", "Hard", "Realistic" });
		for (int c = 0; c < controller.avail_campaigns.Length; c++)
		{
			MissionListing listing = Part<MissionListing>(panel, "Campaign" + c);
			listing.campaign_index = c;
			listing.popMission = Part<UIPopupList>(listing.gameObject, "popMission");
			listing.lblMissionDesc = Part<UILabel>(listing.gameObject, "lblMissionDesc");
			listing.goMissions = new GameObject[3];
			for (int m = 0; m < 3; m++)
			{
				GameObject mission = Host.Prefab("single_player/campaign" + c + "_mission" + (m + 1));
				MissionProfile profile = mission.AddComponent<MissionProfile>();
				string[] flight = flightMissions[10 + 3 * c + m];
				profile.missionPrefabName = flight[0];
				profile.location_prefab_name = flight[1];
				profile.takeOffLocations = new[] { flight[2] };
				profile.objective = "Objective " + (m + 1);
				profile.startHour = 6 + m;
				profile.startMin = 30;
				AircraftFilter filter = mission.AddComponent<AircraftFilter>();
				filter.gameDist = GlobalDist.GameDistribution.USAF;
				filter.aircraftList = new[] { "1.display_h-19_prefab", "2.display_h-34_prefab" };
				listing.goMissions[m] = mission;
			}
		}
		panel.SetActive(true);
		return controller;
	}

	/// <summary>The missions scene: the mission selector with its texts and buttons under a camera with the touch
	/// chain, and the mission profile prefabs that it loads from Resources (index 0 is the debug profile).</summary>
	public static MissionSelectionManager Missions()
	{
		CameraMover mover = TouchCamera("Main Camera", 2, 0);

		// debug, a free mission, a rating-unlocked one (locked at first) and a locked full-version one.
		MissionProfile.Availability[] availability = { MissionProfile.Availability.Free, MissionProfile.Availability.Free,
			MissionProfile.Availability.PutRating, MissionProfile.Availability.FullVersionOnly };
		string[] names = { "debug", "mission1", "mission2", "mission3" };
		for (int i = 0; i < names.Length; i++)
		{
			MissionProfile profile = Host.Prefab("MissionProfiles/" + names[i]).AddComponent<MissionProfile>();
			profile.availability = availability[i];
			profile.locked = i >= 2;
			profile.missionIndex = i;
			profile.missionPrefabName = flightMissions[1 + i][0];
			profile.title = names[i];
			profile.location_prefab_name = flightMissions[1 + i][1];
			profile.takeOffLocations = new[] { flightMissions[1 + i][2] };
			profile.startHour = 5 + i;
			MissionAircraftFilters(profile.transform);
		}

		GameObject root = new GameObject("MissionSelectionManager");
		root.SetActive(false);
		root.AddComponent<AudioSource>();
		MissionSelectionManager manager = root.AddComponent<MissionSelectionManager>();
		manager.myComponent = manager;
		manager.myDist = GlobalDist.GameDistribution.USAF;
		manager.camMover = mover;
		manager.missionProfilePrefabPath = "MissionProfiles/";
		manager.missionProfile_prefab_name = names;
		MissionSelectionPanel(manager, root);
		TextMesh players = Part<TextMesh>(root, "NetworkStats");
		players.gameObject.AddComponent<Renderer>();
		players.gameObject.AddComponent<NetworkStats>().textDisplay = players;
		root.SetActive(true);
		return manager;
	}

	/// <summary>The mission selector's texts and its buttons (tapped through the scene's camera), as the missions and online
	/// scenes hold them.</summary>
	static void MissionSelectionPanel(MissionSelectionManager manager, GameObject root)
	{
		manager.txtTitle = Part<TextMesh>(root, "txtTitle");
		manager.txtObjective = Part<TextMesh>(root, "txtObjective");
		manager.txtEquipment = Part<TextMesh>(root, "txtEquipment");
		manager.txtReward = Part<TextMesh>(root, "txtReward");
		manager.btnContinue = MenuButton("btnContinue", new Vector3(0f, -3f, 0f), root, root);
		manager.btnLocked = MenuButton("btnLocked", new Vector3(0f, -3f, 0f), root, root);
		manager.btnFreeUnlock = MenuButton("btnFreeUnlock", new Vector3(0f, -3f, 0f), root, root);
		manager.btnDownloadFullVersion = MenuButton("btnDownloadFullVersion", new Vector3(0f, -3f, 0f), root, root);
		manager.btnPrev = MenuButton("btnPrev", new Vector3(-5f, 0f, 0f), root, root);
		manager.btnNext = MenuButton("btnNext", new Vector3(5f, 0f, 0f), root, root);
		MenuButton("btnAbort", new Vector3(-5f, -4f, 0f), root, root);
	}

	/// <summary>A menu button: a collider that taps the target through its TouchReceiver.</summary>
	static GameObject MenuButton(string name, Vector3 position, GameObject target, GameObject parent)
	{
		GameObject button = new GameObject(name);
		if (parent != null) button.transform.parent = parent.transform;
		button.transform.position = position;
		Tappable(button, new Vector3(3f, 0.8f, 0.2f), target);
		return button;
	}

	/// <summary>A slide bar's knob, dragged along x through its TouchReceiver (0.1 of travel at the near plane).</summary>
	static TouchSlideBar MenuSlideBar(string name, Vector3 position, GameObject parent)
	{
		GameObject knob = new GameObject(name);
		knob.transform.parent = parent.transform;
		knob.transform.position = position;
		knob.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
		TouchReceiver receiver = knob.AddComponent<TouchReceiver>();
		receiver.DragYAxisAllow = false;
		receiver.travelLimitMax = new Vector2(0.05f, 0.25f);
		receiver.travelLimitMin = new Vector2(-0.05f, -0.25f);
		TouchSlideBar bar = knob.AddComponent<TouchSlideBar>();
		bar.touchSlideBar = receiver;
		return bar;
	}

	/// <summary>A check box: its own tap flips it and shows or hides its tick.</summary>
	static TouchCheckBox MenuCheckBox(string name, Vector3 position, GameObject parent)
	{
		GameObject box = MenuButton(name, position, null, parent);
		box.AddComponent<Renderer>();
		return box.AddComponent<TouchCheckBox>();
	}

	/// <summary>A main camera with its places along x (20 apart), at the place `start`, and the touch chain that taps
	/// what it shows, as the menu scenes hold it.</summary>
	static CameraMover TouchCamera(string name, int places, int start)
	{
		GameObject cam = new GameObject(name);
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
		Tappable(button, new Vector3(3f, 1.5f, 0.2f), target);
		return button;
	}

	public const string aircraftDisplayPath = "Aircrafts/Display/";

	/// <summary>The aircraft select scene: the display prefabs, the manager with its texts and buttons (camera
	/// place 1), the free-unlock panel (place 0), the store receiver and the ownership check.</summary>
	public static AircraftSelectManager Aircrafts()
	{
		AircraftDisplay("1.display_h-19_prefab", "H-19 Chickasaw", AircraftProfile.AcfType.heli, AircraftProfile.Availability.Free, false, "heli_H-19_player", "H19", 1, "", "M60 x 19");
		AircraftDisplay("10.display_f-100d_prefab", "F-100D Super Sabre", AircraftProfile.AcfType.fighter, AircraftProfile.Availability.FullVersionOnly, true, "jet_F100D_player", "F100D", 1, "", "M61 x 200", "M61 x 200, AIM-9 x 2", "M61 x 200, Mk82 x 2");
		AircraftDisplay("9.display_ah-1_prefab", "AH-1G Cobra", AircraftProfile.AcfType.heli, AircraftProfile.Availability.FaceBookLike, true, "heli_AH-1G_player", "AH1G", 1, "", "M60 x 19", "LAU-3 x 19");
		AircraftDisplay("14.display_MIG-21_prefab", "MIG-21PFL Fishbed", AircraftProfile.AcfType.fighter, AircraftProfile.Availability.FullVersionOnly, true, "jet_MIG21_player", "MIG21", 2, "mig21_upgrade", "AIM-9 x 2", "M61 x 200");
		AircraftDisplay("26.display_Mig-15bis_prefab", "Mig-15Bis Fagot", AircraftProfile.AcfType.fighter, AircraftProfile.Availability.PutRating, true, "jet_Mig-15bis_player", "MIG15", 2, "", "M61 x 200");

		CameraMover mover = TouchCamera("Main Camera", 3, 1);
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
		TouchCamera("Main Camera", 1, 0);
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
		CameraMover mover = TouchCamera("Main Camera", 4, 0);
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
		manager.locationNames = flightLocations;
		go.SetActive(true);
		return manager;
	}

	/// <summary>The session result: the result panel's labels; its OK button (NGUI) calls btnOK.</summary>
	public static MissionResultController SessionResult()
	{
		GameObject panel = new GameObject("MissionResult");
		panel.SetActive(false);
		MissionResultController result = panel.AddComponent<MissionResultController>();
		result.txtFriendlyKills = Part<UILabel>(panel, "txtFriendlyKills");
		result.txtAirKill = Part<UILabel>(panel, "txtAirKill");
		result.txtGroundKill = Part<UILabel>(panel, "txtGroundKill");
		result.txtEjections = Part<UILabel>(panel, "txtEjections");
		result.txtRescues = Part<UILabel>(panel, "txtRescues");
		result.txtDeaths = Part<UILabel>(panel, "txtDeaths");
		result.txtVictories = Part<UILabel>(panel, "txtVictories");
		result.txtTotal = Part<UILabel>(panel, "txtTotal");
		result.txtGgain = Part<UILabel>(panel, "txtGgain");
		panel.SetActive(true);
		return result;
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
		CameraMover mover = TouchCamera("Main Camera", 2, 0);

		GameObject managers = new GameObject("Managers");
		managers.SetActive(false);
		purchaseManager purchase = managers.AddComponent<purchaseManager>();
		purchase.loResFont = new Font();
		purchase.blackCover = new GameObject("blackCover");
		purchase.ReturnMessage = new GameObject("ReturnMessage").AddComponent<TextMesh>();
		managers.AddComponent<promotionManager>().camMover = mover;
		managers.AddComponent<VersionDisplayScript>().textStyle = new GUIStyle();
		managers.SetActive(true);

		TapButton("tapDownloadFullVersion", null, new Vector3(0f, 2f, 0f), managers);
		TapButton("tapBack", null, new Vector3(0f, -2f, 0f), managers);
		return managers;
	}

	/// <summary>Makes the object a button: a collider of this size whose TouchReceiver taps the target.</summary>
	static TouchReceiver Tappable(GameObject button, Vector3 size, GameObject target)
	{
		button.AddComponent<BoxCollider>().size = size;
		TouchReceiver receiver = button.AddComponent<TouchReceiver>();
		receiver.allowTap = true;
		receiver.allowDrag = false;
		receiver.touchEventTarget = target;
		return receiver;
	}

	public const string observerPath = "MainPrefabs/Aircrafts/Observers/";
	public const string staticUnitName = "SAM_site_network";
	public const string windName = "Wind_network";

	/// <summary>The online parts of `main` (J31, J32), the same whatever the mode (the managers' own mode checks
	/// decide at run time): the unit that the master spawns for the room and the wind prefab; on the flight
	/// environment (beside the master's spawn server of PlayerAircraftParts) the mission relay of its view, the wind manager and a master-only object; under the settings and time sync (which the mode's manager tells
	/// of a joined room) the day-night rig whose time it sets, the chat with its view, its ban controller and its taps
	/// on the in-flight panel, and the pause panel's recorder controls (the UI camera is the recorder's HUD camera);
	/// under the unlimited mode's manager its mission relay and an unlimited-only object with the dynamic mission
	/// manager of two missions. The race is the Competition mission's (CompetitionCourse).</summary>
	static void OnlineParts()
	{
		StaticUnitPrefab(staticUnitName);
		GameObject windObject = Host.Prefab(windName);
		windObject.AddComponent<PhotonView>();
		windObject.AddComponent<WindObjectNET>().simWind = windObject.AddComponent<SimWind>();
		GameObject env = GameObject.FindGameObjectWithTag("FlightEnvironment");
		GameObject sync = ((GameNetworkSettingSync)Object.FindObjectOfType(typeof(GameNetworkSettingSync))).gameObject;
		GameObject net = GameObject.Find("GameManagerNET_Unlimited");
		env.AddComponent<Dyn_MissionPhotonView>();
		net.AddComponent<Dyn_MissionPhotonView>();
		((EnvColorController)Object.FindObjectOfType(typeof(EnvColorController))).transform.parent = sync.transform;
		GameObject wind = FlightPart(env, "WindManager", Vector3.zero);
		wind.tag = "WindManager";
		wind.AddComponent<WindManagerNET>().windObjectPrefab = windObject;
		GameObject masterOnly = FlightPart(env, "MasterOnly", Vector3.zero);
		masterOnly.AddComponent<DisableIfNotMasterClient>().target = FlightPart(masterOnly, "AIGenerator", Vector3.zero);
		GameObject unlimitedOnly = FlightPart(net, "UnlimitedOnly", Vector3.zero);
		unlimitedOnly.AddComponent<DisableOnOnlineMode>();

		GameObject inFlight = GameObject.Find("InFlightPanel");
		GameObject chat = Part<PhotonView>(sync, "Chat").gameObject;
		chat.AddComponent<AudioSource>();
		chat.AddComponent<PlayerBanController>().FlightEnvironment = env;
		ChatBraretia chatView = chat.AddComponent<ChatBraretia>();
		chatView.tapChat = FlightButton(inFlight, "tapChat", new Vector2(-0.5f, 0.8f), Vector3.one, chat).GetComponent<TouchReceiver>();
		chatView.tapChat2 = FlightButton(inFlight, "tapChat2", new Vector2(0.5f, 0.8f), Vector3.one, chat).GetComponent<TouchReceiver>();
		chatView.tapChat.gameObject.AddComponent<Renderer>();
		chatView.tapChat2.gameObject.AddComponent<Renderer>();

		PausePanelScript pause = inFlight.GetComponent<PausePanelScript>();
		GameObject.FindGameObjectWithTag("UICamera").AddComponent<EveryplayHudCamera>();
		GameObject recorder = FlightPart(sync, "EveryPlayController", Vector3.zero);
		EveryPlayController controls = recorder.AddComponent<EveryPlayController>();
		controls.pausePanel = pause;
		controls.btnStartStopRecordVideo = Part<UIButton>(pause.uiPauseMenu.gameObject, "btnStartStopRecordVideo").gameObject;
		controls.btnFaceCamOnOff = Part<UIButton>(pause.uiPauseMenu.gameObject, "btnFaceCamOnOff").gameObject;
		controls.lblStartStopRecordVideo = Part<UILabel>(controls.btnStartStopRecordVideo, "lblStartStopRecordVideo");
		controls.lblFaceCamOnOff = Part<UILabel>(controls.btnFaceCamOnOff, "lblFaceCamOnOff");
		controls.tapPauseResumeRecorder = FlightButton(inFlight, "tapPauseResumeRecorder", new Vector2(0f, 0.5f), Vector3.one, recorder);
		controls.tapPauseResumeRecorder.AddComponent<Renderer>();
		controls.material_Pause = new Material((Shader)null) { name = "Pause" };
		controls.material_Resume = new Material((Shader)null) { name = "Resume" };

		GameObject missions = FlightPart(unlimitedOnly, "MissionManager", Vector3.zero);
		missions.AddComponent<Dyn_MissionManagerNetwork>().MissionPrefabs = new GameObject[] { NetworkMission("Mission_Bridge"), NetworkMission("Mission_Depot") };
	}

	/// <summary>A dynamic mission: its targets keep their destroyed parts in step across the room.</summary>
	static GameObject NetworkMission(string name)
	{
		GameObject mission = Host.Prefab(missionPath + name);
		mission.tag = "LoadedMission";
		GameObject targets = FlightPart(mission, "Targets_" + name, Vector3.zero);
		targets.AddComponent<Dyn_MissionStaticSyncNetwork>();
		FlightPart(targets, "Bunker", new Vector3(0f, 0f, 500f));
		FlightPart(targets, "Radar", new Vector3(50f, 0f, 500f));
		return mission;
	}

	/// <summary>A unit that the master spawns for the room (MasterGeneralServerNET): its networked wrapper builds
	/// the actor here, moves it from the master's stream and keeps its health in step.</summary>
	public static GameObject StaticUnitPrefab(string name)
	{
		GameObject actor = Host.Prefab("Actors/" + name);
		actor.tag = "Aircraft";
		actor.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 6f);
		actor.AddComponent<Rigidbody>().useGravity = false;
		actor.AddComponent<SimDamagablePart>().unitType = GlobalPilotProfile.UnitType.GND;
		GameObject net = Host.Prefab(name);
		net.AddComponent<PhotonView>();
		StaticObjectManagerNET manager = net.AddComponent<StaticObjectManagerNET>();
		manager.actorPrefab = actor;
		manager.random_Y_Rotation = false;
		net.AddComponent<SyncMovement>().objManager = manager;
		net.AddComponent<SyncDamage>();
		return net;
	}

	// ---- The missions (issue 15): Mission1..Mission10 as their prefab files hold them, the parts of `main` and of
	// the player aircraft that they work with, and the dynamic mission and the turn-point course.

	/// <summary>Sets what the mission select and the aircraft select hand to the flight for single play (the
	/// mission, its terrain and take-off location, the aircraft), then loads `main`.</summary>
	public static void StartMission(string missionName, string aircraftName)
	{
		StartFlight(aircraftName);
		Global.SelectedMissionPrefabName = missionName;
		Global.onlineMode = Global.OnlineMode.OFFLINE;
	}

	/// <summary>What `main` holds for the missions: the NaviText on the flight environment that the missions'
	/// radio (showTexts, sent upwards) reaches, the end-game button that the mission shows when it is won, the
	/// mission prefabs, and on every player aircraft the aim spot that waypoints see, the bodies that triggers and turn
	/// points see, the damage model, and on the helicopters the seats and the hoist.</summary>
	public static void MissionParts()
	{
		GameObject env = GameObject.Find("FlightEnvironment");
		env.AddComponent<NaviText>().guiStyle = new GUIStyle();
		GameObject endGame = FlightButton(GameObject.Find("InFlightPanel"), "tapMenu", new Vector2(0.9f, 0.4f), Vector3.one, GameObject.Find("InFlightPanel"));
		endGame.tag = "uiControlInflightEndGame";

		foreach (string name in flightAircraft)
		{
			GameObject player = (GameObject)Resources.Load(playerPath + name);
			GameObject aim = FlightPart(player, "AimSpot", Vector3.zero);
			aim.tag = "aimSpotUSA";
			aim.AddComponent<BoxCollider>().isTrigger = true;
			aim.AddComponent<AimSpotScript>().simAircraft = player.GetComponent<SimAircraft>();
			GameObject body = FlightPart(player, "TriggerBody", Vector3.zero);
			body.tag = "Aircraft";
			BoxCollider reach = body.AddComponent<BoxCollider>();
			reach.size = new Vector3(16f, 4f, 12f);
			reach.isTrigger = true;
			player.AddComponent<BoxCollider>().isTrigger = true;
			SimDamagablePart damage = player.AddComponent<SimDamagablePart>();
			damage.unitType = GlobalPilotProfile.UnitType.AIR;
			if (GlobalDB.GetAircraftType(name) != "heli") continue;
			SimTransportable transport = player.AddComponent<SimTransportable>();
			transport.aircraft_rig = player.rigidbody;
			transport.seats = new Transform[] { FlightPart(player, "Seat1", new Vector3(-0.5f, 0f, 0f)).transform, FlightPart(player, "Seat2", new Vector3(0.5f, 0f, 0f)).transform };
			transport.deploySpots = new Transform[] { FlightPart(player, "Deploy1", new Vector3(-4f, -1f, 0f)).transform, FlightPart(player, "Deploy2", new Vector3(4f, -1f, 0f)).transform };
			GameObject hoist = FlightPart(player, "Hoist", new Vector3(0f, -2.5f, 0f));
			hoist.tag = "Hoist";
			hoist.AddComponent<BoxCollider>().isTrigger = true;
		}

		Mission1(); Sling("Mission2", 2, true); Sling("Mission3", 1, false);
		for (int n = 4; n <= 10; n++) Attack(n);
		DynMission();
		CompetitionCourse();
	}

	/// <summary>A mission's root: the spawn spots of its take-off location, MissionManager over its waypoints.</summary>
	static MissionManager MissionRoot(string name, out GameObject mission)
	{
		mission = MissionPrefab(name, "Danang");
		return mission.AddComponent<MissionManager>();
	}

	/// <summary>A waypoint: a 200 m trigger box that MissionManager shows while it is the current one.</summary>
	static WayPoint MissionWayPoint(GameObject mission, int index, WayPoint.WaypointMode mode, Vector3 position, GameObject[] targets)
	{
		GameObject go = FlightPart(mission, "WP" + index, position);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(200f, 200f, 200f);
		box.isTrigger = true;
		WayPoint wp = go.AddComponent<WayPoint>();
		wp.waypointMode = mode;
		wp.DestroyTargets = targets ?? new GameObject[0];
		return wp;
	}

	/// <summary>A ground or air unit that the missions count: a box with its damage model, side 2 unless given,
	/// that reports its end to the mission and goes.</summary>
	static GameObject MissionUnit(GameObject parent, string name, Vector3 position, float side)
	{
		GameObject go = FlightPart(parent, name, position);
		go.layer = 10;
		go.AddComponent<BoxCollider>().size = new Vector3(6f, 3f, 6f);
		SimDamagablePart damage = go.AddComponent<SimDamagablePart>();
		damage.mySide = side;
		damage.sendDestroyMessageUpward = true;
		damage.autoDestroy = true;
		return go;
	}

	static GameObject[] MissionUnits(GameObject parent, string name, Vector3 position, int count)
	{
		GameObject[] units = new GameObject[count];
		for (int i = 0; i < count; i++) units[i] = MissionUnit(parent, name + (i + 1), position + new Vector3(i * 20f, 0f, 0f), 2f);
		return units;
	}

	/// <summary>Mission1, troop transport: the escort groups, two grunts to carry (layer 21) at the pickup, the
	/// landing zone (ReLoad), and the waypoints pickup (full), landing zone (emptied) and home.</summary>
	static void Mission1()
	{
		GameObject mission;
		MissionManager manager = MissionRoot("Mission1", out mission);
		Mission1 script = mission.AddComponent<Mission1>();
		script.Fighters = FlightPart(mission, "Fighters", new Vector3(0f, 500f, 0f));
		FlightPart(script.Fighters, "AI_F-4_escort", Vector3.zero);
		script.Helis = FlightPart(mission, "Helis", new Vector3(100f, 0f, -1300f));
		FlightPart(script.Helis, "AI_UH-1B_gunship", Vector3.zero);
		script.Troops = FlightPart(mission, "Troops", new Vector3(500f, 0f, 0f));
		for (int i = 0; i < 2; i++)
		{
			// A grunt: the personnel (layer 21, DownedPilot as the transport takes them) that waits for its ride.
			GameObject grunt = FlightPart(script.Troops, "Grunt" + (i + 1), new Vector3(i * 3f, 1f, 0f));
			grunt.tag = "DownedPilot";
			grunt.layer = 21;
			grunt.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);
			grunt.AddComponent<Rigidbody>().isKinematic = true;
			grunt.AddComponent<TimedDestroy>().timeOut = 3600f;
			AI_Downed_Pilot pilot = grunt.AddComponent<AI_Downed_Pilot>();
			pilot.go_A_WaitForRescue = FlightPart(grunt, "Wait", Vector3.zero);
			pilot.go_B_WaveForRescue = FlightPart(grunt, "Wave", Vector3.zero);
			pilot.go_C_RunForRescue = FlightPart(grunt, "Run", Vector3.zero);
			pilot.go_D_OnBoard = FlightPart(grunt, "OnBoard", Vector3.zero);
			pilot.go_E_Release = FlightPart(grunt, "Release", Vector3.zero);
		}
		GameObject lz = FlightPart(mission, "LandingZone", new Vector3(0f, 0f, 2000f));
		lz.tag = "ReLoad";
		BoxCollider zone = lz.AddComponent<BoxCollider>();
		zone.size = new Vector3(60f, 20f, 60f);
		zone.isTrigger = true;
		manager.wayPoints = new WayPoint[] {
			MissionWayPoint(mission, 0, WayPoint.WaypointMode.TransportableFulled, new Vector3(500f, 0f, 0f), null),
			MissionWayPoint(mission, 1, WayPoint.WaypointMode.TransportableEmptied, lz.transform.localPosition, null),
			MissionWayPoint(mission, 2, WayPoint.WaypointMode.Reach, new Vector3(0f, 0f, -800f), null) };
	}

	/// <summary>Mission2 and Mission3, sling loads: for each load the pickup (reach), the hook-up (done by the
	/// hoist), the drop zone (reach) and the release (done by the hoist), then home. The cargo carries the
	/// HoistAttacher; the drop zone is the object named DropOffZone.</summary>
	static void Sling(string name, int loads, bool two)
	{
		GameObject mission;
		MissionManager manager = MissionRoot(name, out mission);
		if (two) mission.AddComponent<Mission2>(); else mission.AddComponent<Mission3>();
		Vector3 drop = new Vector3(0f, 0f, 2000f);
		System.Collections.Generic.List<WayPoint> wps = new System.Collections.Generic.List<WayPoint>();
		string[] cargoNames = { "Howitzer", "Truck" };
		for (int i = 0; i < loads; i++)
		{
			Vector3 at = new Vector3(800f + i * 300f, 1f, 0f);
			SlingLoad(mission, cargoNames[i], at, drop);
			wps.Add(MissionWayPoint(mission, wps.Count, WayPoint.WaypointMode.Reach, at, null));
			wps.Add(MissionWayPoint(mission, wps.Count, WayPoint.WaypointMode.DoNothing, at, null));
			wps.Add(MissionWayPoint(mission, wps.Count, WayPoint.WaypointMode.Reach, drop, null));
			wps.Add(MissionWayPoint(mission, wps.Count, WayPoint.WaypointMode.DoNothing, drop, null));
		}
		wps.Add(MissionWayPoint(mission, wps.Count, WayPoint.WaypointMode.Reach, new Vector3(0f, 0f, -800f), null));
		manager.wayPoints = wps.ToArray();
	}

	/// <summary>A sling load of a mission: the cargo with its HoistAttacher, under the mission's root (which takes its
	/// HoistAttached and HoistReleased), and the mission's drop-off zone where the hoist lets it go, made with the
	/// first load.</summary>
	public static HoistAttacher SlingLoad(GameObject mission, string name, Vector3 at, Vector3 dropOff)
	{
		if (mission.transform.Find("DropOffZone") == null)
		{
			BoxCollider zone = FlightPart(mission, "DropOffZone", dropOff).AddComponent<BoxCollider>();
			zone.size = new Vector3(60f, 20f, 60f);
			zone.isTrigger = true;
		}
		GameObject cargo = FlightPart(mission, name, at);
		cargo.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
		cargo.AddComponent<Rigidbody>().mass = 500f;
		HoistAttacher attacher = cargo.AddComponent<HoistAttacher>();
		attacher.goCargo = cargo;
		attacher.lineRenderer = cargo.AddComponent<LineRenderer>();
		return attacher;
	}

	/// <summary>Missions 4 to 10, strikes and escorts: reach the area, destroy its units, (reach the second area,
	/// destroy its units,) and home. Mission4 holds back a second gunship; Mission7 and Mission8 a spotter plane
	/// with its three routes; Mission9 the MiG waves and their triggers; Mission10 the two B-52s (side 1), whose
	/// loss ends the mission.</summary>
	static void Attack(int n)
	{
		GameObject mission;
		MissionManager manager = MissionRoot("Mission" + n, out mission);
		bool twoAreas = n != 5 && n != 6;
		GameObject units = FlightPart(mission, "Targets", Vector3.zero);
		GameObject[] first = MissionUnits(units, "Target_A", new Vector3(0f, 2f, 2000f), 2);
		GameObject[] second = twoAreas ? MissionUnits(units, "Target_B", new Vector3(2000f, 2f, 2000f), 2) : null;
		System.Collections.Generic.List<WayPoint> wps = new System.Collections.Generic.List<WayPoint>();
		wps.Add(MissionWayPoint(mission, 0, WayPoint.WaypointMode.Reach, new Vector3(0f, 0f, 1500f), null));
		wps.Add(MissionWayPoint(mission, 1, WayPoint.WaypointMode.Destroy, new Vector3(0f, 0f, 2000f), first));
		if (twoAreas)
		{
			wps.Add(MissionWayPoint(mission, 2, WayPoint.WaypointMode.Reach, new Vector3(2000f, 0f, 1500f), null));
			wps.Add(MissionWayPoint(mission, 3, WayPoint.WaypointMode.Destroy, new Vector3(2000f, 0f, 2000f), second));
		}
		wps.Add(MissionWayPoint(mission, wps.Count, WayPoint.WaypointMode.Reach, new Vector3(0f, 0f, -800f), null));
		manager.wayPoints = wps.ToArray();

		switch (n)
		{
			case 4: mission.AddComponent<Mission4>().secondGunship = FlightPart(mission, "AI_UH-1B_second", new Vector3(100f, 0f, -1300f)); break;
			case 5: mission.AddComponent<Mission5>(); break;
			case 6:
				mission.AddComponent<Mission6>();
				// The navigation route: the first point tells the task, the second shows the colored smoke.
				GameObject route = FlightPart(mission, "NavPoints", Vector3.zero);
				GameObject smoke = FlightPart(mission, "ColoredSmoke", new Vector3(0f, 0f, 4000f));
				smoke.SetActive(false);
				GameObject np1 = FlightPart(route, "NP1", new Vector3(0f, 0f, 1500f));
				GameObject np2 = FlightPart(route, "NP2", new Vector3(0f, 0f, 4000f));
				FlightPart(np1, "Briefing", Vector3.zero).AddComponent<TextOnEnable>().texts = new string[] { "Mark the bunkers with colored smoke." };
				FlightPart(np2, "Smoke", Vector3.zero).AddComponent<GOEnableOnEnable>().enableTarget = smoke;
				route.AddComponent<PlayerWaypointController>().waypoints = new Transform[] { np1.transform, np2.transform };
				break;
			case 7: case 8:
				GameObject birdDog = FlightPart(mission, "AI_O-1_BirdDog", new Vector3(0f, 300f, 0f));
				birdDog.layer = 13;
				AI_FixedWing_Aircraft fac = birdDog.AddComponent<AI_FixedWing_Aircraft>();
				fac.charController = birdDog.AddComponent<CharacterController>();
				fac.terrainLayer = 1 << 8;
				fac.followThis_GO_Tag = null;
				fac.moveDirection = new Vector3(0f, 0f, 50f);
				Transform[] groups = new Transform[3];
				for (int i = 0; i < 3; i++) groups[i] = FlightPart(mission, "AI_WP_Group_" + (i + 1), new Vector3(i * 1000f, 300f, 2000f)).transform;
				if (n == 7)
				{
					Mission7 m7 = mission.AddComponent<Mission7>();
					m7.AI_BirdDog = fac; m7.AI_WP_Group_1 = groups[0]; m7.AI_WP_Group_2 = groups[1]; m7.AI_WP_Group_3 = groups[2];
				}
				else
				{
					Mission8 m8 = mission.AddComponent<Mission8>();
					m8.AI_BirdDog = fac; m8.AI_WP_Group_1 = groups[0]; m8.AI_WP_Group_2 = groups[1]; m8.AI_WP_Group_3 = groups[2];
				}
				break;
			case 9:
				mission.AddComponent<Mission9>();
				// The first wave's end brings the second wave; the second's end opens the way home, where the
				// success is counted.
				GameObject wave2 = FlightPart(mission, "Bogies", new Vector3(2000f, 500f, 3000f));
				GameObject rtb = FlightPart(mission, "RTB", new Vector3(0f, 0f, -800f));
				BoxCollider home = rtb.AddComponent<BoxCollider>();
				home.size = new Vector3(200f, 200f, 200f);
				TriggerController win = rtb.AddComponent<TriggerController>();
				win.enableTargetName = win.disableTargetName = "";
				win.triggerCondition = TriggerController.TriggerConditions.Proximity;
				win.missionResult = TriggerController.MissionResult.Success;
				win.nextMissionIndex = 10;
				win.displayTexts = new string[] { "FALCON ONE, welcome home." };
				TriggerController waves = FlightPart(mission, "MiGsDown", Vector3.zero).AddComponent<TriggerController>();
				waves.enableTargetName = waves.disableTargetName = "";
				waves.triggerCondition = TriggerController.TriggerConditions.ObjectCount;
				waves.objectGroup = first;
				waves.enableTarget = wave2;
				waves.displayTexts = new string[] { "Second wave inbound!" };
				TriggerController clear = wave2.AddComponent<TriggerController>();
				clear.enableTargetName = clear.disableTargetName = "";
				clear.triggerCondition = TriggerController.TriggerConditions.ObjectCount;
				clear.objectGroup = second;
				clear.enableTarget = rtb;
				clear.displayTexts = new string[0];
				break;
			case 10:
				mission.AddComponent<Mission10>();
				GameObject rose = FlightPart(mission, "ROSE", new Vector3(0f, 3000f, 0f));
				foreach (string b52 in new string[] { "AI_B-52_lead", "AI_B-52_wing" })
					MissionUnit(rose, b52, new Vector3(b52.EndsWith("lead") ? 0f : 60f, 0f, 0f), 1f).GetComponent<SimDamagablePart>().endMissionWhenDestroyed = true;
				break;
		}
	}

	/// <summary>The dynamic mission "Dyn_Mission": Dyn_MissionController over the primary targets of both sides
	/// (ObjectInfo), two of side 1 and two of side 2.</summary>
	static void DynMission()
	{
		GameObject mission = MissionPrefab("Dyn_Mission", "Danang");
		Dyn_MissionController dyn = mission.AddComponent<Dyn_MissionController>();
		dyn.gameDist = GlobalDist.GameDistribution.USAF;
		dyn.missionObjective = new string[] { "Destroy the enemy's primary targets.", "Protect your own." };
		for (int side = 1; side <= 2; side++)
			foreach (GameObject unit in MissionUnits(mission, "Primary_" + side + "_", new Vector3(0f, 2f, 1000f * side), 2))
			{
				unit.GetComponent<SimDamagablePart>().mySide = side;
				unit.AddComponent<ObjectInfo>().myObjectiveType = side == 1 ? ObjectInfo.ObjectiveType.PrimarySide1 : ObjectInfo.ObjectiveType.PrimarySide2;
			}
	}

	/// <summary>The turn-point course "Competition": the start point, TurnPointManager over three turn points
	/// (100 m trigger boxes) in order, and the competition manager (tag CompetitionManager) that takes the
	/// reports.</summary>
	static void CompetitionCourse()
	{
		GameObject course = MissionPrefab("Competition", "Danang");
		GameObject start = FlightPart(course, "StartPoint", new Vector3(0f, 300f, -500f));
		start.tag = "wpStartPoint";
		TurnPointManager manager = course.AddComponent<TurnPointManager>();
		manager.startPoint = start.transform;
		manager.TurnPoints = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			manager.TurnPoints[i] = FlightPart(course, "TP" + (i + 1), new Vector3(1000f * i, 0f, 1000f));
			BoxCollider box = manager.TurnPoints[i].AddComponent<BoxCollider>();
			box.size = new Vector3(100f, 100f, 100f);
			box.isTrigger = true;
			manager.TurnPoints[i].AddComponent<TurnPoint>();
		}
		GameObject competition = FlightPart(course, "CompetitionManager", Vector3.zero);
		competition.tag = "CompetitionManager";
		competition.AddComponent<PhotonView>();
		CompetitionManagerNET net = competition.AddComponent<CompetitionManagerNET>();
		net.tapRaceStart = FlightPart(competition, "tapRaceStart", Vector3.zero);
	}

	/// <summary>What every player aircraft prefab of `main` carries beside its airframe (its systems, and its cockpit
	/// on them), the view rig and the systems' buttons; the rearming and repair pad of side 1 on the runway, ahead of
	/// the fighters' spawn spot; and on the flight environment the master's spawn server, over the scene's sea
	/// level, that puts an ejected pilot down where he lands (the downed pilot's networked wrapper).</summary>
	static void PlayerAircraftParts()
	{
		Views();
		SystemsUI();
		foreach (string name in playerAircraft)
		{
			GameObject player = (GameObject)Resources.Load(playerPath + name);
			if (player.GetComponent<SimAircraft>().isHeli) HeliSystems(player);
			else JetSystems(player);
			Cockpit(player);
		}
		// The Cobra's loadouts, in the order of its select page: its door gun, or a rocket pod (its weapons' 2).
		LoadoutManager cobra = ((GameObject)Resources.Load(playerPath + "heli_AH-1G_player")).GetComponent<LoadoutManager>();
		WeaponsManager cobraWeapons = Weapons(cobra.gameObject);
		cobra.loadouts = new WeaponsManager[] { cobra.loadouts[0], Loadout(cobraWeapons.gameObject, 2) };
		cobraWeapons.gameObject.SetActive(false);
		// The armed jet's automatic reload, for the rooms of unlimited ammunition.
		((GameObject)Resources.Load(playerPath + armedJetName)).AddComponent<ReloadAuto>();
		// The MiG's polar curve (an entry per 10 km/h): from 900 km/h the drag rises towards Mach 1.
		PolarCurveModifier polar = ((GameObject)Resources.Load(playerPath + "jet_Mig-15bis_player")).AddComponent<PolarCurveModifier>();
		polar.aircraft = polar.GetComponent<SimAircraft>();
		polar.cl_offsets = new float[0];
		polar.cd_offsets = new float[130];
		for (int i = 90; i < polar.cd_offsets.Length; i++) polar.cd_offsets[i] = (i - 90) * 0.002f;

		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		// The pad reaches up to the hull of an aircraft on its wheels (1.75 m); what is fired down the runway passes over it.
		GameObject pad = FlightPart(env, "ReloadPad", new Vector3(0f, 0.5f, -1300f));
		BoxCollider box = pad.AddComponent<BoxCollider>();
		box.size = new Vector3(30f, 2.5f, 40f);
		box.isTrigger = true;
		pad.AddComponent<Reload>();
		FlightPart(env, "SeaLevel", Vector3.zero).tag = "SeaLevel";
		env.AddComponent<MasterGeneralServerNET>();
		// The downed pilot that it spawns (EjectionPilotController's name): its wrapper builds the pilot (DownedPilot) here.
		GameObject downed = Host.Prefab("AI_US_downed_pilot_network");
		downed.AddComponent<PhotonView>();
		StaticObjectManagerNET spawner = downed.AddComponent<StaticObjectManagerNET>();
		spawner.actorPrefab = Host.Prefab("Actors/AI_US_downed_pilot");
		DownedPilot(Vector3.zero).transform.parent = spawner.actorPrefab.transform;
	}

	// ---- Instruments, HUD, cameras and views (issue 13): the cockpit of the player's aircraft and the view rig of
	// `main`.

	public const string spectatorPath = "MainPrefabs/CameraPivots/SpectatorPivot";

	/// <summary>The cockpit of a player aircraft prefab: its fuel system, the instrument panel (g meter with its
	/// sprung weight, climb, fuel, GPS, turn and vario gauges), the flight data readout and the supersonic
	/// effect, the pilot's head that looks around (the cockpit camera's mount point) and the tail camera's
	/// mount point.</summary>
	public static GameObject Cockpit(GameObject aircraftObject)
	{
		SimAircraft aircraft = aircraftObject.GetComponent<SimAircraft>();
		GameObject panel = FlightPart(aircraftObject, "Panel", new Vector3(0f, 0.5f, 4f));
		GameObject seat = FlightPart(aircraftObject, "Seat", new Vector3(0f, 1f, 3f));
		GameObject head = FlightPart(seat, "Head", Vector3.zero);
		FlightPart(head, "CockpitMount", Vector3.zero).tag = "CamMount1";
		FlightPart(aircraftObject, "TailMount", new Vector3(0f, 4f, -25f)).tag = "CamMount2";
		string[] names = { "GWeight", "GNeedle", "VSINeedle", "FuelNeedle", "FlowNeedle", "QuantityNeedle", "Ball", "TurnNeedle", "VarioNeedle" };
		Transform[] parts = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++) parts[i] = FlightPart(panel, names[i], Vector3.zero).transform;
		TextMesh[] texts = new TextMesh[4];
		for (int i = 0; i < texts.Length; i++) texts[i] = FlightPart(panel, "GPSText" + i, Vector3.zero).AddComponent<TextMesh>();

		// A jet's fuel system is its systems' (JetSystems).
		SimFuelConsumption fuel = aircraftObject.GetComponent<SimFuelConsumption>();
		if (fuel == null)
		{
			fuel = aircraftObject.AddComponent<SimFuelConsumption>();
			fuel.aircraftRigid = aircraft.myRigid;
			fuel.simTurbineEngine = aircraftObject.transform.Find("Engine").GetComponent<SimTurbineEngine>();
			fuel.simHeliRotor = aircraftObject.GetComponentInChildren<SimHeliRotor>();
			fuel.dropTankRacks = new GameObject[0];
			fuel.maxIntFuel = 1000f;
			fuel.flowRate_idle_kg_per_hour = 300f;
			// The rotor's flow is its lift (about 970 in the hover) times TSFC, halved: about 300 kg/h.
			fuel.TSFC = 0.6f;
		}

		// The g meter's weight: 1 kg on a spring that sags it 1 m for each g along the panel's down axis.
		Rigidbody weight = parts[0].gameObject.AddComponent<Rigidbody>();
		weight.mass = 1f;
		SpringJoint spring = parts[0].gameObject.AddComponent<SpringJoint>();
		spring.connectedBody = aircraft.myRigid;
		spring.spring = 9.81f;
		Gmeter g = panel.AddComponent<Gmeter>();
		g.tweight = parts[0];
		g.tNeedle = parts[1];
		g.minG = -4f;
		VSI vsi = panel.AddComponent<VSI>();
		vsi.aircraft = aircraft;
		vsi.indicator = parts[2];
		FUEL gauge = panel.AddComponent<FUEL>();
		gauge.fuelCons = fuel;
		gauge.tNeedle = parts[3];
		// The flow and quantity needles turn counter-clockwise over their dials.
		float[] dial = { 0f, 15f, 30f, 45f, 60f, 75f, 90f, 105f, 120f, 135f, 150f };
		FUEL_FLOW flow = panel.AddComponent<FUEL_FLOW>();
		flow.simFuelConsump = fuel;
		flow.objIndicator = parts[4].gameObject;
		flow.UnitPerDash = 1000f;
		flow.dataTable = dial;
		flow.isReverse = true;
		FUEL_QUAN quantity = panel.AddComponent<FUEL_QUAN>();
		quantity.simFuelConsump = fuel;
		quantity.objIndicator = parts[5].gameObject;
		quantity.UnitPerDash = 1000f;
		quantity.dataTable = dial;
		quantity.isReverse = true;
		GPSsimple gps = panel.AddComponent<GPSsimple>();
		gps.aircraft = aircraft;
		gps.turnPoints = new Transform[1];
		gps.textTrack = texts[0];
		gps.textTP = texts[1];
		gps.textDist = texts[2];
		gps.textBrg = texts[3];
		TurnCoordinator turn = panel.AddComponent<TurnCoordinator>();
		turn.aircraft = aircraft;
		turn.tball = parts[6];
		turn.tTurnIndicator = parts[7];
		GameObject varioObject = parts[8].gameObject;
		varioObject.AddComponent<AudioSource>();
		SimVario vario = varioObject.AddComponent<SimVario>();
		vario.myRigid = aircraft.myRigid;
		vario.aircraft = aircraft;
		vario.indicator = parts[8];
		vario.varioMinLift = 0.5f;
		// The g and climb tapes: textures that scroll with the g load and the climb rate.
		Gmeter_TAPE gTape = FlightPart(panel, "GTape", Vector3.zero).AddComponent<Gmeter_TAPE>();
		gTape.gMeter = g;
		gTape.objTape = gTape.gameObject.AddComponent<Renderer>();
		VSI_TAPE vsiTape = FlightPart(panel, "VSITape", Vector3.zero).AddComponent<VSI_TAPE>();
		vsiTape.aircraft = aircraft;
		vsiTape.renTape = vsiTape.gameObject.AddComponent<Renderer>();
		gTape.objTape.material = vsiTape.renTape.material = new Material(Shader.Find("Diffuse"));
		aircraftObject.AddComponent<ShowFlightData>().aircraft = aircraft;
		GameObject boom = FlightPart(aircraftObject, "SonicBoom", Vector3.zero);
		boom.AddComponent<AudioSource>().clip = new AudioClip { length = 3f };
		boom.AddComponent<SuoerSonicEffect>().aircraft = aircraft;

		// A helicopter's autopilot (HeliSystems'); while it flies, tilting the device pans the pilot's view (and the door gunner's).
		if (aircraft.isHeli)
		{
			SimHeliAutoPilot autoPilot = aircraftObject.transform.Find("AutoPilot").GetComponent<SimHeliAutoPilot>();
			seat.AddComponent<CameraMountAccelPan>().heliAutoPilot = autoPilot;
			DoorGun(aircraftObject, autoPilot);
			// Its gunner's aim camera zooms narrower than the other views.
			aircraftObject.AddComponent<OverrideDefaultFOV>();
		}
		else
		{
			// A jet's autopilot, whose pitch and bank commands the HUD's bars show while it flies.
			SimPlaneAutoPilot autoPilot = aircraftObject.transform.Find("AutoPilot").GetComponent<SimPlaneAutoPilot>();
			SimHUDPitchBank_bar_controller bars = panel.AddComponent<SimHUDPitchBank_bar_controller>();
			bars.planeAutoPilot = autoPilot;
			bars.tPitchBar = FlightPart(panel, "PitchBar", Vector3.zero).transform;
			bars.tBankBar = FlightPart(panel, "BankBar", Vector3.zero).transform;
			bars.tPitchBar.gameObject.AddComponent<Renderer>();
			bars.tBankBar.gameObject.AddComponent<Renderer>();
		}
		head.AddComponent<CameraMountZoomPan>();
		head.AddComponent<CameraMountBodyMove>().simLandingGear = aircraft.simLandingGear;
		return aircraftObject;
	}

	/// <summary>The view rig of `main`. The world cameras are the cockpit camera (0), the gunner's aim camera (1) and the
	/// tail camera (2), each tagged as the main camera while it is on, zooming and shaking; the cockpit, aim and tail
	/// cameras ride mounts that follow their mount points; the tail camera carries the outside screen's camera;
	/// the cine camera's pivot follows the aircraft and looks at it. The in-flight panel gets the view and
	/// zoom-pan buttons, the head-look pad and the outside screen's display; the scene gets the black-out
	/// screen, the HUD, the home waypoint and the spectator's camera pivot for the pause menu.</summary>
	public static void Views()
	{
		GameObject cams = GameObject.FindGameObjectWithTag("CamManager");
		CameraManager manager = cams.GetComponent<CameraManager>();
		CameraController chase = manager.cameraControllers[0], cockpit = manager.cameraControllers[1], tower = manager.cameraControllers[2];
		cams.SetActive(false);
		manager.cameraControllers = new CameraController[] { cockpit, tower, chase };
		chase.name = "cameraTail";
		tower.name = "cameraAim";
		ViewMount(cams, cockpit, "CamMount1", false);
		ViewMount(cams, chase, "CamMount2", true);
		ViewMount(cams, tower, "CamMount3", false);
		GameObject cinePivot = ViewMount(cams, manager.cineviewController, null, false);
		cinePivot.AddComponent<CameraMountZoomPan>();
		SmoothFollowCS follow = cinePivot.AddComponent<SmoothFollowCS>();
		follow.targetTag = "Player";
		manager.cineviewController.transform.parent = FlightPart(cinePivot, "CineArm", new Vector3(0f, 3f, -20f)).transform;
		ViewModeController mode = cinePivot.AddComponent<ViewModeController>();
		mode.tCamera = manager.cineviewController.transform;
		mode.smoothFollow = follow;
		GameObject outside = FlightPart(chase.gameObject, "cameraOutside", Vector3.zero);
		outside.AddComponent<Camera>();
		outside.AddComponent<OUTSIDE_SCR_control>().auto_off_If_Inside = false;

		GameObject inFlight = GameObject.Find("InFlightPanel");
		inFlight.SetActive(false);
		FlightButton(inFlight, "tapView", new Vector2(0.9f, 0.2f), Vector3.one, cams);
		FlightButton(inFlight, "tapZoomPan", new Vector2(0.9f, 0f), Vector3.one, cams);
		GameObject pad = FlightButton(inFlight, "ZoomPanPad", new Vector2(0.4f, 0f), new Vector3(4f, 4f, 0.2f), null);
		pad.tag = "uiZoomPanPad";
		TouchReceiver padReceiver = pad.GetComponent<TouchReceiver>();
		padReceiver.allowTap = false;
		padReceiver.allowDrag = true;
		padReceiver.autoCenter = true;
		padReceiver.travelLimitMin = new Vector2(-2f, -2f);
		padReceiver.travelLimitMax = new Vector2(2f, 2f);
		TouchReceiverZoomPanExtension zoomPan = pad.AddComponent<TouchReceiverZoomPanExtension>();
		zoomPan.touchInput = GameObject.FindGameObjectWithTag("UICamera").GetComponent<TouchInput>();
		zoomPan.touchPanel = padReceiver;
		FlightPart(inFlight, "displayRWR", new Vector3(-7f, 4f, 0f)).AddComponent<Renderer>();
		// The spectator's buttons and readouts, hidden until a spectator takes them, at its UI camera place (4).
		string[] spectatorUI = { "uiControlViewAircraft", "uiControlViewGround", "uiDisplayALT", "uiDisplayCamHDG" };
		GameObject spectatorPanel = FlightPart(inFlight, "SpectatorPanel", new Vector3(60f, 0f, 0f));
		for (int i = 0; i < spectatorUI.Length; i++)
		{
			GameObject part = i < 2 ? FlightButton(spectatorPanel, spectatorUI[i].Replace("uiControl", "tap"), new Vector2(-0.9f, 0.2f - 0.4f * i), Vector3.one, null)
				: FlightPart(spectatorPanel, spectatorUI[i], new Vector3(0f, 6f - i, 0f));
			part.tag = spectatorUI[i];
			if (i >= 2) part.AddComponent<TextMesh>();
			part.AddComponent<Renderer>().enabled = false;
		}
		inFlight.GetComponent<PausePanelScript>().Spectator_CameraPivot_prefab = SpectatorPrefab();

		GameObject blackOut = FlightPart(cams, "BlackOut", Vector3.zero);
		blackOut.AddComponent<AudioSource>();
		BlackOutRedOutController black = blackOut.AddComponent<BlackOutRedOutController>();
		black.renderer = blackOut.AddComponent<Renderer>();
		black.renderer.material = new Material(Shader.Find("Transparent/Diffuse"));
		black.renderer1 = FlightPart(blackOut, "BlackOutEdge", Vector3.zero).AddComponent<Renderer>();

		// The HUD of each side: it waits, off, for the network settings (or the offline room) to start it.
		// The survival mode's manager stands on the flight environment itself.
		GameObject env = GameObject.FindGameObjectWithTag("FlightEnvironment");
		GameObject net = GameObject.Find("GameManagerNET_" + Global.onlineMode) ?? env;
		net.SetActive(false);
		GameObject sync = FlightPart(net, "GameNetworkSettingSync", Vector3.zero);
		sync.AddComponent<PhotonView>();
		sync.AddComponent<GameNetworkSettingSync>();
		for (int side = 1; side <= 2; side++)
		{
			GameObject hud = FlightPart(sync, "HUD_side" + side, Vector3.zero);
			hud.AddComponent<GameSideInitial>().mySide = side;
			HUDHightLightScript markers = FlightPart(hud, "Markers", Vector3.zero).AddComponent<HUDHightLightScript>();
			markers.layerMask = (1 << airLayer) | (1 << groundLayer);
			markers.objectTag = "ShowAll";
			markers.updateTime = 0.5f;
			markers.cacheTargetColliders = new Collider[0];
		}
		FlightPart(env, "wpHome", new Vector3(3000f, 0f, -1400f)).tag = "wpHome";

		cams.SetActive(true);
		inFlight.SetActive(true);
		net.SetActive(true);
	}

	// A world camera's mount: a parent that follows the tagged mount point (when a tag is given), with the camera
	// under it, zooming and shaking, and tagged as the main camera.
	static GameObject ViewMount(GameObject cams, CameraController camera, string mountPointTag, bool delayMode)
	{
		GameObject mount = FlightPart(cams, camera.name + "Mount", Vector3.zero);
		camera.transform.parent = mount.transform;
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<CameraZoomController>();
		camera.gameObject.AddComponent<cameraShaking>().maxMagnitude = 0.02f;
		if (mountPointTag == null) return mount;
		CameraMountScript script = mount.AddComponent<CameraMountScript>();
		script.mountPointTag = mountPointTag;
		script.delayMode = delayMode;
		return mount;
	}

	/// <summary>The spectator's camera pivot (the pause menu's spectator view): it follows an aircraft or a ground
	/// unit, the view buttons step through them, and it carries the tail camera's mount point, which the tail
	/// camera's mount finds once the player's aircraft is gone.</summary>
	public static GameObject SpectatorPrefab()
	{
		GameObject pivot = Host.Prefab(spectatorPath);
		pivot.tag = "CamPivot2";
		GameObject pan = FlightPart(pivot, "SpectatorPan", Vector3.zero);
		FlightPart(pan, "SpectatorMount", new Vector3(0f, 5f, -30f)).tag = "CamMount2";
		SmoothFollowCS follow = pivot.AddComponent<SmoothFollowCS>();
		follow.targetTag = "Aircraft";
		SpectatorController spectator = pivot.AddComponent<SpectatorController>();
		spectator.gameDist = GlobalDist.gameDist;
		spectator.smoothFollow = follow;
		spectator.mountZoomPan = pan.AddComponent<CameraMountZoomPan>();
		return pivot;
	}

	/// <summary>A fly-by: WaypointCam's points (the holder at `at`, its children at `points`, world places) and a
	/// camera with FlyCam at the origin that flies through them.</summary>
	public static FlyCam FlyBy(Vector3 at, Vector3[] points)
	{
		GameObject path = new GameObject("Waypoints");
		path.SetActive(false);
		path.transform.position = at;
		for (int i = 0; i < points.Length; i++) FlightPart(path, "Waypoint" + i, Vector3.zero).transform.position = points[i];
		path.AddComponent<WaypointCam>();
		path.SetActive(true);
		GameObject cam = new GameObject("FlyByCamera");
		cam.AddComponent<Camera>();
		return cam.AddComponent<FlyCam>();
	}

	// ---- Aircraft systems (issue 11): the system buttons of the flight UI, the systems on the player aircraft
	// prefabs, a carrier and a glider winch.

	/// <summary>The in-flight panel's hook button, the two ejection handles (pulled down), the
	/// health and fuel texts.</summary>
	public static void SystemsUI()
	{
		GameObject inFlight = GameObject.Find("InFlightPanel");
		string[] names = { "tapHook", "tapEject1", "tapEject2" };
		string[] tags = { "uiControlHook", "uiControlEject", "uiControlEject" };
		// Beside the weapons' column (0.5 across) and the radar's (-0.4), which Armory puts on the same panel.
		Vector2[] places = { new Vector2(0.7f, 0.1f), new Vector2(-0.6f, 0.2f), new Vector2(-0.2f, 0.2f) };
		for (int i = 0; i < names.Length; i++)
		{
			GameObject button = FlightButton(inFlight, names[i], places[i], Vector3.one, null);
			button.tag = tags[i];
			button.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
			if (i < 1) continue;
			TouchReceiver handle = button.GetComponent<TouchReceiver>();
			handle.allowDrag = true;
			handle.DragXAxisAllow = false;
			handle.travelLimitMin = new Vector2(0f, -1f);
			handle.travelLimitMax = new Vector2(0f, 0f);
		}
		GameObject health = FlightPart(inFlight, "txtHealth", new Vector3(5.5f, -1f, 0f));
		health.tag = "uiDisplayHealth";
		health.AddComponent<TextMesh>();
		GameObject fuel = FlightPart(inFlight, "txtFuel", new Vector3(5.5f, -2f, 0f));
		fuel.AddComponent<TextMesh>();
		fuel.AddComponent<Renderer>();
	}

	/// <summary>The jet's systems: fuel with a drop tank, exhaust temperature, flaps, wheel brakes, canopy, air
	/// brake and spoilers, the autopilot with its terrain-following radar, the arresting hook, the catapult data, damage
	/// with its display, and the ejection seat. The hull collider on the aircraft itself is what the catapult,
	/// the reload pad and the landing zone see.</summary>
	public static void JetSystems(GameObject jet)
	{
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		SimAircraftControl control = jet.GetComponent<SimAircraftControl>();
		AnimationMixer mixer = jet.GetComponent<AnimationMixer>();
		Rigidbody body = aircraft.myRigid;
		GameObject engine = jet.transform.Find("Engine").gameObject;
		SimTurbineEngine turbine = engine.GetComponent<SimTurbineEngine>();
		jet.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 16f);
		Animation clips = jet.GetComponent<Animation>();
		// The moving parts' clips hold at their ends, where AnimationMixer parks them.
		foreach (string clip in new string[] { "flaps", "hook", "airbrakes", "spoilers", "canopy" })
			clips.AddClip(Clip(1f), clip);
		mixer.hasFlaps = mixer.hasHook = mixer.hasAirbrakes = mixer.hasSpoilers = mixer.hasCanopy = true;

		SimFuelConsumption fuel = jet.AddComponent<SimFuelConsumption>();
		fuel.simJetThrust = engine.GetComponent<SimJetThrust>();
		fuel.simTurbineEngine = turbine;
		fuel.aircraftRigid = body;
		fuel.flowRate_idle_kg_per_hour = 600f;
		GameObject rack = FlightPart(jet, "DropTankRack", new Vector3(0f, -1f, 0f));
		FlightPart(rack, "DropTank", Vector3.zero).AddComponent<SimFuelDropTank>();
		fuel.dropTankRacks = new GameObject[] { rack };
		SimEngineExhaustTemp exhaust = engine.AddComponent<SimEngineExhaustTemp>();
		exhaust.simAircraft = aircraft;
		exhaust.turbineEngine = turbine;

		SimFlaps flaps = jet.AddComponent<SimFlaps>();
		flaps.aircraft = aircraft;
		flaps.animationMixer = mixer;
		flaps.airfoils = new SimAirfoil[] { control.ailLeft, control.ailRight };
		// Flaps whose drag the thrust carries on the take-off roll; they start down.
		flaps.flapsConstant = 0.05f;
		control.ailLeft.flap_constant = control.ailRight.flap_constant = flaps.flapsConstant;
		flaps.flapsSoundSource = jet.AddComponent<AudioSource>();
		flaps.flapsUpClip = new AudioClip { length = 1f };
		flaps.flapsDownClip = new AudioClip { length = 3f };
		foreach (WheelCollider wc in jet.GetComponentsInChildren<WheelCollider>())
		{
			WheelBrake brake = wc.gameObject.AddComponent<WheelBrake>();
			brake.wc = wc;
			brake.aircraft = aircraft;
			brake.aircraftControl = control;
			brake.maxBrakeTorque = 20000f;
		}
		SimAutoAirBrake airbrake = jet.AddComponent<SimAutoAirBrake>();
		airbrake.animationMixer = mixer;
		airbrake.aircraftControl = control;
		airbrake.aircraft = aircraft;
		airbrake.airspdMinActivate = 250f;
		airbrake.airspdMinDeactivate = 230f;
		aircraft.simAutoAirbrake = airbrake;
		SimAutoCanopy canopy = jet.AddComponent<SimAutoCanopy>();
		canopy.aniMixer = mixer;
		canopy.acf = aircraft;
		canopy.wingLoads = new GameObject[] { FlightPart(jet, "WingLoads", Vector3.zero) };
		SimAutoSpoilers spoilers = jet.AddComponent<SimAutoSpoilers>();
		spoilers.animationMixer = mixer;
		spoilers.aircraftControl = control;
		spoilers.airfoils = new SimAirfoil[] { control.ailLeft, control.ailRight };

		SimPlaneAutoPilot autoPilot = jet.transform.Find("AutoPilot").GetComponent<SimPlaneAutoPilot>();
		// Pitch gains for this airframe's strong elevator: with the defaults the altitude swings by hundreds of metres.
		autoPilot.gainPitch = 0.005f;
		autoPilot.gainPitchDamper = 5f;
		autoPilot.limitStickControl = 0.3f;
		GameObject radar = FlightPart(jet, "TFR", new Vector3(0f, 0f, 8f));
		TFR_Display tfr = radar.AddComponent<TFR_Display>();
		tfr.aircraftRig = body;
		tfr.scanAngles = new float[] { 0f, 5f, 10f, 20f };
		tfr.TFR_Display_Curve_Nodes = new Transform[4];
		for (int i = 0; i < 4; i++) tfr.TFR_Display_Curve_Nodes[i] = FlightPart(radar, "CurveNode" + i, new Vector3(i * 0.1f, 0f, 0f)).transform;
		tfr.TFR_Element_Renderer = FlightPart(radar, "TFR_Element", Vector3.zero);
		tfr.radarReflectLayerMask = 1 << 8;
		autoPilot.TFR_Radar = tfr;

		GameObject hook = FlightPart(jet, "Hook", new Vector3(0f, -1.6f, -7f));
		hook.tag = "PlayerHook";
		BoxCollider hookBox = hook.AddComponent<BoxCollider>();
		hookBox.size = new Vector3(0.5f, 0.5f, 1f);
		hookBox.isTrigger = true;
		SimAircraftHookControl hookControl = hook.AddComponent<SimAircraftHookControl>();
		hookControl.animationMixer = mixer;
		hookControl.hookDown = false;
		SimArresterHook arrester = hook.AddComponent<SimArresterHook>();
		arrester.aircraftRig = body;
		arrester.tHookTop = FlightPart(hook, "HookTop", new Vector3(0f, 0.3f, 0.5f)).transform;
		arrester.hookController = hookControl;
		jet.AddComponent<SimCatapultData>().launchForce = 300000f;
		GameObject cockpit = FlightPart(jet, "CockpitSound", new Vector3(0f, 0.5f, 3f));
		AudioSource catapultSound = cockpit.AddComponent<AudioSource>();
		catapultSound.clip = new AudioClip();
		catapultSound.clip.length = 3f;
		catapultSound.playOnAwake = false;
		cockpit.AddComponent<CatapultCockpitSoundPlayer>();

		// The damage model that MissionParts put on the player aircraft when `main` loaded, if it did: one per aircraft.
		SimDamagablePart damage = jet.GetComponent<SimDamagablePart>();
		if (damage == null) damage = jet.AddComponent<SimDamagablePart>();
		damage.unitType = GlobalPilotProfile.UnitType.AIR;
		SimPlaneDamage planeDamage = jet.AddComponent<SimPlaneDamage>();
		planeDamage.simDamagable = damage;
		planeDamage.smokeFlames = new GameObject[0];
		planeDamage.LeftWings = new GameObject[] { control.ailLeft.gameObject };
		planeDamage.RightWings = new GameObject[] { control.ailRight.gameObject };
		planeDamage.Engines = new GameObject[] { engine };
		planeDamage.Elevators = new GameObject[] { control.eleLeft.gameObject };
		jet.AddComponent<SimDamageDisplay>().damagablePart = damage;
		jet.AddComponent<SimDamagePartBlowUp>().ruin_prefab = RuinPrefab("jet_ruin");

		EjectionSeatManager seat = FlightPart(jet, "EjectionSeat", new Vector3(0f, 0.5f, 3f)).AddComponent<EjectionSeatManager>();
		seat.aircraftControl = control;
		seat.platformRigid = body;
		seat.gos_to_disable = new GameObject[0];
		seat.prefab_ejection_seat = EjectionSeatPrefab("ejection_seat");
	}

	/// <summary>What is left of a destroyed aircraft: the hull, breaking into its two wing (or stub-wing) fragments.</summary>
	public static GameObject RuinPrefab(string name)
	{
		GameObject ruin = Host.Prefab("MainPrefabs/Ruins/" + name);
		ruin.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 16f);
		ruin.AddComponent<Rigidbody>().mass = 8000f;
		RuinedScript ruined = ruin.AddComponent<RuinedScript>();
		ruined.CameraPivot_prefabs = new GameObject[0];
		ruined.waterSplash = Host.Prefab("MainPrefabs/Effects/water_splash");
		ruined.goParts = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			ruined.goParts[i] = FlightPart(ruin, "Wing" + i, new Vector3(i == 0 ? -3f : 3f, 0f, 0f));
			ruined.goParts[i].AddComponent<BoxCollider>().size = new Vector3(5f, 0.3f, 3f);
			FragmentScript fragment = ruined.goParts[i].AddComponent<FragmentScript>();
			fragment.CameraPivot_prefabs = new GameObject[0];
			fragment.waterSplash = ruined.waterSplash;
		}
		return ruin;
	}

	/// <summary>An ejection seat with its pilot: the seat, the seated pilot and the pilot under the open chute.</summary>
	public static GameObject EjectionSeatPrefab(string name)
	{
		GameObject seat = Host.Prefab("MainPrefabs/Pilots/" + name);
		seat.AddComponent<BoxCollider>().size = new Vector3(1f, 1.5f, 1f);
		EjectionPilotController pilot = seat.AddComponent<EjectionPilotController>();
		pilot.tCG = FlightPart(seat, "CG", Vector3.zero).transform;
		pilot.goSeat = FlightPart(seat, "Seat", Vector3.zero);
		pilot.go_1_PilotSeated = FlightPart(seat, "PilotSeated", Vector3.zero);
		pilot.go_2_ChuteOpen = FlightPart(seat, "ChuteOpen", new Vector3(0f, 5f, 0f));
		return seat;
	}

	/// <summary>The helicopter's systems: the hover autopilot, the rotor dust below it, and damage (the main
	/// rotor and the engine are its parts that fail) with its display and its ruin.</summary>
	public static void HeliSystems(GameObject heli)
	{
		SimAircraft aircraft = heli.GetComponent<SimAircraft>();
		SimAircraftControl control = heli.GetComponent<SimAircraftControl>();
		SimHeliRotor rotor = heli.GetComponentInChildren<SimHeliRotor>();
		SimHeliAutoPilot autoPilot = FlightPart(heli, "AutoPilot", Vector3.zero).AddComponent<SimHeliAutoPilot>();
		autoPilot.simAircraft = aircraft;
		autoPilot.simAircraftControl = control;
		SimRotorDust dust = FlightPart(heli, "RotorDust", Vector3.zero).AddComponent<SimRotorDust>();
		dust.control = control;
		dust.terrainMask = 1 << 8;
		dust.peDustParticle = FlightPart(dust.gameObject, "Dust", Vector3.zero).AddComponent<ParticleEmitter>();
		// The main rotor's disc: what it strikes wrecks the helicopter (RotorCollision).
		BoxCollider disc = FlightPart(rotor.gameObject, "RotorDisc", Vector3.zero).AddComponent<BoxCollider>();
		disc.size = new Vector3(14f, 0.3f, 14f);
		disc.isTrigger = true;
		disc.gameObject.AddComponent<RotorCollision>();

		SimDamagablePart damage = heli.GetComponent<SimDamagablePart>();
		if (damage == null) damage = heli.AddComponent<SimDamagablePart>();
		damage.unitType = GlobalPilotProfile.UnitType.AIR;
		SimHeliDamage heliDamage = heli.AddComponent<SimHeliDamage>();
		heliDamage.simDamagable = damage;
		heliDamage.smokeFlames = new GameObject[0];
		heliDamage.rotors = new GameObject[] { rotor.gameObject };
		heliDamage.engines = new GameObject[] { rotor.heliEngine.gameObject };
		heli.AddComponent<SimDamageDisplay>().damagablePart = damage;
		heli.AddComponent<SimDamagePartBlowUp>().ruin_prefab = RuinPrefab("heli_ruin");
	}

	static AnimationClip Clip(float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.length = length;
		clip.wrapMode = WrapMode.ClampForever;
		return clip;
	}

	/// <summary>A carrier whose bow is its local -z, under the flight environment (whose room relay passes the
	/// catapult's and crew's messages): the hull (a rigid body afloat, without gravity; SimCarrierMovement drives
	/// it when under way), the deck on the ground layer, the wave and blast-door clips, a bow catapult with its
	/// blocker, puller and shooter, two arresting wires astern with their crewman and the landing zone, the
	/// catcher under the deck, and the take-off spots "Catapult" and "Recovery". The chat shows the deck's calls.</summary>
	public static GameObject Carrier(Vector3 position, float heading, bool underWay)
	{
		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		GameObject carrier = new GameObject("Carrier");
		carrier.SetActive(false);
		carrier.transform.parent = env.transform;
		carrier.transform.position = position;
		Rigidbody hull = carrier.AddComponent<Rigidbody>();
		hull.mass = 1000000f;
		hull.drag = 0.05f;
		hull.angularDrag = 100f;
		hull.useGravity = false;
		if (underWay) carrier.AddComponent<SimCarrierMovement>();
		Animation clips = carrier.AddComponent<Animation>();
		AnimationClip wave = Clip(10f);
		wave.wrapMode = WrapMode.Loop;
		clips.AddClip(wave, "wave");
		clips.AddClip(Clip(1f), "blast_door_3");
		clips.AddClip(Clip(1f), "blast_door_4");
		SimCarrierAniMixer mixer = carrier.AddComponent<SimCarrierAniMixer>();
		GameObject deck = FlightPart(carrier, "Deck", new Vector3(0f, 20f, 0f));
		deck.layer = 8;
		deck.tag = "PavedSurface";
		deck.AddComponent<BoxCollider>().size = new Vector3(40f, 2f, 300f);
		GameObject catcher = FlightPart(carrier, "Catcher", new Vector3(0f, 5f, 0f));
		BoxCollider catcherBox = catcher.AddComponent<BoxCollider>();
		catcherBox.size = new Vector3(40f, 10f, 300f);
		catcherBox.isTrigger = true;
		catcherBox.enabled = false;
		catcher.AddComponent<CatcherCollider>();

		GameObject cat = FlightPart(carrier, "Catapult3", new Vector3(8f, 21f, -60f));
		cat.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		BoxCollider catBox = cat.AddComponent<BoxCollider>();
		catBox.size = new Vector3(6f, 4f, 12f);
		catBox.center = new Vector3(0f, 2f, 0f);
		catBox.isTrigger = true;
		AudioSource launchSound = cat.AddComponent<AudioSource>();
		launchSound.clip = new AudioClip();
		launchSound.clip.length = 3f;
		launchSound.playOnAwake = false;
		SimCatapult catapult = cat.AddComponent<SimCatapult>();
		catapult.catID = 3;
		catapult.rigShip = hull;
		catapult.carrierAnimationMixer = mixer;
		catapult.blocker = FlightPart(cat, "Blocker", new Vector3(0f, 2f, 9.7f));
		catapult.blocker.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 0.5f);
		catapult.tPuller = FlightPart(carrier, "Puller", new Vector3(8f, 23f, -140f)).transform;
		GameObject spot = FlightPart(carrier, "spawnSpot_Catapult_fighter_1", new Vector3(8f, 26f, -60f));
		spot.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		AnimationClip[] crew;
		SimCrewManShooter shooter = CrewMan(carrier, "Shooter", new Vector3(20f, 21f, -60f), out crew).AddComponent<SimCrewManShooter>();
		shooter.catapult = catapult;
		shooter.shooterID = 3;
		shooter.clipIdle = crew[0];
		shooter.clipForward = crew[1];
		shooter.clipStop = crew[2];
		shooter.clipMaxPower = crew[3];
		shooter.clipLaunch = crew[4];

		SimArresterWire[] wires = new SimArresterWire[2];
		for (int i = 0; i < wires.Length; i++)
		{
			GameObject w = FlightPart(carrier, "Wire" + (i + 1), new Vector3(0f, 21.3f, 60f + 10f * i));
			BoxCollider wireBox = w.AddComponent<BoxCollider>();
			wireBox.size = new Vector3(30f, 0.6f, 0.6f);
			wireBox.isTrigger = true;
			AudioSource catchSound = w.AddComponent<AudioSource>();
			catchSound.clip = launchSound.clip;
			catchSound.playOnAwake = false;
			wires[i] = w.AddComponent<SimArresterWire>();
			wires[i].tLeftMail = FlightPart(w, "NailLeft", new Vector3(-15f, 0f, 0f)).transform;
			wires[i].tRightNail = FlightPart(w, "NailRight", new Vector3(15f, 0f, 0f)).transform;
			wires[i].wireRenderer1 = FlightPart(w, "Line1", Vector3.zero).AddComponent<LineRenderer>();
			wires[i].wireRenderer2 = FlightPart(w, "Line2", Vector3.zero).AddComponent<LineRenderer>();
		}
		SimCrewmanArrester arrester = CrewMan(carrier, "Arrester", new Vector3(22f, 21f, 40f), out crew).AddComponent<SimCrewmanArrester>();
		arrester.wires = wires;
		arrester.clipIdle = crew[0];
		arrester.clipForward = crew[1];
		arrester.clipStop = crew[2];
		arrester.clipLeft = crew[5];
		GameObject zone = FlightPart(carrier, "LandingZone", new Vector3(0f, 26f, 80f));
		BoxCollider zoneBox = zone.AddComponent<BoxCollider>();
		zoneBox.size = new Vector3(40f, 10f, 140f);
		zoneBox.isTrigger = true;
		zone.AddComponent<SimArresterLandingZone>().eventMsgReceivers = new GameObject[] { arrester.gameObject };
		GameObject recovery = FlightPart(carrier, "spawnSpot_Recovery_fighter_1", new Vector3(0f, 26f, 140f));
		recovery.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		spot.tag = recovery.tag = "spawnSpot";

		env.GetComponentInChildren<ChatBraretia>().audio.clip = launchSound.clip;
		carrier.transform.eulerAngles = new Vector3(0f, heading, 0f);
		carrier.SetActive(true);
		return carrier;
	}

	// A deck crewman: his legacy animation holds his clips (idle, forward, stop, max power, launch, left).
	static GameObject CrewMan(GameObject carrier, string name, Vector3 localPosition, out AnimationClip[] clips)
	{
		GameObject man = FlightPart(carrier, name, localPosition);
		Animation animation = man.AddComponent<Animation>();
		string[] names = { "idle", "forward", "stop", "maxpower", "launch", "left" };
		clips = new AnimationClip[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			clips[i] = Clip(2f);
			clips[i].name = names[i];
			clips[i].wrapMode = WrapMode.Loop;
			animation.AddClip(clips[i], names[i]);
		}
		animation.clip = clips[0];
		return man;
	}

	/// <summary>A winch launch on the runway: a glider (the jet's airframe with its engine off, standing in the
	/// scene, its tow hook under the nose) and the winch 1000 m ahead on the flight environment; the in-flight
	/// panel's ready-for-takeoff button starts the tow and the hook button releases the line.</summary>
	public static SimWinchLaunch WinchLaunch()
	{
		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		GameObject prefab = JetPrefab("glider");
		prefab.GetComponentInChildren<SimTurbineEngine>().engineON = false;
		FlightPart(prefab, "TowHook", new Vector3(0f, -1f, 6f));
		GameObject glider = (GameObject)Object.Instantiate(prefab, new Vector3(0f, 5f, -1200f), Quaternion.identity);
		GameObject winchObject = FlightPart(env, "Winch", new Vector3(0f, 1f, -200f));
		winchObject.SetActive(false);
		SimWinchLaunch winch = winchObject.AddComponent<SimWinchLaunch>();
		winch.glider = glider.rigidbody;
		winch.winchHook = glider.transform.Find("TowHook");
		winch.powerFactor = 60000f;
		winchObject.SetActive(true);
		GameObject inFlight = GameObject.Find("InFlightPanel");
		FlightButton(inFlight, "tapReadyForTakeoff", new Vector2(-0.4f, 0.6f), Vector3.one, inFlight);
		return winch;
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
			GameObject tap = FlightButton(inFlight, taps[i], new Vector2(i < 4 ? 0.5f : -0.4f, i < 4 ? 0.4f - 0.3f * i : 1.6f - 0.3f * i), Vector3.one, null);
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
		bullet.AddComponent<TimedDestroy>().timeOut = 4f;
		GameObject missile = Ordnance("AIM-9", 1f, 85f);
		missile.rigidbody.useGravity = false;
		SimHeatSeekMissile seeker = missile.AddComponent<SimHeatSeekMissile>();
		seeker.trailRender = FlightPart(missile, "Trail", Vector3.zero);
		seeker.tLooker = FlightPart(missile, "Looker", Vector3.zero).transform;
		seeker.Explosion_prefab = splash;
		SimRWRTrans warner = missile.AddComponent<SimRWRTrans>();
		warner.simHeatSeek = seeker;
		warner.isPlayerRadar = true;
		SimRocket rocket = Ordnance("Rocket", 0.5f, 20f).AddComponent<SimRocket>();
		rocket.ExplosionPrefab = splash;
		rocket.damageRadius = 20f;
		rocket.rigidbody.useGravity = false;
		SimRocketEngine motor = FlightPart(rocket.gameObject, "Motor", Vector3.zero).AddComponent<SimRocketEngine>();
		motor.mainObject = rocket.gameObject;
		motor.duration = 0.5f;
		SimBomb bomb = Ordnance("Mk82", 0.5f, 227f).AddComponent<SimBomb>();
		bomb.Explosion_prefab = splash;
		bomb.damageRadius = 50f;
		GameObject guided = Ordnance("GBU-8", 0.5f, 1000f);
		guided.AddComponent<SimTVGuided>();
		guided.AddComponent<SimBomb>().Explosion_prefab = splash;
		guided.GetComponent<SimBomb>().damageRadius = 50f;

		ArmJet(JetPrefab(armedJetName));
		NetworkPrefab(armedJetName);
		// The jets that the aircraft select offers, with a loadout per armament of their pages, in their order: of the
		// weapons 0 the gun (the MIG-21's gun pod), 1 the heat seekers, 3 the bombs.
		ArmJet((GameObject)Resources.Load(playerPath + "jet_F100D_player"), new[] { 0 }, new[] { 0, 1 }, new[] { 0, 3 });
		ArmJet((GameObject)Resources.Load(playerPath + "jet_MIG21_player"), new[] { 1 }, new[] { 0 });
		ArmJet((GameObject)Resources.Load(playerPath + "jet_Mig-15bis_player"), new[] { 0 });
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

	/// <summary>An aircraft's weapons: their manager with 0 the gun, 1 two heat seekers on hangers (each warns its target
	/// at launch), 2 a rocket pod (each rocket's motor burns half a second),
	/// 3 two bombs on hangers that can be jettisoned.</summary>
	static WeaponsManager Weapons(GameObject jet)
	{
		Rigidbody body = jet.rigidbody;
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
		gunShoot.fullLoad = gunShoot.count = 200;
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
		return manager;
	}

	/// <summary>Arms a jet: its weapons (Weapons);
	/// the radar with the heat-seek tone, range displays, bullet lead and gunsights, the fire-control radar
	/// screen with its range, mode and auto-lock, the ground map, and the radar warning receiver.</summary>
	public static GameObject ArmJet(GameObject jet, params int[][] picked)
	{
		Rigidbody body = jet.rigidbody;
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		WeaponsManager manager = Weapons(jet);
		GameObject weapons = manager.gameObject, seekers = manager.Weapons[1];
		// The loadouts that the aircraft select offers (Global.loadoutConfigID): one of the picked weapons each, the
		// weapons above then off; else 0 all the weapons above, 1 the gun and heat seekers, 2 the gun and bombs.
		WeaponsManager[] loadouts = picked.Length > 0 ? System.Array.ConvertAll(picked, p => Loadout(weapons, p)) : new[] { manager, Loadout(weapons, 0, 1), Loadout(weapons, 0, 3) };
		jet.AddComponent<LoadoutManager>().loadouts = loadouts;
		weapons.SetActive(picked.Length == 0);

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
		// The other heat seekers: the loadouts' that carry them.
		seekTone.heatSeekMissiles2 = System.Array.FindAll(System.Array.ConvertAll(loadouts, l => l.transform.Find("Sidewinders").gameObject), s => s != seekers && s.activeSelf);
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
		fire.missilePod_more = seekTone.heatSeekMissiles2;
		fire.isAllowToggleLock = false;
		// The screen's half size in the housing's units: a blip's sphere (radius 0.5, a unit blip) covers a sixth of it.
		fire.radarDisplayLimitX = fire.radarDisplayLimitY = 3f;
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

	// A loadout beside the jet's weapons: their copy (made while they are inactive, so that it starts with the jet
	// that is instantiated) that carries only the picked ones.
	static WeaponsManager Loadout(GameObject weapons, params int[] picked)
	{
		weapons.SetActive(false);
		GameObject copy = (GameObject)Object.Instantiate(weapons);
		weapons.SetActive(true);
		copy.transform.parent = weapons.transform.parent;
		copy.SetActive(true);
		WeaponsManager manager = copy.GetComponent<WeaponsManager>();
		GameObject[] all = manager.Weapons;
		manager.Weapons = System.Array.ConvertAll(picked, i => all[i]);
		foreach (GameObject w in all) w.SetActive(System.Array.IndexOf(manager.Weapons, w) >= 0);
		return manager;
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

	/// <summary>The door gun on the right of a player helicopter: while its autopilot holds and the gunner looks
	/// through the aim camera `cameraAim` (camera 1 of the view rig, riding the gunner's mount, CamMount3), the mount
	/// pans by the controls, the turret controller points the gun at what the mount sees and the gun's AI gunner
	/// (which otherwise turns it to ground targets) rests; the mount's zoom-pan takes the view back when the gunner hands the gun back. The tail view's gunsight
	/// (GunsightController) keeps its HUD camera on the gun's aim point, and the reticle's diamond spins. The gun
	/// fires bullets; it is the helicopter's loadout (LoadoutManager).</summary>
	public static GunTurretController DoorGun(GameObject heli, SimHeliAutoPilot autopilot)
	{
		GameObject mount = FlightPart(heli, "GunnerMount", new Vector3(1.2f, 0f, 0.5f));
		mount.tag = "CamMount3";
		GameObject gun = FlightPart(heli, "DoorGun", new Vector3(1.2f, -0.3f, 0.5f));
		GameObject weapons = FlightPart(heli, "Weapons", Vector3.zero);
		MultipleGunShootManager shoot = FlightPart(weapons, "M60", Vector3.zero).AddComponent<MultipleGunShootManager>();
		shoot.Weapons = new GameObject[] { gun };
		shoot.weaponDesc = "M60";
		SimMachineGun m60 = gun.AddComponent<SimMachineGun>();
		m60.goBullet = (GameObject)Resources.Load(ordnancePath + "Bullet");
		m60.muzzleFlash = FlightPart(gun, "Muzzle", new Vector3(0f, 0f, 1f));
		m60.aircraftRig = heli.rigidbody;
		m60.collidersToIgnore = new Collider[0];
		WeaponsManager manager = weapons.AddComponent<WeaponsManager>();
		manager.Weapons = new GameObject[] { shoot.gameObject };
		manager.Gunsights = new GameObject[0];
		manager.AIGunnersToDisable = new AIGunner[0];
		heli.AddComponent<LoadoutManager>().loadouts = new WeaponsManager[] { manager };
		AIGunner gunner = gun.AddComponent<AIGunner>();
		gunner.tGun = gun.transform;
		gunner.targetLayer = 1 << groundLayer;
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

		GameObject sight = FlightPart(heli, "TailGunsight", Vector3.zero);
		GunsightController controller = sight.AddComponent<GunsightController>();
		controller.HUDCam = FlightPart(sight, "HUDCamera", Vector3.zero).AddComponent<Camera>();
		controller.HUDCam.rect = new Rect(0.4f, 0.4f, 0.2f, 0.2f);
		controller.tGunAim = FlightPart(gun, "GunAim", Vector3.forward * 500f).transform;
		sight.AddComponent<RectileSpinner>().tDiamondRoot = FlightPart(sight, "Diamond", Vector3.zero).transform;
		return turret;
	}

	// ---- Aircraft systems, continued (issue 11): the propeller aircraft, the networked AI aircraft whose autopilot
	// the room keeps in step, the sea off the coast, and the automatic reload of the armed jet.

	public const string propName = "prop_A-1H_player";
	public const string autoPilotUnitName = "AI_Aircraft_network";

	/// <summary>A propeller aircraft: the jet's airframe with a piston engine in the nose, its thrust
	/// (SimJetThrust2) and its propeller (SimPropAnimation: a spinning disc over the static blades); each wheel's
	/// strut (SuspensionAnimator) with its touch-down sound and the AnimationMixer's suspension clip.</summary>
	public static GameObject PropPrefab(string name)
	{
		GameObject prop = JetPrefab(name);
		SimAircraft aircraft = prop.GetComponent<SimAircraft>();
		// 7 t with the 3.6 t of fuel that its systems give it.
		aircraft.myRigid.mass = 3355f;
		GameObject engine = prop.transform.Find("Engine").gameObject;
		engine.transform.localPosition = new Vector3(0f, 0f, 8f);
		SimTurbineEngine piston = engine.GetComponent<SimTurbineEngine>();
		piston.isPistonEngine = true;
		piston.engineMinRPM = 600f;
		piston.engineMaxRPM = 2800f;
		SimJetThrust2 thrust = engine.AddComponent<SimJetThrust2>();
		thrust.atmosphere = prop.GetComponent<SimAtmosphere>();
		thrust.turbineEngine = piston;
		thrust.aircraft = aircraft;
		GameObject propeller = FlightPart(engine, "Propeller", Vector3.zero);
		SimPropAnimation spin = propeller.AddComponent<SimPropAnimation>();
		spin.aircraft = aircraft;
		spin.propEngine = piston;
		spin.propAnimation = propeller.AddComponent<Animation>();
		spin.propAnimationClip = Clip(1f);
		spin.propAnimationClip.name = "propeller";
		spin.propAnimationClip.wrapMode = WrapMode.Loop;
		spin.propAnimation.AddClip(spin.propAnimationClip, "propeller");
		spin.propSpinRender = new Renderer[] { Part<Renderer>(propeller, "SpinDisc") };
		spin.propStaticRender = new Renderer[] { Part<Renderer>(propeller, "Blades") };

		AnimationMixer mixer = prop.GetComponent<AnimationMixer>();
		string[] wheels = { "WheelNose", "WheelLeft", "WheelRight" };
		mixer.suspensionClipNames = new string[wheels.Length];
		mixer.suspensionAnimators = new SuspensionAnimator[wheels.Length];
		for (int i = 0; i < wheels.Length; i++)
		{
			GameObject wheel = prop.transform.Find(wheels[i]).gameObject;
			wheel.AddComponent<AudioSource>().playOnAwake = false;
			SuspensionAnimator strut = wheel.AddComponent<SuspensionAnimator>();
			strut.aircraft = aircraft;
			strut.wc = wheel.GetComponent<WheelCollider>();
			strut.wheelRenderer = FlightPart(wheel, "Tyre", Vector3.zero).transform;
			mixer.suspensionClipNames[i] = "suspension_" + wheels[i];
			mixer.suspensionAnimators[i] = strut;
			prop.animation.AddClip(Clip(1f), mixer.suspensionClipNames[i]);
		}
		return prop;
	}

	/// <summary>The sea off the coast: the water (layer 4) east of the land, its surface at sea level.</summary>
	public static GameObject Sea()
	{
		GameObject sea = new GameObject("Sea");
		sea.layer = 4;
		sea.transform.position = new Vector3(8000f, -5f, 0f);
		sea.AddComponent<BoxCollider>().size = new Vector3(8000f, 10f, 12000f);
		return sea;
	}

	/// <summary>A shelter on the ground layer: its roof 8 m above the ground at `position`.</summary>
	public static GameObject Shelter(Vector3 position)
	{
		GameObject roof = new GameObject("ShelterRoof");
		roof.layer = 8;
		roof.transform.position = position + new Vector3(0f, 8.5f, 0f);
		roof.AddComponent<BoxCollider>().size = new Vector3(30f, 1f, 30f);
		return roof;
	}

	/// <summary>An AI aircraft that the master spawns for the room (MasterGeneralServerNET): its networked wrapper
	/// builds the AI aircraft (AIAircraft) and keeps its autopilot's targets in step (SyncAutoPilot).</summary>
	public static GameObject AutoPilotUnitPrefab()
	{
		GameObject net = Host.Prefab(autoPilotUnitName);
		net.AddComponent<PhotonView>();
		StaticObjectManagerNET manager = net.AddComponent<StaticObjectManagerNET>();
		manager.actorPrefab = AIAircraft();
		manager.random_Y_Rotation = false;
		manager.InitialSpeed = 150f;
		net.AddComponent<SyncAutoPilot>().objMan = manager;
		return net;
	}

	/// <summary>A ground vehicle (a Target) whose prefab gives the spectator's camera its zoom limits for it
	/// (ZoomInfo).</summary>
	public static ZoomInfo ZoomedVehicle(string name, Vector3 position)
	{
		ZoomInfo zoom = Target(name, position, new Vector3(4f, 3f, 8f), 2f, Vector3.zero, false).AddComponent<ZoomInfo>();
		zoom.defaultZoom = 3f;
		zoom.maxZoomIn = 1f;
		zoom.maxZoomOut = 8f;
		return zoom;
	}
}
