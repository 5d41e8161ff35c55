using UnityEngine;
using Xunit;

// J30: the missions in the flight scene `main` (MissionManager, Mission1..Mission10, waypoints, triggers, the
// dynamic mission, the turn-point course) and the unlock of the next mission in the mission select.
public class MissionsTests
{
	// A mission's flight up to the start panel's tap (which sends MissionStart), through the UI camera.
	// The menus' choices that the flight reads (chosen) are made once the host has started the play afresh.
	static GameObject Fly(string mission, string aircraft, System.Action chosen = null)
	{
		Scenes.StartMission(mission, aircraft);
		if (chosen != null) chosen();
		Host.Run(5f);
		Tap("tapStart");
		return GameObject.FindGameObjectWithTag("Player");
	}

	// A finger on a button, seen by the flight's UI camera or a menu's main camera (with its TouchInput).
	static void Tap(string button)
	{
		GameObject ui = GameObject.FindGameObjectWithTag("UICamera");
		Vector3 at = (ui != null ? ui.camera : Camera.main).WorldToScreenPoint(GameObject.Find(button).transform.position);
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended })
		{
			Host.Touches(new Touch { fingerId = 0, position = at, phase = phase });
			Host.Frame();
		}
		Host.Touches();
	}

	// The player's aircraft brought to a place of the mission: a helicopter sets down there at rest, a jet (in the
	// air since its start) passes over it at 50 m. The place is taken from the sea level.
	static void Move(GameObject player, float x, float z, float seconds)
	{
		Vector3 sea = FlightUI.SeaLevel();
		bool flying = player.transform.position.y - sea.y > 50f;
		player.transform.position = sea + new Vector3(x, flying ? 50f : player.transform.position.y - sea.y, z);
		if (!flying) player.rigidbody.velocity = Vector3.zero;
		Host.Run(seconds);
	}

	// What the missions last sent to the radio (NaviText on the flight environment) with showTexts.
	static string[] Radio()
	{
		NaviText navi = GameObject.FindGameObjectWithTag("FlightEnvironment").GetComponent<NaviText>();
		return (string[])typeof(NaviText).GetField("multi_texts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(navi);
	}

	static MissionManager Manager() { return Object.FindObjectOfType<MissionManager>(); }

	// A hit as a round or a crash delivers it: full damage from the given side.
	static void Hit(GameObject unit, float side) { unit.BroadcastMessage("Damage", new Vector2(1000f, side)); }

	static CameraMover UICamera() { return GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>(); }

	// Mission1 chosen in the mission select and flown with the first aircraft that the aircraft select offers for it,
	// the H-19.
	[Fact]
	public void MissionOneWonUnlocksMissionTwoInTheMissionSelect()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Application.LoadLevel("missions");
		Host.Frames(2);
		Tap("btnContinue");
		Host.Run(1.1f);
		Assert.Equal("H-19 Chickasaw", Object.FindObjectOfType<AircraftSelectManager>().txtTitle.text);
		Tap("btnTakeOff");
		Host.Run(5f);
		Tap("tapStart");
		GameObject heli = GameObject.FindGameObjectWithTag("Player");
		Assert.StartsWith("heli_H-19_player", heli.name);
		Host.Run(6f);
		Assert.Equal("This HQ, welcome to your first mission.", Radio()[0]);
		Assert.True(GameObject.Find("Troops").activeSelf);

		Move(heli, 497f, 0f, 1f);
		Assert.Equal(1, Manager().currentWP);
		Assert.Equal("Loading troop.", Radio()[1]);
		Move(heli, 0f, 2000f, 6f);
		Assert.Equal(2, Manager().currentWP);
		Assert.Equal("Troop deployed. Clear for Return To Base.", Radio()[1]);
		Assert.False(GameObject.Find("uiControlInflightEndGame") != null);
		Move(heli, 0f, -800f, 1.5f);
		Assert.Equal("Mission #1 completed.", Radio()[0]);
		// Mission 2 stands at index 2 of the select, whose lock key is numbered from 1 (index 0 is the debug profile).
		Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyMissionLock + "3"));
		Assert.Contains("Unlocked Mission #2", GUI.labels);

		// The end-game button that the won mission shows opens the menu; its end game leads to the result.
		Tap("tapMenu");
		Host.Run(0.3f);
		GameObject.Find("InFlightPanel").SendMessage("btnEndGame");
		Host.Frames(2);
		Assert.Equal("session_result", Application.loadedLevelName);
		Assert.Equal("2", Object.FindObjectOfType<MissionResultController>().txtRescues.text);
		Assert.Empty(Debug.errors);

		Application.LoadLevel("missions");
		Host.Frames(2);
		MissionSelectionManager select = Object.FindObjectOfType<MissionSelectionManager>();
		select.SendMessage("TouchTap", "btnNext");
		Host.Frame();
		Assert.Equal("mission2", select.txtTitle.text);
		Assert.True(select.btnContinue.activeSelf);
		Assert.False(select.btnFreeUnlock.activeSelf);
	}

	// Missions 2 and 3: each sling load is the pickup, the hook-up (HoistAttached from the cargo), the drop zone
	// and the release there (HoistReleased); the last drop and home win the mission and open the next.
	[Fact]
	public void SlingMissionsCountHookUpAndReleaseOfEachLoadAndOpenTheNext()
	{
		foreach (int loads in new[] { 2, 1 })
		{
			string name = loads == 2 ? "Mission2" : "Mission3";
			GameObject heli = Fly(name, Scenes.heliName);
			Host.Run(4f);
			Assert.Equal("Welcome to Mission #" + (4 - loads) + ".", Radio()[0]);
			for (int i = 0; i < loads; i++)
			{
				GameObject cargo = GameObject.Find(i == 0 ? "Howitzer" : "Truck");
				Vector3 at = cargo.transform.position - FlightUI.SeaLevel();
				Move(heli, at.x + 30f, at.z, 0.5f);
				Assert.Equal(4 * i + 1, Manager().currentWP);
				heli.transform.position = cargo.transform.position + new Vector3(0f, 2.8f, 0f);
				Host.Run(0.5f);
				Assert.Equal(HoistAttacher.HoistStatus.Attached, cargo.GetComponent<HoistAttacher>().hoistStatus);
				Assert.Equal(4 * i + 2, Manager().currentWP);
				Assert.Equal("Sling attached and secured.", Radio()[0]);
				// Flown with the load under it to the drop zone.
				Vector3 drop = FlightUI.SeaLevel() + new Vector3(0f, 0f, 2000f) - cargo.transform.position;
				drop.y = 0f;
				heli.transform.position += drop;
				cargo.transform.position += drop;
				Host.Run(0.5f);
				Assert.Equal(4 * i + 3, Manager().currentWP);
				Host.Run(3.5f);
				Assert.Equal(4 * i + 4, Manager().currentWP);
				Assert.Equal("Equipment dropped!", Radio()[0]);
			}
			Move(heli, 0f, -800f, 1.5f);
			Assert.Equal("Mission #" + (4 - loads) + " completed succesfully.", Radio()[0]);
			Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyMissionLock + (6 - loads)));
			Assert.Empty(Debug.errors);
		}
	}

	// Missions 4 to 10 take a sling load's reports too: in Mission5 the hoist hooks a load up and lets it go over the
	// drop-off zone, each counting one waypoint, and home then wins the mission.
	[Fact]
	public void StrikeMissionCountsTheHookUpAndReleaseOfASlingLoad()
	{
		GameObject heli = Fly("Mission5", Scenes.heliName);
		HoistAttacher cargo = Scenes.SlingLoad(Manager().gameObject, "Crate", new Vector3(800f, 1f, 0f), new Vector3(800f, 0f, 600f));
		Host.Run(4f);
		heli.transform.position = cargo.transform.position + new Vector3(0f, 2.8f, 0f);
		heli.rigidbody.velocity = Vector3.zero;
		Host.Run(0.5f);
		Assert.Same(heli.rigidbody, cargo.GetComponent<SpringJoint>().connectedBody);
		Assert.Equal(1, Manager().currentWP);
		Assert.Equal("This HQ, enemy is now attacking another bridge nearby.", Radio()[0]);
		heli.transform.position += new Vector3(0f, 0f, 600f);
		cargo.transform.position += new Vector3(0f, 0f, 600f);
		Host.Run(0.5f);
		Assert.Equal(HoistAttacher.HoistStatus.Waiting, cargo.hoistStatus);
		Assert.Equal(1, Manager().currentWP);
		Host.Run(3.5f);
		Assert.Null(cargo.GetComponent<SpringJoint>());
		Assert.Equal(2, Manager().currentWP);
		Assert.Equal("HQ, the bridge is now under our control. Over!", Radio()[0]);
		Move(heli, 0f, -800f, 1.5f);
		Assert.Equal("Mission #5 completed succesfully.", Radio()[0]);
		Assert.Empty(Debug.errors);
	}

	// Missions 4 to 10: reach each area, destroy its units (counted by the Destroy waypoint once all are gone),
	// then home; each mission's own parts follow its waypoints, and a win opens the next mission.
	[Fact]
	public void StrikeMissionsCountTheirAreasAndTargetsAndOpenTheNext()
	{
		for (int n = 4; n <= 10; n++)
		{
			GameObject player = Fly("Mission" + n, n <= 6 ? Scenes.heliName : Scenes.jetName);
			Host.Run(4f);
			Assert.Equal("Welcome to Mission #" + n + ".", Radio()[0]);
			// Past the units' 60 s of grace against damage.
			Host.Run(53f);
			string[] areas = n == 5 || n == 6 ? new[] { "A" } : new[] { "A", "B" };
			for (int a = 0; a < areas.Length; a++)
			{
				Move(player, 2000f * a, 1500f, 0.5f);
				Assert.Equal(2 * a + 1, Manager().currentWP);
				Hit(GameObject.Find("Target_" + areas[a] + "1"), 1f);
				Host.Run(1.5f);
				Assert.Equal(2 * a + 1, Manager().currentWP);
				Hit(GameObject.Find("Target_" + areas[a] + "2"), 1f);
				Host.Run(2.5f);
				Assert.Equal(2 * a + 2, Manager().currentWP);
				if (n == 4 && a == 0) Assert.True(GameObject.Find("AI_UH-1B_second") != null);
				if (n == 4 && a == 0) Assert.Equal("We send another Huey Gunship to help you guys out, Over!", Radio()[9]);
				if (n == 7 || n == 8) Assert.Equal("AI_WP_Group_" + (a + 2), GameObject.Find("AI_O-1_BirdDog").GetComponent<AI_FixedWing_Aircraft>().tTarget.name);
				if (n == 9) Assert.True(GameObject.Find(a == 0 ? "Bogies" : "RTB") != null);
			}
			Move(player, 0f, -800f, 1.5f);
			// Mission9's way home is also its success trigger, whose welcome follows the completion.
			Assert.Equal(n == 9 ? "FALCON ONE, welcome home." : "Mission #" + n + " completed succesfully.", Radio()[0]);
			Assert.Equal(n < 10 ? 0 : 1, PlayerPrefs.GetInt(Utils.keyMissionLock + (n + 2), 1));
			Assert.Equal(n == 9 ? 1 : 0, GlobalGameSession.my_victories);
			Assert.True(Debug.errors.Count == 0, "mission " + n + ": " + string.Join("\n", Debug.errors));
		}
	}

	// The player shot down: the mission fails on the radio, the UI camera goes to the player-down place, and the
	// session's result counts the death.
	[Fact]
	public void PlayerDownFailsTheMissionAndTheResultCountsTheDeath()
	{
		GameObject heli = Fly("Mission5", Scenes.heliName);
		Host.Run(60f);
		Hit(heli, 2f);
		Host.Run(1f);
		Assert.Equal(new[] { "Player helicopter destroyed.", "Mission failed!" }, Radio());
		Assert.Equal(4, UICamera().currentIndex);
		Assert.Equal(UICamera().positions[4].position.x, UICamera().transform.position.x, 1);
		Assert.Equal(0, Manager().currentWP);
		// The crash report (PlayerCrashedReport) reaches the flight environment's room relay offline too.
		Assert.Equal(Scenes.heliName, PlayerPrefs.GetString(GlobalKey.lastCrashAircraftName));
		Assert.Empty(Debug.errors);

		Tap("tapPause");
		Host.Run(0.3f);
		GameObject.Find("InFlightPanel").SendMessage("btnEndGame");
		Host.Frames(2);
		MissionResultController result = Object.FindObjectOfType<MissionResultController>();
		Assert.Equal("1", result.txtDeaths.text);
		Assert.Equal("0", result.txtVictories.text);
		Assert.False(PlayerPrefs.HasKey(Utils.keyMissionLock + "7"));
	}

	// A jet that the select offers, shot down in Mission7: it blows up and leaves the scene, so it flies on to no
	// waypoint and mission 9 stays locked (the blow-up is the systems' part of the prefab, JetSystems).
	[Fact]
	public void PlayerDownLeavesTheSceneAndTheNextMissionStaysLocked()
	{
		GameObject jet = Fly("Mission7", "jet_F100D_player");
		Host.Run(60f);
		Hit(jet, 2f);
		Host.Run(3f);
		Assert.True(jet == null);
		Assert.Equal("Mission failed!", Radio()[1]);
		int wp = Manager().currentWP;
		Host.Run(20f);
		Assert.Equal(wp, Manager().currentWP);
		Assert.False(PlayerPrefs.HasKey(Utils.keyMissionLock + "9"));
		Assert.Empty(Debug.errors);
	}

	// Mission10's bombers: losing one is told at once, and ten seconds later MissionManager ends the mission as
	// failed (UI camera to the player-down place, the player's engine off and its autopilot on).
	[Fact]
	public void LosingABomberEndsMissionTenAsFailed()
	{
		GameObject jet = Fly("Mission10", Scenes.jetName);
		SimPlaneAutoPilot autoPilot = jet.GetComponentInChildren<SimPlaneAutoPilot>();
		Host.Run(57f);
		Assert.False(autoPilot.activate);
		Hit(GameObject.Find("AI_B-52_lead"), 2f);
		Host.Run(1f);
		Assert.Contains("B-52 shot downed!.........\nMission failed!", GUI.labels);
		Assert.Equal(1, UICamera().currentIndex);
		Host.Run(10f);
		Assert.Equal(4, UICamera().currentIndex);
		Assert.False(jet.GetComponentInChildren<SimTurbineEngine>().engineON);
		// The autopilot has the controls, the pilot's stick no longer.
		Assert.True(autoPilot.activate);
		Assert.False(jet.GetComponent<SimAircraftControl>().enablePilotInput);
		Assert.Empty(Debug.errors);
	}

	// The dynamic mission judges the end from the player's side (set by the aircraft select): a player of side 2
	// wins when side 1 has lost its primary targets, and loses when its own are gone.
	[Fact]
	public void DynamicMissionJudgesTheEndForThePlayersSide()
	{
		foreach (int lost in new[] { 1, 2 })
		{
			Fly("Dyn_Mission", Scenes.heliName, () => { GlobalDist.gameDist = GlobalDist.GameDistribution.USAF; Global.playerSide = 2; });
			Host.Run(3f);
			Assert.Equal("Destroy the enemy's primary targets.", Radio()[0]);
			Host.Run(54f);
			Hit(GameObject.Find("Primary_" + lost + "_1"), 3 - lost);
			Hit(GameObject.Find("Primary_" + lost + "_2"), 3 - lost);
			Host.Run(5f);
			Assert.Equal(lost == 1 ? "Main Objective Accomplished!" : "Main Objective Failed!", Radio()[0]);
			Assert.Equal(lost == 1 ? 1 : 0, GlobalGameSession.my_victories);
			Assert.Null(Object.FindObjectOfType<Dyn_MissionController>());
		}
	}

	// Mission6's navigation route: ten seconds in, its first point shows and tells its text; passing within
	// 1.5 km of it brings the next, which shows the colored smoke.
	[Fact]
	public void NavigationPointsAdvanceAsThePlayerPassesThem()
	{
		GameObject heli = Fly("Mission6", Scenes.heliName);
		Host.Run(4f);
		Assert.False(GameObject.Find("NP1") != null);
		Host.Run(2f);
		Assert.True(GameObject.Find("NP1") != null);
		Assert.Equal(new[] { "Mark the bunkers with colored smoke." }, Radio());
		Assert.False(GameObject.Find("ColoredSmoke") != null);
		Move(heli, 0f, 200f, 1.2f);
		Assert.False(GameObject.Find("NP1") != null);
		Assert.True(GameObject.Find("NP2") != null);
		Assert.True(GameObject.Find("ColoredSmoke") != null);
		Assert.Equal(1, Object.FindObjectOfType<PlayerWaypointController>().iWP);
	}

	// The turn-point course in competition mode (the stored setting): only the current turn point is out, each
	// counts once and in order, and the last finishes the race; without the setting the course stays hidden.
	[Fact]
	public void TurnPointsAreFlownInOrderInCompetitionModeOnly()
	{
		foreach (int mode in new[] { 1, 0 })
		{
			Scenes.StartMission("Competition", Scenes.heliName);
			PlayerPrefs.SetInt(Utils.keyCompetitionMode, mode);
			Host.Run(5f);
			GameObject heli = GameObject.FindGameObjectWithTag("Player");
			TurnPointManager course = Object.FindObjectOfType<TurnPointManager>();
			Assert.Equal(mode == 1, course.TurnPoints[0].activeSelf);
			if (mode == 0) { Assert.False(course.TurnPoints[1].activeSelf || course.TurnPoints[2].activeSelf); continue; }
			Move(heli, 1000f, 1000f, 0.5f);
			Assert.Equal(0, course.currentTP);
			for (int i = 0; i < 3; i++)
			{
				Move(heli, 1000f * i, 1000f, 0.5f);
				Assert.True(course.TurnPoints[i].GetComponent<TurnPoint>().isReached);
			}
			Assert.Equal(2, course.currentTP);
			Assert.True(course.isFinished);
			Assert.Contains("Race finished!", GUI.labels);
		}
	}
}
