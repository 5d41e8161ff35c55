// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase", "online", "network_private_settings" };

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
		if (level == "network_settings") NetworkSettings();
		if (level == "network_private_settings") NetworkPrivateSettings();
		if (level == "online") Online();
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

	static T NetChild<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	/// <summary>The network_settings scene: public or private play and the callsign.</summary>
	public static GameObject NetworkSettings()
	{
		GameObject scene = new GameObject("PublicPrivateSceneController");
		scene.SetActive(false);
		PublicPrivateSceneController controller = scene.AddComponent<PublicPrivateSceneController>();
		controller.txtCallSign = NetChild<UIInput>(scene, "txtCallSign");
		controller.chkPublic = NetChild<UIToggle>(scene, "chkPublic");
		controller.chkPrivate = NetChild<UIToggle>(scene, "chkPrivate");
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
		controller.chkPlayerCollision = NetChild<UIToggle>(scene, "chkPlayerCollision");
		controller.chkFriendlyFires = NetChild<UIToggle>(scene, "chkFriendlyFires");
		controller.chkUnlimitedFuel = NetChild<UIToggle>(scene, "chkUnlimitedFuel");
		controller.chkUnlimitedAmmo = NetChild<UIToggle>(scene, "chkUnlimitedAmmo");
		controller.chkUnlimitedCannon = NetChild<UIToggle>(scene, "chkUnlimitedCannon");
		controller.chkNoHUD = NetChild<UIToggle>(scene, "chkNoHUD");
		controller.chkNoDamage = NetChild<UIToggle>(scene, "chkNoDamage");
		controller.txtNetworkCode = NetChild<UIInput>(scene, "txtNetworkCode");
		controller.lblMaxPlayer = NetChild<UILabel>(scene, "lblMaxPlayer");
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

	/// <summary>The online scene: the mission selection with its room size and difficulty popups and the
	/// players-online display, which connects to the cloud of the selected mission's version.</summary>
	public static GameObject Online()
	{
		for (int i = 0; i < onlineMissions.Length; i++)
		{
			GameObject prefab = Host.Prefab("OnlineMissionProfiles/" + onlineMissions[i]);
			MissionProfile profile = prefab.AddComponent<MissionProfile>();
			profile.availability = MissionProfile.Availability.Free;
			profile.locked = false;
			profile.missionIndex = i;
			profile.missionPrefabName = onlineMissions[i] + "Mission";
			profile.location_prefab_name = "Islands";
			profile.title = onlineMissions[i];
			profile.onlineMode = onlineMissionModes[i];
			profile.takeOffLocations = new string[] { "Airbase" };
			profile.takeOffLocationsForFighter = new string[] { "Airbase" };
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

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.positions = new Transform[] { new GameObject("posSelect").transform, new GameObject("posLeave").transform };
		mover.positions[1].position = new Vector3(20f, 0f, 0f);

		GameObject scene = new GameObject("MissionSelection");
		scene.SetActive(false);
		scene.AddComponent<AudioSource>();
		MissionSelectionManager missions = scene.AddComponent<MissionSelectionManager>();
		missions.myComponent = missions;
		missions.myDist = GlobalDist.GameDistribution.USAF;
		missions.camMover = mover;
		missions.missionProfilePrefabPath = "OnlineMissionProfiles/";
		missions.missionProfile_prefab_name = onlineMissions;
		missions.txtTitle = NetChild<TextMesh>(scene, "txtTitle");
		missions.txtObjective = NetChild<TextMesh>(scene, "txtObjective");
		missions.txtEquipment = NetChild<TextMesh>(scene, "txtEquipment");
		missions.txtReward = NetChild<TextMesh>(scene, "txtReward");
		string[] buttons = { "btnFreeUnlock", "btnLocked", "btnContinue", "btnDownloadFullVersion", "btnNext", "btnPrev" };
		GameObject[] made = new GameObject[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			made[i] = new GameObject(buttons[i]);
			made[i].transform.parent = scene.transform;
		}
		missions.btnFreeUnlock = made[0]; missions.btnLocked = made[1]; missions.btnContinue = made[2];
		missions.btnDownloadFullVersion = made[3]; missions.btnNext = made[4]; missions.btnPrev = made[5];

		OnlineGameRoomController room = scene.AddComponent<OnlineGameRoomController>();
		room.popRoomSizeSelector = NetChild<UIPopupList>(scene, "popRoomSizeSelector");
		room.popRoomSizeSelector.items.AddRange(new string[] { "2 players", "4 players", "6 players", "8 players" });
		room.popRoomSizeSelector.value = "6 players";
		room.roomSizeOptions = new int[] { 2, 4, 6, 8 };
		room.popGameDifficultySelector = NetChild<UIPopupList>(scene, "popGameDifficultySelector");
		room.popGameDifficultySelector.items.AddRange(new string[] { "semi-arcade", "hardcore", "iron man" });
		room.popGameDifficultySelector.value = "semi-arcade";

		TextMesh players = NetChild<TextMesh>(scene, "NetworkStats");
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
		UILabel label = NetChild<UILabel>(item, "lblItemName");
		item.AddComponent<RoomItemController>().lblItemName = label;
		ListViewController list = NetChild<ListViewController>(parent, name);
		list.uiGrid = NetChild<UIGrid>(list.gameObject, "Grid");
		list.uiGrid.arrangement = UIGrid.Arrangement.Vertical;
		list.uiGrid.cellHeight = 40f;
		list.item_prefab = item;
		return list;
	}

	/// <summary>The online part of the flight scene's FlightEnvironment (the rest of `main` is the flight's):
	/// the session's GameManager, the lobby of the unlimited mode, the survival mode's waiting room, the room
	/// manager that relays reports, the spawn spot manager, the text and chat displays, and spawn spots.</summary>
	public static GameObject OnlineFlightEnvironment()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		CameraMover mover = cam.AddComponent<CameraMover>();
		mover.positions = new Transform[5];
		for (int i = 0; i < mover.positions.Length; i++)
			mover.positions[i] = new GameObject("camPos" + i).transform;

		GameObject env = new GameObject("FlightEnvironment");
		env.tag = "FlightEnvironment";
		env.SetActive(false);
		env.AddComponent<PhotonView>();
		GameManager game = env.AddComponent<GameManager>();
		game.cameraMover = mover;
		game.takeoffClearanceUI = new GameObject("TakeoffClearance");
		game.takeoffClearanceUI.transform.parent = env.transform;

		GameObject lobby = new GameObject("SelectRoomToJoin");
		lobby.transform.parent = env.transform;
		lobby.SetActive(false);
		lobby.AddComponent<SelectRoomToJoinController>();
		GameManagerNET unlimited = env.AddComponent<GameManagerNET>();
		unlimited.myOnlineMode = Global.OnlineMode.Unlimited;
		unlimited.uiSelectRoomToJoin = lobby.AddComponent<UIRoot>();
		unlimited.lstRoomList = LobbyListView(lobby, "RoomList", "UI/RoomItem");

		GameObject waiting = new GameObject("SurvivalMode");
		waiting.transform.parent = env.transform;
		waiting.SetActive(false);
		GameManagerNETSurvival survival = env.AddComponent<GameManagerNETSurvival>();
		survival.myOnlineMode = Global.OnlineMode.Survival;
		survival.uiSurvivalMode = waiting.AddComponent<UIRoot>();
		survival.lstOpponentList = LobbyListView(waiting, "OpponentList", "UI/OpponentItem");
		survival.btnExit = NetChild<UIButton>(waiting, "btnExit");

		env.AddComponent<RoomManagerNET>();
		env.AddComponent<SpawnSpotManagerNET>();
		NetChild<NaviText>(env, "NaviText").guiStyle = new GUIStyle();
		ChatBraretia chat = NetChild<AudioSource>(env, "Chat").gameObject.AddComponent<ChatBraretia>();
		chat.tapChat = NetChild<Renderer>(chat.gameObject, "tapChat").gameObject.AddComponent<TouchReceiver>();
		chat.tapChat2 = NetChild<Renderer>(chat.gameObject, "tapChat2").gameObject.AddComponent<TouchReceiver>();
		chat.tapChat.touchEventTarget = chat.tapChat2.touchEventTarget = chat.gameObject;

		for (int i = 0; i < 4; i++)
		{
			GameObject spot = new GameObject("spawnSpot_Airbase_fighter_" + i);
			spot.tag = "spawnSpot";
			spot.transform.parent = env.transform;
			spot.transform.position = new Vector3(200f * i, 50f, 0f);
		}
		env.SetActive(true);
		return env;
	}
}
