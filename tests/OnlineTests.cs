/*
 * Drives the online menus and flight scenes end to end, then checks the globals, saved
 * PlayerPrefs, Photon room state and outgoing RPCs that each step leaves behind. Tests begin with
 * Scenes.Start and advance simulated time with Host.Run, Host.Frame and Host.Frames. They fire UI
 * actions either by SendMessage to a controller's button handler or by Tap, which projects a
 * button through Camera.main and sends a touch. EnterFlight and AwaitGameStart chain
 * network_settings, online and main, so the lobby and survival tests start from a running flight;
 * Lobby, Spot, Shown and Rows then read that scene. Every test ends by requiring Debug.errors to
 * be empty.
 */
using UnityEngine;
using Xunit;

// J10-J12: the online setup scenes, the lobby and the survival match, run through the game's own components on
// the engine stand-in and the Photon stand-in's in-process cloud.
public class OnlineTests
{
	/// <summary>Boots into the intro (which loads the pilot profile) and opens network_settings.</summary>
	static PublicPrivateSceneController OpenNetworkSettings()
	{
		// Two frames after loading let the scene's Awake and Start run before the controller is
		// looked up; the cast with as yields null if none exists.
		Application.LoadLevel("network_settings");
		Host.Frames(2);
		return Object.FindObjectOfType(typeof(PublicPrivateSceneController)) as PublicPrivateSceneController;
	}

	/// <summary>
	/// Found afresh on each call, so it follows whichever online scene is loaded now, even after a
	/// reload.
	/// </summary>
	static GameObject Selection() { return GameObject.Find("MissionSelection"); }

	/// <summary>A finger's tap on the named button where the online scene's camera shows it.</summary>
	static void Tap(string name)
	{
		// Each tap first advances 0.1 s of game time, so consecutive taps, as in EnterFlight's
		// loop, land at distinct times.
		Host.Run(0.1f);
		// The button is found by object name in world space and projected into screen pixels; a
		// missing name fails on the null result's transform.
		Vector3 at = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
		// A Began and an Ended at the same point form a tap with no movement in between.
		FlightUI.Finger(at, TouchPhase.Began);
		FlightUI.Finger(at, TouchPhase.Ended);
	}

	/// <summary>From the boot (Scenes.Start), public play as "Viper" in this aircraft (a jet) from the Airbase on the
	/// online mission at that index (1 survival, 2 dogfight), then the flight scene `main`, once its Starts have run:
	/// its FlightEnvironment.</summary>
	internal static GameObject EnterFlight(int mission, string aircraft = Scenes.jetName)
	{
		Host.Run(3.1f);
		PublicPrivateSceneController settings = OpenNetworkSettings();
		settings.txtCallSign.value = "Viper";
		settings.chkPublic.value = true;
		// With public checked, btnContinue leads to the online scene, and two frames let its
		// Starts run before any tap.
		settings.SendMessage("btnContinue");
		Host.Frames(2);
		// The online scene opens on mission 1 (survival), so mission 2 takes one btnNext and
		// mission 1 takes none.
		for (int i = 1; i < mission; i++) Tap("btnNext");
		// The aircraft type and name are written straight into the globals instead of passing
		// through the aircrafts scene.
		Global.SetAircraftType(AircraftProfile.AcfType.fighter);
		Global.PlayerAircraftName = aircraft;
		Application.LoadLevel("main");
		Host.Frames(2);
		return GameObject.FindWithTag("FlightEnvironment");
	}

	/// <summary>The flight's own start: the terrain, then the mission, and its GameStart 3 s later.</summary>
	internal static void AwaitGameStart()
	{
		// Polls the captured log one frame at a time for the STEP 3 warning and gives up after 600
		// frames without failing; the callers' later assertions catch a start that never came.
		for (int i = 0; i < 600 && !Debug.log.Contains("Warning: GameManager STEP 3 => GameStart"); i++) Host.Frame();
	}

	/// <summary>
	/// Transform.Find reaches the lobby by path even while it is inactive, which GameObject.Find
	/// would not.
	/// </summary>
	internal static GameObject Lobby(GameObject env) { return env.transform.Find("GameManagerNET_Unlimited/SelectRoomToJoin").gameObject; }

