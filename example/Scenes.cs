// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase", "missions" };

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
		if (level == "intro") { ControlSettings(); Difficulty(); }
		if (level == "pilot_profile") PilotProfile();
		if (level == "single_player") SinglePlayer();
		if (level == "missions") Missions();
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
			progress[i] = MenuWidget<TouchProgressBar>("bar" + rows[i], page);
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
		look.touchProgPitch = MenuWidget<TouchProgressBar>("barLookPitch", more);
		look.touchProgYaw = MenuWidget<TouchProgressBar>("barLookYaw", more);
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
		profile.popGameMode = MenuWidget<UIPopupList>("popGameMode", panel);
		profile.popGameMode.items.AddRange(new[] { "Offline", "Online" });
		profile.inCallsign = MenuWidget<UIInput>("inCallsign", panel);
		profile.txtMaxG = MenuWidget<UILabel>("txtMaxG", panel);
		profile.txtAirkills = MenuWidget<UILabel>("txtAirkills", panel);
		profile.txtGndkills = MenuWidget<UILabel>("txtGndkills", panel);
		profile.txtFriendlykills = MenuWidget<UILabel>("txtFriendlykills", panel);
		profile.txtDeaths = MenuWidget<UILabel>("txtDeaths", panel);
		profile.txtEjections = MenuWidget<UILabel>("txtEjections", panel);
		profile.txtRescued = MenuWidget<UILabel>("txtRescued", panel);
		profile.txtVictory = MenuWidget<UILabel>("txtVictory", panel);
		profile.txtTotalPoint = MenuWidget<UILabel>("txtTotalPoint", panel);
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
		controller.popCampaign = MenuWidget<UIPopupList>("popCampaign", panel);
		controller.popDiff = MenuWidget<UIPopupList>("popDiff", panel);
		controller.popDiff.items.AddRange(new[] { "Arcade", "Easy", "Hard", "Realistic" });
		for (int c = 0; c < controller.avail_campaigns.Length; c++)
		{
			MissionListing listing = MenuWidget<MissionListing>("Campaign" + c, panel);
			listing.campaign_index = c;
			listing.popMission = MenuWidget<UIPopupList>("popMission", listing.gameObject);
			listing.lblMissionDesc = MenuWidget<UILabel>("lblMissionDesc", listing.gameObject);
			listing.goMissions = new GameObject[3];
			for (int m = 0; m < 3; m++)
			{
				GameObject mission = Host.Prefab("single_player/campaign" + c + "_mission" + (m + 1));
				MissionProfile profile = mission.AddComponent<MissionProfile>();
				profile.missionPrefabName = "mission_c" + c + "_m" + (m + 1);
				profile.location_prefab_name = c == 0 ? "terrain_pusan" : "terrain_yalu";
				profile.takeOffLocations = new[] { "K-" + (c + 1) + m };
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
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.positions = new[] { new GameObject("pos0").transform, new GameObject("pos1").transform };
		mover.positions[1].position = new Vector3(20f, 0f, 0f);
		cam.transform.position = new Vector3(0f, 0f, -10f);
		TouchInput touch = cam.AddComponent<TouchInput>();
		touch.firstCamera = cam.AddComponent<Camera>();
		touch.RayLen = 100f;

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
			profile.missionPrefabName = "Mission" + i;
			profile.title = names[i];
			profile.location_prefab_name = "terrain_" + names[i];
			profile.takeOffLocations = new[] { "airbase_" + names[i] };
			profile.startHour = 5 + i;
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
		manager.txtTitle = MenuWidget<TextMesh>("txtTitle", root);
		manager.txtObjective = MenuWidget<TextMesh>("txtObjective", root);
		manager.txtEquipment = MenuWidget<TextMesh>("txtEquipment", root);
		manager.txtReward = MenuWidget<TextMesh>("txtReward", root);
		manager.btnContinue = MenuButton("btnContinue", new Vector3(0f, -3f, 0f), root, root);
		manager.btnLocked = MenuButton("btnLocked", new Vector3(0f, -3f, 0f), root, root);
		manager.btnFreeUnlock = MenuButton("btnFreeUnlock", new Vector3(0f, -3f, 0f), root, root);
		manager.btnDownloadFullVersion = MenuButton("btnDownloadFullVersion", new Vector3(0f, -3f, 0f), root, root);
		manager.btnPrev = MenuButton("btnPrev", new Vector3(-5f, 0f, 0f), root, root);
		manager.btnNext = MenuButton("btnNext", new Vector3(5f, 0f, 0f), root, root);
		MenuButton("btnAbort", new Vector3(-5f, -4f, 0f), root, root);
		root.SetActive(true);
		return manager;
	}

	/// <summary>A menu button: a collider that taps the target through its TouchReceiver.</summary>
	static GameObject MenuButton(string name, Vector3 position, GameObject target, GameObject parent)
	{
		GameObject button = new GameObject(name);
		if (parent != null) button.transform.parent = parent.transform;
		button.transform.position = position;
		button.AddComponent<BoxCollider>().size = new Vector3(3f, 0.8f, 0.2f);
		TouchReceiver receiver = button.AddComponent<TouchReceiver>();
		receiver.allowTap = true;
		receiver.allowDrag = false;
		receiver.touchEventTarget = target;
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

	static T MenuWidget<T>(string name, GameObject parent) where T : Component
	{
		GameObject widget = new GameObject(name);
		widget.transform.parent = parent.transform;
		return widget.AddComponent<T>();
	}
}
