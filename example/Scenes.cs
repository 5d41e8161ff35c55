// The host's part of the first scenes: the objects and inspector values that the boot and intro scenes hold.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] levels = { "boot", "intro", "single_player", "network_settings", "pilot_profile", "view_replay", "purchase", "session_result" };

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