	internal static Vector3 Spot(string name) { return GameObject.Find(name).transform.position; }

	/// <summary>The text that the flight's NaviText shows now.</summary>
	static string Shown(GameObject env)
	{
		// The NaviText is reached by path under GameManagerNET_Unlimited, and FlightUI.Shown turns
		// it into the string on screen.
		return FlightUI.Shown(env.transform.Find("GameManagerNET_Unlimited/NaviText").GetComponent<NaviText>());
	}

	static string[] Rows(GameObject list)
	{
		// GetComponentsInChildren without includeInactive returns labels of active objects only,
		// in hierarchy order; a list with none gives an empty array.
		UILabel[] labels = list.GetComponentsInChildren<UILabel>();
		return System.Array.ConvertAll(labels, l => l.text);
	}

	[Fact]
	public void PublicSetupPicksDifficultyAndTheReopenedSceneComposesTheSameRoomVersion()
	{
		Scenes.Start();
		PhotonNetwork.HostReset();
		Host.Run(3.1f);
		PublicPrivateSceneController settings = OpenNetworkSettings();
		settings.txtCallSign.value = "Maverick-One-Two";
		settings.chkPublic.value = true;
		settings.chkPrivate.value = false;
		settings.SendMessage("btnContinue");
		Host.Frames(2);
		Assert.Equal("online", Application.loadedLevelName);
		// The sixteen-character call sign is saved cut to its first ten characters, Maverick-O.
		Assert.Equal("Maverick-O", GlobalPilotProfile.profileCallsign);
		Assert.Equal("plc", GlobalNetwork.NetworkCode);

		// The dogfight mission (Unlimited), played iron man in rooms of 4.
		Tap("btnNext");
		Host.Frame();
		OnlineGameRoomController room = Selection().GetComponent<OnlineGameRoomController>();
		room.popGameDifficultySelector.value = "iron man";
		room.popRoomSizeSelector.value = "4 players";
		// OnOptionChanged applies both selector values to the globals checked next: rooms of 4
		// and, for iron man, isNoHUD.
		room.OnOptionChanged();
		Assert.Equal(Global.OnlineMode.Unlimited, Global.onlineMode);
		Assert.Equal(4, GlobalNetwork.MaxPlayersPerRoom);
		Assert.True(GlobalNetwork.isNoHUD);
		string version = Global.composeGameVersion();
		// Rooms are matched by this version, so it folds in the network code, the online mode and
		// the difficulty, with iron man's space written as an underscore.
		Assert.Equal("VIETNAM_3.3_3_plc_Unlimited_iron_man", version);
		Host.Run(1.1f);
		Assert.True(PhotonNetwork.connected);

		// Opening both scenes again reads everything back.
		settings = OpenNetworkSettings();
		Assert.True(settings.chkPublic.value);
		Assert.Equal("Maverick-O", settings.txtCallSign.value);
		settings.SendMessage("btnContinue");
		Host.Frames(2);
		room = Selection().GetComponent<OnlineGameRoomController>();
		Assert.Equal("iron man", room.popGameDifficultySelector.value);
		Assert.Equal("4 players", room.popRoomSizeSelector.value);
		Assert.Equal(4, GlobalNetwork.MaxPlayersPerRoom);
		Assert.True(GlobalNetwork.isNoHUD);
		// The restored selectors must compose exactly the same version, or this client would look
		// for rooms under another one.
		Assert.Equal(version, Global.composeGameVersion());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PrivateRoomRulesAreSavedForUnlimitedAndForcedUnsavedForNoFriendlyFire()
	{
		Scenes.Start();
		PhotonNetwork.HostReset();
		Host.Run(3.1f);
		PublicPrivateSceneController settings = OpenNetworkSettings();
		settings.chkPublic.value = false;
		settings.chkPrivate.value = true;
		// The private choice is kept even though btnBack, not btnContinue, left the scene, as the
		// reopened scene shows.
		settings.SendMessage("btnBack");
		Host.Frame();
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keySkipSplash));
		settings = OpenNetworkSettings();
		Assert.True(settings.chkPrivate.value);
		settings.SendMessage("btnContinue");
		Host.Frames(2);
		Assert.True(GlobalNetwork.isPrivateGame);
		Assert.Equal("", Global.gameDifficultySelector);
		// The default of 1 passed to GetInt would show if nothing were saved, so the 0 proves the
		// private choice was stored.
		Assert.Equal(0, PlayerPrefs.GetInt("isPublicSelected", 1));

