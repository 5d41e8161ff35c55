// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase" };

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

	// ---- The AI's prefabs (issue 14), as their prefab files hold them, and the ground they work over.
	// Layers as the code reads them: 8 terrain, 10 the player or a target, 12 transports, 13 AI, 21 personnel.

	static GameObject Child(Transform parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>The ground under the AI: sea level, a flat terrain on layer 8 and the flight environment that
	/// shows texts and takes rescue reports.</summary>
	public static GameObject AIRange()
	{
		new GameObject("SeaLevel").tag = "SeaLevel";
		GameObject ground = new GameObject("Terrain");
		ground.layer = 8;
		ground.transform.position = new Vector3(0f, -5f, 0f);
		ground.AddComponent<BoxCollider>().size = new Vector3(200000f, 10f, 200000f);
		GameObject env = new GameObject("FlightEnvironment");
		env.tag = "FlightEnvironment";
		env.AddComponent<NaviText>().guiStyle = new GUIStyle();
		env.AddComponent<RoomManagerNET>();
		return env;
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
		wing.targetFwdSpeed = 200f;
		wing.maxFwdSpeed = 200f;
		wing.moveDirection = new Vector3(0f, 0f, 200f);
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

	/// <summary>Bombs held under a carrier's rigid body by fixed joints until their Fire.</summary>
	static void Bombs(Transform carrier, Rigidbody carrierRig, int count)
	{
		GameObject explosion = Host.Prefab("AI/Explosion");
		explosion.AddComponent<TimedDestroy>().timeOut = 5f;
		for (int i = 0; i < count; i++)
		{
			GameObject bomb = Child(carrier, "Bomb" + i, new Vector3(i * 2f - count + 1f, -2f, 0f));
			bomb.AddComponent<Rigidbody>().mass = 227f;
			bomb.AddComponent<BoxCollider>().isTrigger = true;
			bomb.AddComponent<FixedJoint>().connectedBody = carrierRig;
			SimBomb simBomb = bomb.AddComponent<SimBomb>();
			simBomb.collidersToIgnore = new Collider[0];
			simBomb.Explosion_prefab = explosion;
		}
	}

	/// <summary>A bomber on patrol (AI_Bomber over AI_FixedWing_Aircraft): it flies to its patrol point and, once it
	/// finds a target tagged USASmoke on layer 10, flies its bombing run through the initial and blast points.</summary>
	public static AI_Bomber Bomber(Vector3 position, Transform patrol)
	{
		GameObject go = (GameObject)Object.Instantiate(Flier("AI/Bomber"), position, Quaternion.identity);
		go.SetActive(false);
		Transform t = go.transform;
		GameObject run = Child(t, "BombingWP", Vector3.zero);
		AI_Waypoint blast = AIWaypoint("BlastPoint", run.transform, position, 600f, null, go);
		AI_Waypoint initial = AIWaypoint("InitialPoint", run.transform, position, 2000f, blast.transform, null);
		initial.transform.localPosition = new Vector3(0f, position.y, -3000f);
		blast.transform.localPosition = new Vector3(0f, position.y, -250f);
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
	/// point low over the target, where it lets its bombs go.</summary>
	public static AI_DiveBomberPilot DiveBomber(Vector3 position, Transform route)
	{
		GameObject go = (GameObject)Object.Instantiate(Flier("AI/DiveBomber"), position, Quaternion.identity);
		go.SetActive(false);
		Transform t = go.transform;
		GameObject run = Child(t, "BombingWP", Vector3.zero);
		AI_Waypoint blast = AIWaypoint("BlastPoint", run.transform, position, 600f, null, go);
		AI_Waypoint initial = AIWaypoint("InitialPoint", run.transform, position, 2000f, blast.transform, null);
		initial.transform.localPosition = new Vector3(0f, position.y, -2500f);
		blast.transform.localPosition = new Vector3(0f, 400f, -300f);
		Bombs(t, go.rigidbody, 1);
		AI_DiveBomberPilot pilot = go.AddComponent<AI_DiveBomberPilot>();
		pilot.AI_aircraft = go.GetComponent<AI_FixedWing_Aircraft>();
		pilot.AI_aircraft.tTarget = route;
		pilot.AI_aircraft.minAGL = 100f;
		pilot.targetLayer = 1 << 10;
		pilot.tBombingWP = run.transform;
		pilot.tBombInitialPoint = initial.transform;
		pilot.wpBlastPoint = blast;
		go.SetActive(true);
		return pilot;
	}

	/// <summary>A level bomber (AI_Bombardier) on an airframe that keeps its velocity: it finds the MainTarget and
	/// lets its rack go where its bombs will fall on it.</summary>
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
		Bombs(rack.transform, rb, 4);
		AI_Bombardier bombardier = go.AddComponent<AI_Bombardier>();
		bombardier.acf = aircraft;
		bombardier.bombRack = rack;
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
}
