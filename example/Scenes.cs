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

	// Issue 17: the day-night rig, the terrain, the aircraft's sounds and the small helpers, built as the flight
	// scene and its prefabs hold them (the flight scene itself belongs to the flight issue).

	/// <summary>The player's aircraft as the code finds it: an object tagged Player with a Rigidbody.</summary>
	public static GameObject PlayerStandIn(Vector3 position)
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.transform.position = position;
		player.AddComponent<Rigidbody>().useGravity = false;
		return player;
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
	public static GameObject DayNight()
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

	/// <summary>The terrain prefab's parts: tiles whose LOD textures Resources holds, a village (and its colliders)
	/// shown near the player, the airbase's materials, parts and textures by texture resolution and edition, a
	/// thermal, and the camera (a child of the player) with its layer distances and floating origin. The water
	/// and the ground map follow the player over the sea level.</summary>
	public static GameObject Terrain(GameObject player, params Vector3[] tiles)
	{
		GameObject cam = new GameObject("Main Camera");
		cam.SetActive(false);
		cam.tag = "MainCamera";
		cam.transform.parent = player.transform;
		cam.transform.localPosition = new Vector3(0f, 2f, -10f);
		cam.AddComponent<Camera>();
		cam.AddComponent<T4MCamera>();
		cam.AddComponent<FloatingOrigin>();
		cam.SetActive(true);

		GameObject terrain = new GameObject("Terrain");
		terrain.SetActive(false);
		GameObject parts = new GameObject("Tiles");
		parts.transform.parent = terrain.transform;
		for (int i = 0; i < tiles.Length; i++)
		{
			GameObject tile = new GameObject("tile" + i);
			tile.transform.parent = parts.transform;
			tile.transform.position = tiles[i];
			tile.AddComponent<Renderer>().sharedMaterial = NewMaterial("tile" + i);
			new GameObject("Trees").transform.parent = tile.transform;
			foreach (string lod in new[] { "LOD2", "LOD3" })
				Host.Register("Terrains/" + lod + "/tile" + i, new Texture2D { name = lod + "_tile" + i });
		}
		LODTerrainManager lods = terrain.AddComponent<LODTerrainManager>();
		lods.terrainParentGO = parts;
		lods.LOD2_texture_path = "Terrains/LOD2/";
		lods.LOD3_texture_path = "Terrains/LOD3/";
		terrain.AddComponent<AutoAddMeshCollider>().parentTransform = parts.transform;

		GameObject village = new GameObject("Village");
		village.transform.parent = terrain.transform;
		village.transform.position = new Vector3(0f, 0f, 3000f);
		GameObject houses = new GameObject("Houses");
		houses.transform.parent = village.transform;
		new GameObject("House0").transform.parent = new GameObject("House1").transform.parent = houses.transform;
		houses.AddComponent<MeshColliderManagerOnActive>();
		village.AddComponent<PlayerDistanceGroupManager>();

		GameObject airbase = new GameObject("Airbase");
		airbase.transform.parent = terrain.transform;
		GameObject hangar = new GameObject("Hangar");
		hangar.transform.parent = airbase.transform;
		hangar.AddComponent<Renderer>().sharedMaterial = NewMaterial("Hangar_quarter");
		MultiMaterialManager materials = airbase.AddComponent<MultiMaterialManager>();
		materials.FullResMaterial = NewMaterial("Hangar_full");
		materials.HalfResMaterial = NewMaterial("Hangar_half");
		materials.QuaResMaterial = hangar.renderer.sharedMaterial;
		materials.Targets = new GameObject[] { hangar };
		GameObject lowDetail = new GameObject("LowDetail"), highDetail = new GameObject("HighDetail");
		lowDetail.transform.parent = highDetail.transform.parent = airbase.transform;
		highDetail.SetActive(false);
		PartRenderingManager rendering = airbase.AddComponent<PartRenderingManager>();
		rendering.PartsToDisable_FullRes = rendering.PartsToDisable_HalfRes = new GameObject[] { lowDetail };
		rendering.PartsToEnable_FullRes = rendering.PartsToEnable_HalfRes = new GameObject[] { highDetail };
		rendering.PartsToDisable_QuatRes = rendering.PartsToEnable_QuatRes = new GameObject[0];
		Host.Prefab("MainPrefabs/Airbase_prefabs/Tower");
		MultiPartLoader loader = airbase.AddComponent<MultiPartLoader>();
		loader.prefabPathAndName = "MainPrefabs/Airbase_prefabs/Tower";
		loader.defLocalPosition = new Vector3(50f, 0f, 0f);

		// The runway's textures by resolution, the edition's insignia and the map under the player.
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
		terrain.SetActive(true);
		GameObject map = new GameObject("GroundMap");
		map.SetActive(false);
		map.transform.parent = player.transform;
		map.transform.localPosition = Vector3.zero;
		map.AddComponent<Renderer>().sharedMaterial = NewMaterial("Map");
		map.AddComponent<TextureMapScroller>().aircraft = player.transform;

		GameObject sea = new GameObject("SeaLevel");
		sea.tag = "SeaLevel";
		GameObject water = new GameObject("Water");
		water.SetActive(false);
		water.AddComponent<WaterFollowPlayer>().fixedAltitude = 1f;
		water.SetActive(true);
		map.SetActive(true);
		GameObject thermal = new GameObject("Thermal");
		thermal.SetActive(false);
		thermal.transform.position = new Vector3(0f, 50f, 500f);
		thermal.transform.localScale = new Vector3(100f, 200f, 100f);
		thermal.AddComponent<SimThermal>().cloudPrefabs = new GameObject[] { Host.Prefab("Clouds/Cumulus") };
		thermal.SetActive(true);
		return terrain;
	}

	/// <summary>The player's aircraft's sounds: the engine under the throttle, the turbine, fly-by, cockpit and
	/// wind sources, the damage sounds, the sources that pause with the game, and the flight scene's
	/// GameManager holding the player.</summary>
	public static GameObject AircraftSounds()
	{
		GameObject player = PlayerStandIn(Vector3.zero);
		player.SetActive(false);
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.parent = player.transform;
		cam.AddComponent<Camera>();
		SimAircraft aircraft = player.AddComponent<SimAircraft>();
		aircraft.myRigid = player.rigidbody;
		SimAircraftControl control = player.AddComponent<SimAircraftControl>();
		control.aircraft = aircraft;
		SimTurbineEngine engine = player.AddComponent<SimTurbineEngine>();
		engine.aircraftControl = control;
		engine.useThrottle = true;
		engine.engineON = true;
		engine.engineRPM = engine.engineMinRPM;
		AudioClip loopClip = new AudioClip { name = "loop", length = 5f };
		string[] names = { "Turbine", "FlyBy", "CockpitWind", "Wind", "DamageSound" };
		AudioSource[] sources = new AudioSource[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject go = new GameObject(names[i]);
			go.transform.parent = player.transform;
			sources[i] = go.AddComponent<AudioSource>();
			sources[i].clip = loopClip;
			sources[i].loop = true;
			go.AddComponent<AudioWillPause>();
		}
		sources[4].playOnAwake = false;
		GameObject exhaust = new GameObject("Exhaust"), copy = new GameObject("TurbineEcho");
		exhaust.transform.parent = copy.transform.parent = player.transform;
		exhaust.AddComponent<AudioSource>().clip = copy.AddComponent<AudioSource>().clip = loopClip;
		AudioSourceControlBySpeed bySpeed = exhaust.AddComponent<AudioSourceControlBySpeed>();
		bySpeed.turbineEngine = engine;
		bySpeed.rig_platform = player.rigidbody;
		copy.AddComponent<AudioSourceCopy>().original = sources[0];
		GameObject noise = new GameObject("WindNoise"), child = new GameObject("TurbineChild");
		noise.transform.parent = player.transform;
		child.transform.parent = sources[0].transform;
		noise.AddComponent<AudioSource>().clip = child.AddComponent<AudioSource>().clip = loopClip;
		noise.AddComponent<WindNoiseController>().rig = player.rigidbody;
		sources[0].gameObject.AddComponent<AudioSourceChildController>().audChild = child.audio;
		SimSoundEffectPlanes planes = player.AddComponent<SimSoundEffectPlanes>();
		planes.simAircraft = aircraft;
		planes.turbineEngine = engine;
		planes.turbineSound = sources[0];
		planes.planeSoundFar1 = sources[1];
		planes.cockpit_wind = sources[2];
		SimSoundEffectManager wind = player.AddComponent<SimSoundEffectManager>();
		wind.aircraft = aircraft;
		wind.wind = sources[3];
		SimDamageSoundEffects damage = player.AddComponent<SimDamageSoundEffects>();
		damage.audioSource = sources[4];
		damage.audioClips = new AudioClip[] { new AudioClip { name = "hit", length = 0.5f } };
		damage.audioClip_bigDamage = new AudioClip[] { new AudioClip { name = "bigHit", length = 2f } };
		GameObject hull = new GameObject("Hull");
		hull.transform.parent = player.transform;
		hull.AddComponent<BoxCollider>();
		player.SetActive(true);

		GameObject manager = new GameObject("GameManager");
		manager.SetActive(false);
		manager.AddComponent<GameManager>().player = player;
		manager.SetActive(true);
		return player;
	}

	/// <summary>The menus' background music player, one that plays on across scenes.</summary>
	public static AudioSource Music()
	{
		GameObject music = new GameObject("BGMusic");
		music.SetActive(false);
		AudioSource source = music.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = "theme", length = 120f };
		source.loop = true;
		music.AddComponent<BGMusicContinousPlayer>();
		music.SetActive(true);
		return source;
	}

	/// <summary>The boot scene's distribution object with apply set: the game mode manager and its store and
	/// icon entries per edition and platform.</summary>
	public static GameModeManager Distribution(GlobalDist.GameDistribution gameDist, GlobalDist.PlatformDistribution platDist)
	{
		GameObject boot = new GameObject("GameDistributionManager");
		boot.SetActive(false);
		GameModeManager modes = boot.AddComponent<GameModeManager>();
		GameDistributionManager dist = boot.AddComponent<GameDistributionManager>();
		dist.gameDist = gameDist;
		dist.platDist = platDist;
		dist.apply = true;
		foreach (GlobalDist.GameDistribution d in new[] { GlobalDist.GameDistribution.USAF, GlobalDist.GameDistribution.VPAF })
		{
			GameDistAppStoreURL store = new GameObject("Store_" + d).AddComponent<GameDistAppStoreURL>();
			store.transform.parent = boot.transform;
			store.gameDist = d;
			store.platDist = GlobalDist.PlatformDistribution.IOS;
			store.APPSTORE_URL = "http://store.example/" + d;
			store.APPSTORE_FULL_URL = "http://store.example/" + d + "/full";
			store.APPSTORE_BUNDLE_ID = "example." + d;
			GameDistIcons icons = new GameObject("Icons_" + d).AddComponent<GameDistIcons>();
			icons.transform.parent = boot.transform;
			icons.gameDist = d;
			icons.AppName = "Game " + d;
		}
		boot.SetActive(true);
		return modes;
	}

	static GameObject Child(Transform parent, string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>The small helpers as scenes place them, each on its own object under "Helpers".</summary>
	public static GameObject Helpers()
	{
		GameObject root = new GameObject("Helpers");
		root.SetActive(false);
		Transform t = root.transform;
		Transform anchor = Child(t, "Anchor", new Vector3(10f, 0f, 0f)).transform;
		GameObject attached = Child(t, "Attached", Vector3.zero);
		attached.transform.eulerAngles = new Vector3(0f, 45f, 0f);
		AutoChild autoChild = attached.AddComponent<AutoChild>();
		autoChild.targetParent = anchor;
		autoChild.zeroEulerAngles = true;
		Child(t, "Debris", Vector3.zero).AddComponent<AutoDestroySharp>().time = 1f;
		GameObject wreck = Child(t, "Wreck", Vector3.zero);
		wreck.AddComponent<AutoDestroyWhenEmpty>();
		Child(wreck.transform, "Burning", Vector3.zero).AddComponent<TimedDestroy>().timeOut = 2f;
		Child(t, "Tower", Vector3.zero);
		AutoObjectPositioning positioning = Child(t, "TowerSpot", new Vector3(5f, 0f, 5f)).AddComponent<AutoObjectPositioning>();
		positioning.objName = "Tower";
		positioning.tRef = positioning.transform;
		positioning.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		Child(t, "Radar", Vector3.zero).AddComponent<AutoRotate>();
		GameObject hidden = Child(t, "Reinforcements", Vector3.zero);
		hidden.SetActive(false);
		DelayEnable delay = Child(t, "DelayEnable", Vector3.zero).AddComponent<DelayEnable>();
		delay.targetGO = hidden;
		delay.delayTime = 1f;
		Child(t, "EditorOnly", Vector3.zero).AddComponent<DisableOnStart>();
		Child(t, "StandAloneOnly", Vector3.zero).AddComponent<DisplayOnStandAlone>();
		GameObject fragment = Child(t, "Fragment", Vector3.zero);
		fragment.AddComponent<Rigidbody>().useGravity = false;
		fragment.AddComponent<ExplosionOnStart>();
		GameObject target = Child(t, "WaypointTarget", Vector3.zero);
		target.SetActive(false);
		Child(t, "Waypoint", Vector3.zero).AddComponent<GOEnableOnEnable>().enableTarget = target;
		GameObject missile = Child(t, "Missile", Vector3.zero);
		missile.AddComponent<ParticleAutoFade>().particleEmiter = Child(missile.transform, "Smoke", Vector3.zero).AddComponent<ParticleEmitter>();
		GameObject promo = Child(t, "Promotion", Vector3.zero);
		EnableOnDist onDist = Child(t, "PromotionSwitch", Vector3.zero).AddComponent<EnableOnDist>();
		onDist.distribution = GlobalDist.GameDistribution.USAF;
		onDist.targetObject = promo;
		OpenURLOnTap rate = Child(t, "RateButton", Vector3.zero).AddComponent<OpenURLOnTap>();
		rate.platform = GlobalDist.PlatformDistribution.IOS;
		rate.buttonName = "tapRate";
		rate.URL = "http://store.example/rate";
		GameObject flightEnv = Child(t, "FlightEnvironment", Vector3.zero);
		flightEnv.AddComponent<GameTimeScaleManager>();
		flightEnv.AddComponent<NaviText>();
		GameObject jet = Child(t, "Jet", Vector3.zero);
		jet.AddComponent<Rigidbody>().useGravity = false;
		EngineSmokeTrailController smoke = jet.AddComponent<EngineSmokeTrailController>();
		smoke.obsRig = jet.rigidbody;
		smoke.particleEmitter = Child(jet.transform, "EngineSmoke", Vector3.zero).AddComponent<ParticleEmitter>();
		GameObject soldier = Child(t, "Soldier", Vector3.zero);
		FastAnimation frames = soldier.AddComponent<FastAnimation>();
		frames.stand = Child(soldier.transform, "stand", Vector3.zero);
		frames.sit = Child(soldier.transform, "sit", Vector3.zero);
		frames.runnings = new GameObject[] { Child(soldier.transform, "run0", Vector3.zero), Child(soldier.transform, "run1", Vector3.zero), Child(soldier.transform, "run2", Vector3.zero) };
		frames.aniMode = FastAnimation.AniMode.Run;
		GameObject flag = Child(t, "Flag", Vector3.zero);
		AnimationControl wave = flag.AddComponent<AnimationControl>();
		wave.ani = flag.AddComponent<Animation>();
		wave.clip = new AnimationClip { name = "wave", length = 1f };
		wave.ani.AddClip(wave.clip, "wave");
		wave.speed = 2f;
		Child(t, "Bunker", Vector3.zero).AddComponent<ObjectInfo>();
		root.SetActive(true);
		return root;
	}

	/// <summary>The player's aircraft over the ground (layer 8) with its blob shadow projector, whose texture
	/// shows the wings folded or open with the weapon rack.</summary>
	public static ShadowManager BlobShadow(float height)
	{
		GameObject ground = new GameObject("Ground");
		ground.layer = 8;
		ground.AddComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);
		new GameObject("SeaLevel").tag = "SeaLevel";
		GameObject player = PlayerStandIn(new Vector3(0f, height, 0f));
		player.SetActive(false);
		SimAircraft aircraft = player.AddComponent<SimAircraft>();
		aircraft.myRigid = player.rigidbody;
		GameObject shadow = new GameObject("BlobShadow");
		shadow.transform.parent = player.transform;
		ShadowManager manager = shadow.AddComponent<ShadowManager>();
		manager.simAircraft = aircraft;
		manager.shadowProjector = shadow.AddComponent<Projector>();
		SimAutoCanopy canopy = player.AddComponent<SimAutoCanopy>();
		canopy.wingLoads = new GameObject[0];
		ShadowSwitcher switcher = shadow.AddComponent<ShadowSwitcher>();
		switcher.autoCanopy = canopy;
		switcher.shadowMaterial = NewMaterial("Shadow");
		switcher.wingFold_Shadow = new Texture2D { name = "wingFold" };
		switcher.wingOpen_Shadow = new Texture2D { name = "wingOpen" };
		player.SetActive(true);
		return manager;
	}

	/// <summary>A scene's plain sun: one light that the clock turns and dims.</summary>
	public static SunController PlainSun(float hour)
	{
		GameObject go = new GameObject("SunController");
		go.SetActive(false);
		SunController sun = go.AddComponent<SunController>();
		sun.sunLight = new GameObject("PlainSunLight").AddComponent<Light>();
		sun.hour = hour;
		go.SetActive(true);
		return sun;
	}

	/// <summary>The sound helpers as the scenes hold them: the cockpit's catapult sound, a horn played when
	/// shown, a bell played on tap, the edition's music, a radio muted at first and debris that falls silent
	/// on the ground.</summary>
	public static GameObject SoundHelpers()
	{
		AudioClip clip = new AudioClip { name = "sound", length = 3f };
		GameObject root = new GameObject("SoundHelpers");
		root.SetActive(false);
		Transform t = root.transform;
		GameObject aircraft = Child(t, "Aircraft", Vector3.zero);
		GameObject cockpit = Child(aircraft.transform, "CockpitCamera", Vector3.zero);
		cockpit.AddComponent<AudioSource>().clip = clip;
		cockpit.audio.playOnAwake = false;
		cockpit.AddComponent<CatapultCockpitSoundPlayer>();
		GameObject horn = Child(t, "Horn", Vector3.zero);
		horn.SetActive(false);
		PlayOnEnable onEnable = horn.AddComponent<PlayOnEnable>();
		onEnable.source = horn.AddComponent<AudioSource>();
		onEnable.clip = clip;
		GameObject bell = Child(t, "Bell", Vector3.zero);
		bell.AddComponent<AudioSource>().clip = clip;
		bell.audio.playOnAwake = false;
		bell.AddComponent<PlayOnTap>();
		GameObject music = Child(t, "EditionMusic", Vector3.zero);
		GameDistMusic edition = music.AddComponent<GameDistMusic>();
		edition.gameDist = GlobalDist.GameDistribution.USAF;
		edition.musicClip = clip;
		edition.player = music.AddComponent<AudioSource>();
		GameObject radio = Child(t, "Radio", Vector3.zero);
		radio.AddComponent<AudioSource>().clip = clip;
		radio.AddComponent<AudioSourceDelayStart>().delayMuteTime = 2f;
		GameObject ground = Child(t, "Ground", new Vector3(0f, -1f, 20f));
		ground.layer = 8;
		ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
		GameObject debris = Child(t, "Debris", new Vector3(0f, 3f, 20f));
		debris.AddComponent<BoxCollider>();
		debris.AddComponent<Rigidbody>();
		debris.AddComponent<AudioSource>().clip = clip;
		debris.AddComponent<MuteWhenHitGround>();
		root.SetActive(true);
		return root;
	}
}