		// Private rooms take no difficulty, nor show its selectors; the dogfight mission goes on to the private settings.
		Tap("btnNext");
		Host.Frame();
		// Private games hide the room-size selector, and calling OnOptionChanged anyway saves
		// nothing under popRoomSizeSelector.
		Assert.False(Selection().GetComponent<OnlineGameRoomController>().popRoomSizeSelector.gameObject.activeSelf);
		Selection().GetComponent<OnlineGameRoomController>().OnOptionChanged();
		Assert.False(PlayerPrefs.HasKey("popRoomSizeSelector"));
		Tap("btnContinue");
		// The scene change after btnContinue is not immediate: 1.1 s and one more frame pass
		// before network_private_settings is loaded.
		Host.Run(1.1f);
		Host.Frame();
		Assert.Equal("network_private_settings", Application.loadedLevelName);
		PrivateSettingsController rules = Object.FindObjectOfType(typeof(PrivateSettingsController)) as PrivateSettingsController;
		// With nothing saved yet, the code field starts at private.
		Assert.Equal("private", rules.txtNetworkCode.value);
		rules.txtNetworkCode.value = "squad7";
		rules.chkUnlimitedFuel.value = true;
		for (int i = 0; i < 8; i++) rules.SendMessage("btnPlus");
		Assert.Equal("10", rules.lblMaxPlayer.text);
		// Leaving by btnBack still saves the code, unlimited fuel and the maximum of 10 reached by
		// eight btnPlus presses.
		rules.SendMessage("btnBack");
		Host.Frames(2);
		Assert.Equal("squad7", PlayerPrefs.GetString("NetworkCode"));
		Assert.Equal(1, PlayerPrefs.GetInt("isUnlimitedFuel"));
		Assert.Equal(10, PlayerPrefs.GetInt("MaxPlayersPerRoom"));

