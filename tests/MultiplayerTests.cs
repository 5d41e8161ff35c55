/*
 * Exercises online flight against an in-process Photon cloud: this client plays "Viper" through
 * the game's own components, while the PhotonNetwork Host* calls play the other clients by adding
 * rooms and players, sending RPCs, instantiating objects and streaming their positions. What this
 * client sends is read back from PhotonNetwork.HostSent as "Name(args)" strings, and Debug.errors
 * is checked to stay empty. Join builds the flight through OnlineTests.EnterFlight and then Room,
 * which either enters Ace's room or makes a new one before tapping start. The static ace field
 * carries the room's master from Room to the later Host* calls.
 */
using UnityEngine;
using Xunit;

// J31-J32: multiplayer in flight, chat and moderation, on the Photon stand-in's in-process cloud; the other
// clients are played by its Host* methods.
public class MultiplayerTests
{
	/// <summary>
	/// The room's master when Ace's room is joined, and null when this client made the room; the
	/// Host* calls use it as the sender of Ace's RPCs, streams and instantiations.
	/// </summary>
	static PhotonPlayer ace;

	/// <summary>The online flight of the jet as "Viper" through the menus (the dogfight mission, public play):
	/// Ace's room (Ace is master) is joined from the lobby, or, with no room, a new room is made (this client is
	/// master). Returns the flight environment.</summary>
	static GameObject Join(bool aceHasRoom)
	{
		Scenes.Start();
		return Room(OnlineTests.EnterFlight(2), aceHasRoom);
	}

	static GameObject Room(GameObject env, bool aceHasRoom)
	{
		// Ace's room, named room_1.0_Ace with up to 6 players, is added before the game start and
		// the lobby's 1.2 s, so the lobby has a RoomItemController to join it through.
		if (aceHasRoom) PhotonNetwork.HostAddRoom(Global.composeGameVersion(), "room_1.0_Ace", 6, "Ace");
		OnlineTests.AwaitGameStart();
		Host.Run(1.2f);
		GameObject lobby = OnlineTests.Lobby(env);
		// Joining goes through the listed room's own button; without a room, the lobby's new-room
		// button makes one with this client as master.
		if (aceHasRoom) lobby.GetComponentInChildren<RoomItemController>().SendMessage("btnJoinRoom");
		else lobby.SendMessage("btnNewRoom");
		Host.Frame();
		// After one frame the joined room's master is Ace; in a room of its own this client has no
		// one else, so ace stays null.
		ace = aceHasRoom ? PhotonNetwork.masterClient : null;
		FlightUI.Touch("tapStart", Vector2.zero);
		return env;
	}

	/// <summary>
	/// The network game manager's view, which carries the spawn-spot requests and the
	/// RPC_ClearedToSpawn reply.
	/// </summary>
	static PhotonView NetView(GameObject env) { return env.transform.Find("GameManagerNET_Unlimited").GetComponent<PhotonView>(); }

	/// <summary>Ace's aircraft, an F-100D that the aircraft select offers, instantiated on its client at the second
	/// fighter spot, its stream standing there, once its observer is here.</summary>
	static GameObject AceAircraft()
	{
		// The instantiation data name the spawn spot, and a first stream of zero position and
		// velocity leaves the observer standing on that spot, as the first fact checks; 0.6 s lets
		// the observer be built.
		GameObject aceNet = PhotonNetwork.HostInstantiate(ace, "jet_F100D_player_network", Vector3.zero, Quaternion.identity, new object[] { "spawnSpot_Airbase_fighter_2" });
		PhotonNetwork.HostSerialize(aceNet.GetComponent<PhotonView>(), ace, Vector3.zero, Quaternion.identity, Vector3.zero);
		Host.Run(0.6f);
		return aceNet;
	}

	[Fact]
	public void JoinerSpawnsAtTheMastersSpotTakesItsSettingsSeesAnotherAircraftMoveAndSendsItsHitsToTheOwner()
	{
		// As a joiner this client first asks the master for its net settings, a time sync and an
		// airbase fighter spawn spot, each request carrying the callsign.
		GameObject env = Join(true);
		Assert.Contains("RequestNetSettings(Viper)", PhotonNetwork.HostSent);
		Assert.Contains("RequestTimeSync(Viper)", PhotonNetwork.HostSent);
		Assert.Contains("RPC_RequestSpawnSpot(Viper, Airbase, fighter)", PhotonNetwork.HostSent);

		// The master's replies: its rules, its time of day (to the settings sync's view), and a spawn spot.
		PhotonView sync = env.GetComponentInChildren<GameNetworkSettingSync>().photonView;
		// Of these six flags only the no-damage and friendly-fire results are checked below.
		PhotonNetwork.HostRPC(sync, ace, "ReplyNetSettings", true, false, true, false, true, false);
		// A time of day of 18:45; the minute is compared rounded to zero decimals.
		PhotonNetwork.HostRPC(sync, ace, "ReplyTimeSync", 18f, 45f);
		// The master clears spot 1, leaving spot 2 for Ace's aircraft below; 1.5 s lets the
		// settings apply and the aircraft spawn.
		PhotonNetwork.HostRPC(NetView(env), ace, "RPC_ClearedToSpawn", "spawnSpot_Airbase_fighter_1");
		Host.Run(1.5f);
		Assert.True(GlobalNetwork.isNoDamage);
		Assert.False(GlobalNetwork.isAllowFriendlyFires);
		SunMoonController sky = (SunMoonController)Object.FindObjectOfType(typeof(SunMoonController));
		Assert.Equal(18f, sky.hour);
		Assert.Equal(45f, sky.minute, 0);
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal(OnlineTests.Spot("spawnSpot_Airbase_fighter_1").z, jet.transform.position.z, 1);
		// The spawned aircraft's state sync reports to this client's own PlayerManagerNET, the one
		// that GameManager holds as player.
		Assert.Equal(env.GetComponent<GameManager>().player.GetComponent<PlayerManagerNET>(), jet.GetComponent<StateSyncNET>().parentNETManager);

		// Ace's aircraft, instantiated on its client, appears here as an observer and moves from Ace's stream.
		GameObject aceNet = AceAircraft();
		GameObject observer = aceNet.GetComponent<PlayerManagerNET>().player;
		Assert.Equal("Ace", observer.GetComponent<OwnerInfo>().ownerName);
		Vector3 spot = OnlineTests.Spot("spawnSpot_Airbase_fighter_2");
		Assert.Equal(spot, observer.transform.position);
		// Ace's stream puts the aircraft 20 m forward, moving at 2 m/s; after 2 s the observer
		// lies 15 to 30 m past the spot, a range that does not fix how it eases toward or beyond
		// the 20 m sent.
		PhotonNetwork.HostSerialize(aceNet.GetComponent<PhotonView>(), ace, new Vector3(0f, 0f, 20f), Quaternion.identity, new Vector3(0f, 0f, 2f));
		Host.Run(2f);
		Assert.InRange(observer.transform.position.z - spot.z, 15f, 30f);

		// A hit on Ace's aircraft here goes to Ace.
		observer.BroadcastMessage("Damage", new Vector2(25f, 2f));
		Assert.Contains("RPC_Damage((25.0, 2.0))", PhotonNetwork.HostSent);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void MasterSpawnsRequestedUnitsSendsTheirHealthLoadsTheMissionAndAnswersALateJoinersStateRequest()
	{
		// Join(false) makes a room of its own, so this client is the master and ace stays null.
		GameObject env = Join(false);
		Assert.True(PhotonNetwork.isMasterClient);
		// The request's data are rotation, position from sea level, prefab name and side 2, in
		// that order.
		env.BroadcastMessage("RequestSpawnSceneObject", new object[] { Quaternion.identity, new Vector3(0f, 2f, 300f), Scenes.staticUnitName, 2 });
		Host.Run(1.5f);
		StaticObjectManagerNET unit = (StaticObjectManagerNET)Object.FindObjectOfType(typeof(StaticObjectManagerNET));
		// The unit stands where the master asked, from the scene's sea level.
		Assert.Equal(new Vector3(0f, 2f, 300f), unit.transform.position - FlightUI.SeaLevel());
		// Spawned by the master as a scene object, the unit's view has no owning player.
		Assert.Null(unit.GetComponent<PhotonView>().owner);

		// The countdown, then the mission the master picked, loaded on every client.
		Host.Run(15f);
		Assert.Contains("RPC_CountDown(1)", PhotonNetwork.HostSent);
		Dyn_MissionManagerNetwork missions = env.GetComponentInChildren<Dyn_MissionManagerNetwork>();
		Assert.Contains("RPC_LoadMission(" + missions.missionIndex + ")", PhotonNetwork.HostSent);
		// The mission's first child holds its targets; that child's name begins the path that the
		// target RPCs carry.
		Transform targets = missions.currentMission.transform.GetChild(0);

		// A hit on the unit after the spawn grace reaches the others as its health; a mission target destroyed
		// here is destroyed there, and a late joiner is told of it.
		Host.Run(Global.spawnGraceDamageTime);
		unit.actor.BroadcastMessage("Damage", new Vector2(30f, 2f));
		Host.Run(0.2f);
		Assert.Contains("RPC_Damage(70)", PhotonNetwork.HostSent);
		targets.Find("Bunker").SendMessageUpwards("SimDamageDestroyed", targets.Find("Bunker").gameObject);
		Assert.Contains("RPC_SimDamagaDestroyed(" + targets.name + "/Bunker)", PhotonNetwork.HostSent);
		// A local ace shadows the static field, which Join(false) left null, and plays a late
		// joiner asking for the target states and the mission.
		PhotonPlayer ace = PhotonNetwork.HostAddPlayer("Ace");
		PhotonNetwork.HostRPC(env.GetComponent<PhotonView>(), ace, "RPC_RequestObjectStates", ace, targets.name);
		PhotonNetwork.HostRPC(env.GetComponent<PhotonView>(), ace, "RPC_RequestLoadMission", ace);
		// The late joiner hears of the destroyed Bunker through RPC_SyncInitStatus, and the
		// mission load is the last call sent.
		Assert.Contains("RPC_SyncInitStatus(" + targets.name + "/Bunker)", PhotonNetwork.HostSent);
		Assert.Equal("RPC_LoadMission(" + missions.missionIndex + ")", PhotonNetwork.HostSent[PhotonNetwork.HostSent.Count - 1]);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void JoinerLoadsTheMastersMissionWithItsDestroyedTargetsAndFollowsItsUnitsStreamAndHealth()
	{
		// As a joiner this client waits for the master's mission; by 10.5 s it has asked for it.
		GameObject env = Join(true);
		PhotonView view = env.GetComponent<PhotonView>();
		Host.Run(10.5f);
		Assert.Contains("RPC_RequestLoadMission(Viper)", PhotonNetwork.HostSent);
		// Ace sends mission index 1, which loads Mission_Depot here; loading it at once asks the
		// master for the states of its target group.
		PhotonNetwork.HostRPC(view, ace, "RPC_LoadMission", 1);
		Dyn_MissionManagerNetwork missions = env.GetComponentInChildren<Dyn_MissionManagerNetwork>();
		Assert.Equal("Mission_Depot(Clone)", missions.currentMission.name);
		Assert.Contains("RPC_RequestObjectStates(Viper, Targets_Mission_Depot)", PhotonNetwork.HostSent);
		Host.Frame();
		// The master names Bunker as destroyed, so a frame later the joiner's copy has no Bunker
		// while Radar remains.
		PhotonNetwork.HostRPC(view, ace, "RPC_SyncInitStatus", "Targets_Mission_Depot/Bunker");
		Host.Frame();
		Transform targets = missions.currentMission.transform.GetChild(0);
		Assert.Null(targets.Find("Bunker"));
		Assert.NotNull(targets.Find("Radar"));

		// The master's unit: built here from its data, moved by the master's stream, its health set by the master.
		GameObject unit = PhotonNetwork.HostInstantiate(null, Scenes.staticUnitName, Vector3.zero, Quaternion.identity, new object[] { Quaternion.identity, new Vector3(0f, 2f, 300f), 12.5, 2 });
		Host.Run(1.5f);
		GameObject actor = unit.GetComponent<StaticObjectManagerNET>().actor;
		Assert.Equal("SAM_site_network(Clone)~12.5", actor.name);
		// A stream 10 m along z moves the actor, spawned 300 m out, to between 305 and 310.5 on z
		// after 2 s.
		PhotonNetwork.HostSerialize(unit.GetComponent<PhotonView>(), ace, new Vector3(0f, 0f, 10f), Quaternion.identity, Vector3.zero);
		Host.Run(2f);
		Assert.InRange(actor.transform.position.z, 305f, 310.5f);
		// RPC_Damage carries the health, as the master sent 70 after a 30 hit above, so the
		// actor's health becomes the 40 sent.
		PhotonNetwork.HostRPC(unit.GetComponent<PhotonView>(), ace, "RPC_Damage", 40f);
		Assert.Equal(40f, actor.GetComponent<SimDamagablePart>().health);
		Assert.Empty(Debug.errors);
	}

	/// <summary>Types a line on the chat's keyboard, opened by the in-flight panel's chat tap, and closes it; the chat
	/// sends it on its next GUI pass.</summary>
	static void Type(ChatBraretia chat, string text)
	{
		// The chat tap opens the keyboard; filling its text and marking it inactive acts as the
		// player closing it, and the frame lets the chat's GUI pass read and send the line.
		FlightUI.Touch("tapChat", Vector2.zero);
		TouchScreenKeyboard.hostOpened.text = text;
		TouchScreenKeyboard.hostOpened.active = false;
		Host.Frame();
	}

	static string Last(ChatBraretia chat) { return chat.messages[chat.messages.Count - 1]; }

	[Fact]
	public void TypedChatReachesTheRoomOthersLinesShowHereAndABanFromTheMasterShutsThePlayerOutOfTheRoom()
	{
		GameObject env = Join(true);
		ChatBraretia chat = env.GetComponentInChildren<ChatBraretia>();
		// A fresh chat box ends with the hint for the clr command.
		Assert.Equal("Enter \"clr\" to empty chat box.", Last(chat));
		Type(chat, "cover me at the bridge");
		// The line goes to the room with the sender's side, and is shown here under the callsign
		// and actor number, Viper being player 2.
		Assert.Contains("RPC_SendChatMessage(cover me at the bridge, " + Global.playerSide + ")", PhotonNetwork.HostSent);
		Assert.Equal("[Viper(2)] cover me at the bridge", Last(chat));
		PhotonView chatView = chat.GetComponent<PhotonView>();
		// Ace's line from the other side still shows here, in the online mode that Join leaves
		// set.
		PhotonNetwork.HostRPC(chatView, ace, "RPC_SendChatMessage", "on my way", Global.playerSide + 1);
		Assert.Equal("[Ace(1)] on my way", Last(chat));

		// A ban from a player who is not the master is not obeyed.
		PhotonNetwork.HostRPC(chatView, PhotonNetwork.HostAddPlayer("Bandit"), "RPC_Ban", PhotonNetwork.player.ID);
		Assert.NotNull(PhotonNetwork.room);
		// From the master the ban is obeyed: the room name and a return message are stored, the
		// latter for the intro to show once, and the client leaves the room and disconnects.
		PhotonNetwork.HostRPC(chatView, ace, "RPC_Ban", PhotonNetwork.player.ID);
		Assert.Equal("room_1.0_Ace", PlayerPrefs.GetString(Utils.keyBanFromRoomName));
		Assert.Equal("You are banned from the room.", PlayerPrefs.GetString(Utils.keyReturnMessage));
		Assert.Null(PhotonNetwork.room);
		Assert.False(PhotonNetwork.connected);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ChatCommandsAskTwiceBeforeABanRefuseSelfBansAndUnknownPlayersAndClearTheBox()
	{
		GameObject env = Join(true);
		ChatBraretia chat = env.GetComponentInChildren<ChatBraretia>();
		// Player 2 is this client, so its ban is refused; player 1 is Ace, whose first request
		// only asks for confirmation and whose second sends RPC_Ban(1).
		Type(chat, "admin_ban_command_placeholder 2");
		Assert.Equal("You cannot ban yourself.", Last(chat));
		Type(chat, "admin_ban_command_placeholder 1");
		Assert.Equal("Type your request one more time to confirm.", Last(chat));
		Assert.DoesNotContain("RPC_Ban(1)", PhotonNetwork.HostSent);
		Type(chat, "admin_ban_command_placeholder 1");
		Assert.Equal("Ban Ace order executed!", Last(chat));
		Assert.Contains("RPC_Ban(1)", PhotonNetwork.HostSent);
		// An unknown ID gets an error line, and the typed line then goes out as ordinary chat,
		// shown last.
		Type(chat, "admin_ban_command_placeholder 9");
		Assert.Equal("Cannot find Player ID: 9", chat.messages[chat.messages.Count - 2]);
		Assert.Equal("[Viper(2)] admin_ban_command_placeholder 9", Last(chat));
		// lsplayers lists each player as name(ID) followed by " | ".
		Type(chat, "lsplayers");
		Assert.Equal("Ace(1) | Viper(2) | ", Last(chat));
		Type(chat, "clr");
		Assert.Empty(chat.messages);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OutsideUnlimitedOnlyLinesWithAPeriodCrossSidesAndLongLinesSplitInTwo()
	{
		GameObject env = Join(true);
		// In NoFriendlyFire mode a line from the other side is dropped unless it contains a
		// period, in which case it is shown marked [ALL].
		Global.onlineMode = Global.OnlineMode.NoFriendlyFire;
		ChatBraretia chat = env.GetComponentInChildren<ChatBraretia>();
		PhotonView chatView = chat.GetComponent<PhotonView>();
		int shown = chat.messages.Count;
		PhotonNetwork.HostRPC(chatView, ace, "RPC_SendChatMessage", "enemy only", Global.playerSide + 1);
		Assert.Equal(shown, chat.messages.Count);
		PhotonNetwork.HostRPC(chatView, ace, "RPC_SendChatMessage", "good fight.", Global.playerSide + 1);
		Assert.Equal("[Ace(1)] [ALL]: good fight.", Last(chat));
		// A 105-character line from the own side is split: the first 45 characters show under
		// [Ace(1)], and the rest under [Ace] cut to 45, so 15 of the 60 b's are not shown.
		PhotonNetwork.HostRPC(chatView, ace, "RPC_SendChatMessage", new string('a', 45) + new string('b', 60), Global.playerSide);
		Assert.Equal("[Ace(1)] " + new string('a', 45), chat.messages[chat.messages.Count - 2]);
		Assert.Equal("[Ace] " + new string('b', 45), Last(chat));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AProhibitedWordIsWarnedOnceThenItsWriterIsBannedFromTheRoom()
	{
		GameObject env = Join(true);
		ChatBraretia chat = env.GetComponentInChildren<ChatBraretia>();
		// The first line with a prohibited word is held back with a warning and nothing is sent;
		// the second bans its writer, player 2, from the room.
		Type(chat, "shit happens");
		Assert.Equal("You will be banned immediately if this action is repeated.", Last(chat));
		Assert.DoesNotContain("RPC_SendChatMessage", string.Join(" ", PhotonNetwork.HostSent));
		Type(chat, "shit again");
		Assert.Contains("RPC_Ban(2)", PhotonNetwork.HostSent);
		Assert.Equal("room_1.0_Ace", PlayerPrefs.GetString(Utils.keyBanFromRoomName));
		Assert.Null(PhotonNetwork.room);
		// The ban shut this client out at once, so its announcement of the ban finds no room to go to.
		Assert.StartsWith("Error: RPC_SendChatMessage: not in a room", Assert.Single(Debug.errors));
	}

	[Fact]
	public void OwnAircraftAnswersAStateRequestAndSendsItsGearAndLossWhileAnotherAircraftFollowsItsOwnersGearAndLoss()
	{
		GameObject env = Join(true);
		// Cleared to spawn at spot 1 so that the own aircraft exists to answer Ace's state
		// request.
		PhotonNetwork.HostRPC(NetView(env), ace, "RPC_ClearedToSpawn", "spawnSpot_Airbase_fighter_1");
		Host.Run(1f);
		GameObject net = env.GetComponent<GameManager>().player;
		// Answering the state request, the own aircraft sends its gear as down; the gear tap then
		// sends RPC_LandingGearUp as the last call.
		PhotonNetwork.HostRPC(net.GetComponent<PhotonView>(), ace, "RPC_InitialStateSync");
		Assert.Contains("RPC_LandingGearDown()", PhotonNetwork.HostSent);
		GameObject.FindGameObjectWithTag("Player").BroadcastMessage("TouchTap", "tapGear");
		Assert.Equal("RPC_LandingGearUp()", PhotonNetwork.HostSent[PhotonNetwork.HostSent.Count - 1]);

		// Built here, Ace's aircraft asks Ace for its state with RPC_InitialStateSync; Ace's
		// gear-up reply shows the up model and hides the down one.
		GameObject aceNet = AceAircraft();
		Host.Run(2f);
		Assert.Contains("RPC_InitialStateSync()", PhotonNetwork.HostSent);
		PhotonNetwork.HostRPC(aceNet.GetComponent<PhotonView>(), ace, "RPC_LandingGearUp");
		StateObserverController observer = aceNet.GetComponent<PlayerManagerNET>().player.GetComponent<StateObserverController>();
		Assert.True(observer.gearUp);
		Assert.True(observer.goLandingGearUp.activeSelf);
		Assert.False(observer.goLandingGearDown.activeSelf);

		// Destroyed: this client's aircraft tells the others; Ace's aircraft turns to its ruin here on Ace's word
		// only.
		GameObject.FindGameObjectWithTag("Player").BroadcastMessage("Destroyed");
		Assert.Contains("RPC_Destroyed()", PhotonNetwork.HostSent);
		// This RPC is sent as coming from this client, not Ace, so the observer that remains shows
		// that the sender is checked.
		PhotonNetwork.HostRPC(aceNet.GetComponent<PhotonView>(), PhotonNetwork.player, "RPC_Destroyed");
		Host.Frame();
		Assert.False(observer == null);
		PhotonNetwork.HostRPC(aceNet.GetComponent<PhotonView>(), ace, "RPC_Destroyed");
		Host.Frame();
		Assert.True(observer == null);
		Assert.NotNull(GameObject.Find("jet_F100D_player_ruin(Clone)"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void MastersWindArrivesWithItsDirectionAndSpeedsUnderTheWindManager()
	{
		GameObject env = Join(true);
		// The instantiation data are the direction as an int, the maximum speed 12 and the minimum
		// 3; the wind is put under WindManager and named with its view ID after the clone name.
		GameObject wind = PhotonNetwork.HostInstantiate(ace, Scenes.windName, Vector3.zero, Quaternion.identity, new object[] { (int)SimWind.WindDirection.NE, 12f, 3f });
		SimWind simWind = wind.GetComponent<SimWind>();
		Assert.Equal(SimWind.WindDirection.NE, simWind.windDir);
		Assert.Equal(12f, simWind.vWindMax);
		Assert.Equal(3f, simWind.vWindMin);
		Assert.Equal(env.transform.Find("WindManager"), wind.transform.parent);
		Assert.Equal(Scenes.windName + "(Clone)" + wind.GetComponent<PhotonView>().viewID.ID, wind.name);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void MasterOnlyPartsRunOnTheMasterAloneAndUnlimitedOnlyPartsInUnlimitedPlay()
	{
		GameObject env = Join(true);
		// With Ace as master the AI generator under MasterOnly stays inactive; once Ace leaves,
		// this client is master and a frame turns it on.
		Host.Frame();
		Assert.False(env.transform.Find("MasterOnly/AIGenerator").gameObject.activeSelf);
		Assert.True(env.transform.Find("GameManagerNET_Unlimited/UnlimitedOnly").gameObject.activeSelf);
		PhotonNetwork.HostRemovePlayer(ace);
		Host.Frame();
		Assert.True(env.transform.Find("MasterOnly/AIGenerator").gameObject.activeSelf);

		// The same scene in the survival mode.
		Global.onlineMode = Global.OnlineMode.Survival;
		Application.LoadLevel("main");
		Host.Frames(2);
		// Reloaded in Survival mode, the scene's UnlimitedOnly part stays inactive.
		Assert.False(GameObject.Find("GameManagerNET_Unlimited").transform.Find("UnlimitedOnly").gameObject.activeSelf);
	}

	[Fact]
	public void RaceMasterCountsDownClosesTheRoomStartsTheRaceAndResultsAreShared()
	{
		// The stored competition mode, the Competition mission and the jet, online as "Viper", in a room of its own.
		Scenes.Start();
		// The competition mode is stored before the scene loads, and the online flight is set up
		// directly rather than through the menus; Room(false) then gives this client a room of its
		// own.
		PlayerPrefs.SetInt(Utils.keyCompetitionMode, 1);
		Scenes.SelectFlight(Scenes.jetName);
		Global.SelectedMissionPrefabName = "Competition";
		Global.playOnlineMode = true;
		GlobalPilotProfile.profileCallsign = "Viper";
		Application.LoadLevel("main");
		Host.Frames(2);
		GameObject env = Room(GameObject.FindWithTag("FlightEnvironment"), false);
		Host.Run(4f);
		GameObject race = env.GetComponentInChildren<CompetitionManagerNET>().gameObject;
		Assert.True(race.transform.Find("tapRaceStart").gameObject.activeSelf);
		// Bolt joins before the start tap; 20.5 s later the countdown has sent 10 with the room
		// still open, and 10 s after that the room is closed and the race started.
		PhotonPlayer bolt = PhotonNetwork.HostAddPlayer("Bolt");
		race.SendMessage("TouchTap", "tapRaceStart");
		Host.Run(20.5f);
		Assert.Contains("CountDown(10)", PhotonNetwork.HostSent);
		Assert.True(PhotonNetwork.room.open);
		Host.Run(10f);
		Assert.False(PhotonNetwork.room.open);
		Assert.Contains("RaceStart()", PhotonNetwork.HostSent);
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		// Put on the start point, scattered by its actor number (1), and launched along its heading half a second ago.
		Vector3 start = GameObject.FindWithTag("wpStartPoint").transform.position;
		// Actor number 1 puts the jet 20 m along x from the start point.
		Assert.Equal(start.x + 20f, jet.transform.position.x, 1);
		Assert.InRange(jet.transform.position.z - start.z, 30f, 40f);

		// The turn-point and finish reports go out as texts naming the callsign, and Bolt's finish
		// text arrives and shows on the NaviText.
		race.BroadcastMessage("TurnPointReached", 3);
		Assert.Contains("RPC_TurnPointReached(Viper has completed task#3)", PhotonNetwork.HostSent);
		race.BroadcastMessage("RaceFinished");
		Assert.Contains("RPC_RaceFinished(Viper has finished the race.)", PhotonNetwork.HostSent);
		PhotonNetwork.HostRPC(race.GetComponent<PhotonView>(), bolt, "RPC_RaceFinished", "Bolt has finished the race.");
		Assert.Equal("Bolt has finished the race.", FlightUI.Shown(env.GetComponentInChildren<NaviText>()));
		Assert.Empty(Debug.errors);
	}

	// The master's unit, spawned at (this client's aircraft's view ID).3 s, is named "~<ID>.3"; the aircraft is "~<ID>".
	[Fact]
	public void AnotherAircraftsMissileLocksOnTheAircraftItsOwnerNamedNotOnAUnitWhoseNameStartsAlike()
	{
		GameObject env = Join(true);
		PhotonNetwork.HostRPC(NetView(env), ace, "RPC_ClearedToSpawn", "spawnSpot_Airbase_fighter_1");
		GameObject aceNet = AceAircraft();
		Host.Run(0.9f);
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		// The unit's spawn time is parsed from the aircraft's view ID followed by ".3", so an ID
		// of 1001 gives 1001.3 and a unit name that begins like the aircraft's.
		string id = env.GetComponent<GameManager>().player.GetComponent<PhotonView>().viewID.ID.ToString();
		GameObject unit = PhotonNetwork.HostInstantiate(null, Scenes.staticUnitName, Vector3.zero, Quaternion.identity, new object[] { Quaternion.identity, new Vector3(0f, 2f, 300f), double.Parse(id + ".3"), 2 });
		Host.Run(1.5f);
		PhotonNetwork.HostRPC(aceNet.GetComponent<PhotonView>(), ace, "RPC_SetHeatSeekTarget", jet.name);
		SimHeatSeekMissile missile = aceNet.GetComponent<PlayerManagerNET>().player.GetComponentInChildren<SimHeatSeekMissile>();
		Assert.EndsWith("~" + id, jet.name);
		Assert.Equal("SAM_site_network(Clone)~" + id + ".3", unit.GetComponent<StaticObjectManagerNET>().actor.name);
		Assert.Equal(jet.transform, missile.myTarget);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OfflineTheSameFlightSpawnsWithoutTheCloudHidesTheChatAndServesItsOwnRequests()
	{
		// Started straight from Scenes.StartFlight without the lobby, PhotonNetwork runs in
		// offline mode and the aircraft's instantiation data name the Danang fighter spot.
		Scenes.StartFlight(Scenes.jetName);
		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		OnlineTests.AwaitGameStart();
		Host.Run(1.5f);
		Assert.True(PhotonNetwork.offlineMode);
		Assert.Equal("spawnSpot_Danang_fighter_1", (string)env.GetComponent<GameManager>().player.GetComponent<PhotonView>().instantiationData[0]);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Player"));
		ChatBraretia chat = env.GetComponentInChildren<ChatBraretia>();
		Assert.False(chat.tapChat.renderer.enabled);
		Assert.Empty(chat.messages);
		// hostOpened is cleared first, so the null after the tap shows that the hidden chat opened
		// no keyboard.
		TouchScreenKeyboard.hostOpened = null;
		chat.SendMessage("TouchTap", "tapChat");
		Assert.Null(TouchScreenKeyboard.hostOpened);
		// The spawn request is served at once on this client, the master-only AI generator runs,
		// and nothing goes to the cloud.
		env.BroadcastMessage("RequestSpawnSceneObject", new object[] { Quaternion.identity, new Vector3(0f, 2f, 300f), Scenes.staticUnitName, 2 });
		Assert.NotNull(Object.FindObjectOfType(typeof(StaticObjectManagerNET)));
		Assert.True(env.transform.Find("MasterOnly/AIGenerator").gameObject.activeSelf);
		Assert.Empty(PhotonNetwork.HostSent);
		Assert.Empty(Debug.errors);
	}
}