		// The escort mission (NoFriendlyFire) forces collisions and friendly fire on, damage on, and keeps
		// what is changed out of the saved settings.
		Tap("btnNext");
		Assert.Equal(Global.OnlineMode.NoFriendlyFire, Global.onlineMode);
		Tap("btnContinue");
		Host.Run(1.1f);
		Host.Frame();
		rules = Object.FindObjectOfType(typeof(PrivateSettingsController)) as PrivateSettingsController;
		Assert.Equal("squad7", rules.txtNetworkCode.value);
		Assert.True(rules.chkUnlimitedFuel.value);
		// For NoFriendlyFire the scene keeps the saved code and fuel, but forces friendly fire on
		// and damage on, and turns the collision checkbox's component off.
		Assert.True(rules.chkFriendlyFires.value);
		Assert.False(rules.chkNoDamage.value);
		Assert.False(rules.chkPlayerCollision.enabled);
		rules.chkUnlimitedAmmo.value = true;
		rules.SendMessage("btnContinue");
		Host.Frame();
		Assert.Equal("aircrafts", Application.loadedLevelName);
		// Unlimited ammo applies to this game, yet 0 is saved, while friendly fire is saved as its
		// forced 1.
		Assert.True(GlobalNetwork.isUnlimitedAmmo);
		Assert.Equal(0, PlayerPrefs.GetInt("isUnlimitedAmmo"));
		Assert.Equal(1, PlayerPrefs.GetInt("isAllowFriendlyFires"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OfflineTrainingProfileAppliesItsOwnGameRules()
	{
		Scenes.Start();
		PhotonNetwork.HostReset();
		// Ammo starts false here so that the training mission's own rules can be seen turning it
		// on.
		Global.playOnlineMode = false;
		GlobalNetwork.isUnlimitedAmmo = false;
		Application.LoadLevel("online");
		Host.Frames(2);
		Assert.Equal("", Global.gameDifficultySelector);
		// Three taps from survival reach the offline training mission; its rules only apply a
		// frame later, as the false ammo check before Host.Frame shows.
		for (int i = 0; i < 3; i++) Tap("btnNext");
		Assert.False(GlobalNetwork.isUnlimitedAmmo);
		Host.Frame();
		Assert.Equal(Global.OnlineMode.OFFLINE, Global.onlineMode);
		Assert.Equal("TrainingMission", Global.SelectedMissionPrefabName);
		Assert.Equal(10f, GlobalDifficulty.startHour);
		Assert.True(GlobalNetwork.isUnlimitedAmmo);
		Assert.True(GlobalNetwork.isNoDamage);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LobbyListsRoomsOfItsVersionOnlyJoinsOneAndRefusesTheBannedRoom()
	{
		Scenes.Start();
		GameObject env = EnterFlight(2);
		string version = Global.composeGameVersion();
		// HostAddRoom takes version, room name, maximum players and player names; two rooms share
		// this client's version and a third has an older one.
		PhotonNetwork.HostAddRoom(version, "room_12.5_Ace", 6, "Ace", "Bolt");
		PhotonNetwork.HostAddRoom(version, "room_40.1_Ghost", 2, "Ghost");
		PhotonNetwork.HostAddRoom("VIETNAM_3.2_3_plc_Unlimited_semi-arcade", "room_9.9_Old", 6, "Old");
		AwaitGameStart();
		Host.Run(1.2f);
		GameObject lobby = Lobby(env);
		Assert.True(lobby.activeSelf);
		// Only rooms of the current version are listed, each row showing its index, players over
		// maximum and the first player's name.
		Assert.Equal(new[] { "ROOM #0 (2/6) BY Ace", "ROOM #1 (1/2) BY Ghost" }, Rows(lobby));

		// The ban key holds one room name and is checked before joining, so the join is refused
		// with a NaviText message and no room.
		PlayerPrefs.SetString(Utils.keyBanFromRoomName, "room_40.1_Ghost");
		RoomItemController[] rows = lobby.GetComponentsInChildren<RoomItemController>();
		rows[1].SendMessage("btnJoinRoom");
		Host.Frame();
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("You are banned from this room.", Shown(env));

		// The unbanned row joins as a non-master, hides the lobby and asks the master for a spawn
		// spot, naming itself, its base and its aircraft type.
		rows[0].SendMessage("btnJoinRoom");
		Host.Frame();
		Assert.Equal("room_12.5_Ace", PhotonNetwork.room.name);
		Assert.Equal("Viper", PhotonNetwork.player.name);
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.False(lobby.activeSelf);
		Assert.Contains("RPC_RequestSpawnSpot(Viper, Airbase, fighter)", PhotonNetwork.HostSent);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void FullRoomIsRefreshedNotJoinedAndNewRoomSpawnsItsMaster()
	{
		Scenes.Start();
		GameObject env = EnterFlight(2);
		PhotonNetwork.HostAddRoom(Global.composeGameVersion(), "room_3.0_Ace", 2, "Ace", "Bolt");
		AwaitGameStart();
		Host.Run(1.2f);
		GameObject lobby = Lobby(env);
		// The only room has 2 of 2 players, so the join is refused and the rows are cleared; they
		// return after the next 1.1 s refresh.
		lobby.GetComponentInChildren<RoomItemController>().SendMessage("btnJoinRoom");
		Host.Frame();
		Assert.Null(PhotonNetwork.room);
		Assert.Equal("Room full, unable to join.", Shown(env));
		Assert.Empty(Rows(lobby));
		Host.Run(1.1f);
		Assert.Single(Rows(lobby));

		// A new room is named after its creator, takes the chosen room size and makes this client
		// master, which then spawns itself at the Airbase's first fighter spot and passes that
		// spot's name as the first instantiation datum.
		lobby.SendMessage("btnNewRoom");
		Host.Frame();
		Assert.StartsWith("room_", PhotonNetwork.room.name);
		Assert.EndsWith("_Viper", PhotonNetwork.room.name);
		Assert.Equal(GlobalNetwork.MaxPlayersPerRoom, PhotonNetwork.room.maxPlayers);
		Assert.True(PhotonNetwork.isMasterClient);
		Host.Run(1.1f);
		GameManager game = env.GetComponent<GameManager>();
		Assert.Equal(Spot("spawnSpot_Airbase_fighter_1"), game.player.transform.position);
		Assert.Equal("spawnSpot_Airbase_fighter_1", (string)game.player.GetComponent<PhotonView>().instantiationData[0]);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void NetworkStatsCountsWaitingAndPlayingPlayersOfTheSelectedMissionsCloud()
	{
		Scenes.Start();
		PhotonNetwork.HostReset();
		Global.playOnlineMode = true;
		GlobalNetwork.NetworkCode = "plc";
		Application.LoadLevel("online");
		Host.Frames(2);
		TextMesh stats = GameObject.Find("NetworkStats").GetComponent<TextMesh>();
		Assert.Equal("connecting...", stats.text);
		Assert.Equal(Global.OnlineMode.Survival, Global.onlineMode);
		PhotonNetwork.HostAddRoom(Global.composeGameVersion(), "1.5", 6, "Ace", "Bolt");
		// The open room's two players count as waiting and the closed room's three as playing.
		PhotonNetwork.HostAddRoom(Global.composeGameVersion(), "2.5", 6, "Ghost", "Hawk", "Ice").open = false;
		Host.Run(2f);
		Assert.Equal("2 waiting\n3 playing", stats.text);

		// The dogfight mission's cloud is another version: it has one player, in an open room.
		Tap("btnNext");
		PhotonNetwork.HostAddRoom(Global.composeGameVersion(), "3.5", 6, "Jet");
		Host.Run(2f);
		Assert.Equal("1 playing", stats.text);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SurvivalMatchCountsDownSpawnsEachPlayerAndReportsTheLastOneFlyingAsVictor()
	{
		Scenes.Start();
		GameObject env = EnterFlight(1);
		// Read before the match so that the single added victory can be checked at the end.
		int victories = GlobalPilotProfile.online_profile_victory;
		AwaitGameStart();
		Host.Frame();
		Assert.True(env.transform.Find("SurvivalMode").gameObject.activeSelf);
		Assert.False(Lobby(env).activeSelf);
		Assert.True(PhotonNetwork.isMasterClient);
		// With no room to join, this client creates one of the survival size and becomes its
		// master.
		Assert.Equal(GlobalNetwork.MaxPlayersPerRoom_survival, PhotonNetwork.room.maxPlayers);

		PhotonPlayer ace = PhotonNetwork.HostAddPlayer("Ace");
		Host.Run(1.5f);
		// A second player starts the countdown, which is broadcast as RPC_ReportText and reads 29
		// seconds after 1.5 s.
		Assert.Equal("Battle will start in 29 seconds.", Shown(env));
		Assert.Contains("RPC_ReportText(Battle will start in 29 seconds.)", PhotonNetwork.HostSent);
		Assert.True(PhotonNetwork.room.open);
		Host.Run(25f);
		// By 26.5 s the room closes to new players; by 30.5 s the master has spawned itself at
		// spot 1, sent spot 2 to Ace and hidden the survival panel.
		Assert.False(PhotonNetwork.room.open);
		Host.Run(4f);
		GameManager game = env.GetComponent<GameManager>();
		Assert.Equal(Spot("spawnSpot_Airbase_fighter_1"), game.player.transform.position);
		Assert.Contains("RPC_SpawnPlayerAt(spawnSpot_Airbase_fighter_2)", PhotonNetwork.HostSent);
		Assert.False(env.transform.Find("SurvivalMode").gameObject.activeSelf);
		Assert.Equal(false, PhotonNetwork.player.customProperties["isDestroyed"]);

		// Ace, spawned on its own client, flies until it is shot down; then this client is the last one flying.
		ace.SetCustomProperties(new System.Collections.Hashtable { { "isDestroyed", false } });
		// While Ace's isDestroyed is false, six seconds bring no win; once it is true, three
		// seconds give one session and one profile victory, the message and RPC_VictoryReport.
		Host.Run(6f);
		Assert.Equal(0, GlobalGameSession.my_victories);
		ace.SetCustomProperties(new System.Collections.Hashtable { { "isDestroyed", true } });
		Host.Run(3f);
		Assert.Equal(1, GlobalGameSession.my_victories);
		Assert.Equal(victories + 1, GlobalPilotProfile.online_profile_victory);
		Assert.StartsWith("Victory is yours!", Shown(env));
		Assert.Contains("RPC_VictoryReport(Viper)", PhotonNetwork.HostSent);
		// Five seconds after the victory, the message turns to the restart hint.
		Host.Run(5f);
		Assert.Equal("Exit battle to restart.", Shown(env));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SurvivalAutoMatchJoinsAnOpenRoomAndKillAndRescueReportsTravelBothWays()
	{
		Scenes.Start();
		GameObject env = EnterFlight(1);
		string version = Global.composeGameVersion();
		Assert.Equal("VIETNAM_3.3_2_plc_Survival_", version);
		// Of the three rooms the first is full and the second closed, so auto-match joins 13.0 as
		// a non-master.
		PhotonNetwork.HostAddRoom(version, "11.0", 2, "Hawk", "Ice");
		PhotonNetwork.HostAddRoom(version, "12.0", 6, "Jet").open = false;
		PhotonNetwork.HostAddRoom(version, "13.0", 6, "Ace");
		AwaitGameStart();
		Host.Run(0.5f);
		Assert.Equal("13.0", PhotonNetwork.room.name);
		Assert.False(PhotonNetwork.isMasterClient);
		Assert.Equal(new[] { "PLAYER #0 Ace (1)", "PLAYER #1 Viper (2)" }, Rows(env.transform.Find("SurvivalMode").gameObject));

		// The master's countdown and spawn order arrive from Ace.
		PhotonView view = env.GetComponent<PhotonView>();
		PhotonPlayer ace = PhotonNetwork.playerList[0];
		// HostRPC delivers an RPC from Ace on the environment's PhotonView, and the text and spawn
		// take effect with no frame run.
		PhotonNetwork.HostRPC(view, ace, "RPC_ReportText", "Battle will start in 3 seconds.");
		Assert.Equal("Battle will start in 3 seconds.", Shown(env));
		PhotonNetwork.HostRPC(view, ace, "RPC_SpawnPlayerAt", "spawnSpot_Airbase_fighter_2");
		Assert.Equal(Spot("spawnSpot_Airbase_fighter_2"), env.GetComponent<GameManager>().player.transform.position);

		// Ace's report of its kill by this client credits it here.
		int kills = GlobalPilotProfile.online_profile_AA_Kills;
		// A report naming this client as killer adds one session and one profile air kill, writes
		// the chat line and shows the credit.
		PhotonNetwork.HostRPC(view, ace, "RPC_ReportKillCreditTo", ace, PhotonNetwork.player, 1);
		Assert.Equal(1, GlobalGameSession.my_Air_kills);
		Assert.Equal(kills + 1, GlobalPilotProfile.online_profile_AA_Kills);
		ChatBraretia chat = env.GetComponentInChildren<ChatBraretia>();
		Assert.Equal("Ace killed by Viper", chat.messages[chat.messages.Count - 1]);
		Assert.StartsWith("Air target kill credit +1", Shown(env));
		// A rescue on the other side is not shown here.
		PhotonNetwork.HostRPC(view, ace, "RPC_PilotRescued", Global.playerSide + 1);
		Assert.StartsWith("Air target kill credit +1", Shown(env));

		// This client's reports go out to the others: its own downing credited to Ace, a rescue, a landed chute.
		env.BroadcastMessage("AIR_kill_report", ace);
		Assert.Contains("RPC_ReportKillCreditTo(Viper, Ace, 1)", PhotonNetwork.HostSent);
		Assert.Equal(1, GlobalGameSession.my_Air_kills);
		Assert.Equal("Viper killed by Ace", chat.messages[chat.messages.Count - 1]);
		GameObject pilot = new GameObject("DownedPilot");
		env.BroadcastMessage("PilotRescued", pilot);
		Assert.Contains("RPC_PilotRescued(" + Global.playerSide + ")", PhotonNetwork.HostSent);
		Assert.Equal("Pilot is rescued!", Shown(env));
		Host.Frame();
		// The rescued pilot object is destroyed by the next frame, which Unity's overloaded ==
		// reports as equal to null.
		Assert.True(pilot == null);
		env.BroadcastMessage("PlayerParachuteLanded");
		Assert.Contains("RPC_PlayerParachuteLanded(Viper, " + Global.playerSide + ")", PhotonNetwork.HostSent);
		Assert.Empty(Debug.errors);
	}
}
