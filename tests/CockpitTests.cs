using UnityEngine;
using Xunit;
using static FlightUI;

// J26-J27: the cockpit's instruments and HUD, the cameras and views of the flight scene `main`, run through the
// game's own components.
public class CockpitTests
{
	// Two fingers on the named pad, spread apart by `spread` world units over a few frames, then lifted.
	static void Pinch(string name, float spread)
	{
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 at = GameObject.Find(name).transform.position;
		Fingers(ui, TouchPhase.Began, at, at + Vector3.left);
		for (int i = 1; i <= 5; i++) Fingers(ui, TouchPhase.Moved, at + Vector3.right * (0.1f * i), at + Vector3.left * (1f + spread * i / 5f));
		Fingers(ui, TouchPhase.Ended, at, at + Vector3.left);
	}

	static void Fingers(Camera ui, TouchPhase phase, params Vector3[] at)
	{
		Touch[] touches = new Touch[at.Length];
		for (int i = 0; i < at.Length; i++) touches[i] = new Touch { fingerId = i, position = ui.WorldToScreenPoint(at[i]), phase = phase };
		Host.Touches(touches);
		Host.Frame();
	}

	// The flight up to the start panel's tap: from the boot (which stores the view settings), the menus' choices (the
	// side that the aircraft select gives a USAF aircraft, and `chosen`), then `main`: the player's aircraft, with its
	// cockpit, on its spawn spot.
	static GameObject Spawn(string aircraft, System.Action chosen = null)
	{
		Scenes.Start();
		Scenes.SelectFlight(aircraft);
		Global.playerSide = 1;
		if (chosen != null) chosen();
		Application.LoadLevel("main");
		return TapStart();
	}

	static Transform Part(GameObject jet, string name) { return jet.transform.Find("Panel/" + name); }

	// The texture offset that a tape scrolls to.
	static float Tape(GameObject jet, string name) { return Part(jet, name).renderer.material.GetTextureOffset("_MainTex").y; }

	static void Needle(float angle, GameObject jet, string name)
	{
		Assert.InRange(Mathf.DeltaAngle(angle, Part(jet, name).localEulerAngles.z), -2f, 2f);
	}

	[Fact]
	public void CockpitGaugesShowTheClimbingJetAndAHardPullBlacksOut()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		SimFuelConsumption fuel = jet.GetComponent<SimFuelConsumption>();
		// A vario whose needle rests 10 degrees round (minAngle): standing, it rests there.
		Part(jet, "VarioNeedle").GetComponent<SimVario>().minAngle = 10f;
		Host.Run(1f);
		Assert.InRange(Mathf.DeltaAngle(10f, Part(jet, "VarioNeedle").localEulerAngles.y), -2f, 2f);
		Touch("throttle", new Vector2(0f, 4f));
		// Past 80 m/s and below 50 m, the pilot tilts the device back to pull up (the full flight model), then holds it
		// level.
		for (int i = 0; i < 70; i++)
		{
			Host.Acceleration(new Vector3(0f, aircraft.fwdAirspeed > 80f && aircraft.altitudeAGL < 50f ? -0.2f : 0f, -1f));
			Host.Run(0.5f);
		}
		Host.Acceleration(new Vector3(0f, 0f, -1f));

		// Climbing out: about 1 g, the climb rate in feet per minute, fuel, flow and quantity, track and home.
		Assert.InRange(jet.GetComponentInChildren<Gmeter>().g, 0.9f, 1.6f);
		float fpm = aircraft.verticalSpeed * 196.85f;
		Assert.True(fpm > 300f);
		Needle(Mathf.Clamp(180f * fpm / 6000f, -180f, 180f), jet, "VSINeedle");
		// The tapes scroll 0.04 a dash: a g a dash, and downwards 1000 ft/min a dash.
		Assert.Equal(jet.GetComponentInChildren<Gmeter>().g * 0.04f, Tape(jet, "GTape"), 3);
		Assert.Equal(-fpm * 0.04f / 1000f, Tape(jet, "VSITape"), 3);
		Needle(fuel.totalFuel * 2.2f / 7000f * 320f, jet, "FuelNeedle");
		Needle(-fuel.flowRate_kg_per_hour / 1000f * 15f, jet, "FlowNeedle");
		Needle(-fuel.currentIntFuel * 0.81f * GlobalDifficulty.fuelConsumptionScale * 2.2f / 1000f * 15f, jet, "QuantityNeedle");
		Needle(-Mathf.Clamp(aircraft.vFuseAngularLocal.y * 10f, -60f, 60f), jet, "TurnNeedle");
		Assert.InRange(Mathf.DeltaAngle(120f, Part(jet, "VarioNeedle").localEulerAngles.y), -2f, 2f);
		Vector3 v = aircraft.myRigid.velocity;
		string track = Part(jet, "GPSText0").GetComponent<TextMesh>().text;
		Assert.Equal(3, track.Length);
		Assert.InRange(Mathf.DeltaAngle(int.Parse(track), Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg), -3f, 3f);
		float nm = Vector3.Distance(jet.transform.position, GameObject.FindGameObjectWithTag("wpHome").transform.position) * 0.000539957f;
		Assert.Equal(string.Format("{0: 0.0}", System.Math.Round(nm, 1)), Part(jet, "GPSText2").GetComponent<TextMesh>().text);

		// The gear up (the flaps follow it) and height to dive from; nose down to gain speed, then a pull held at about
		// 3 g, past the pilot's limit: the needle settles within 0.3 g of the load, the pilot blacks out and the HUD goes.
		Touch("tapGear", Vector2.zero);
		Host.Run(30f);
		BlackOutRedOutController blackOut = Object.FindObjectOfType<BlackOutRedOutController>();
		Host.Acceleration(new Vector3(0f, 0.5f, 0f));
		for (int i = 0; i < 30 && aircraft.fwdAirspeed < 165f; i++) Host.Run(0.5f);
		Assert.False(blackOut.renderer.enabled);
		Host.Acceleration(new Vector3(0f, -0.35f, 0f));
		float peak = 0f, load = 0f;
		// The load on the panel over a step of 0.1 s.
		System.Func<float> Load = () => { Vector3 v0 = aircraft.myRigid.velocity; Host.Run(0.1f); return Vector3.Dot((aircraft.myRigid.velocity - v0) / 0.1f - Physics.gravity, jet.transform.up) / 9.81f; };
		for (int i = 0; i < 150 && blackOut.alfa < 0.8f; i++) { load = Load(); peak = Mathf.Max(peak, GlobalGameSession.gLoad); }
		Assert.InRange(GlobalGameSession.gLoad - load, -0.3f, 0.3f);
		Assert.InRange(peak, blackOut.maxG, 3.3f);
		// Climbing past 12000 ft/min in the pull, the climb tape stops at its end.
		Assert.True(aircraft.verticalSpeed * 196.85f > 12000f);
		Assert.Equal(-0.48f, Tape(jet, "VSITape"), 3);
		Assert.True(blackOut.renderer.enabled);
		Assert.InRange(blackOut.alfa, 0.7f, 1f);
		Assert.Equal(0f, blackOut.redOut);
		Assert.False(GlobalGameSession.displayHUD);
		// Then a full push: past -2 g on the g meter the screen reds out.
		Host.Acceleration(new Vector3(0f, 1f, 0f));
		for (int i = 0; i < 60 && blackOut.redOut < 0.5f; i++) Host.Run(0.5f);
		Assert.True(jet.GetComponentInChildren<Gmeter>().g < -2f);
		Assert.True(blackOut.redOut >= 0.5f);
		// The stick level again: the needle settles on the load and stays there.
		Host.Acceleration(new Vector3(0f, 0f, -1f));
		Host.Run(12f);
		for (int i = 0; i < 5; i++) { Host.Run(0.3f); Assert.InRange(GlobalGameSession.gLoad - Load(), -0.3f, 0.3f); }
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ViewTapsStepFromCockpitToTailAndCineViewsHeadLookFollowsThePadAndPinchZooms()
	{
		// The head-look yaw sensitivity as the control settings' more page left it (keyLookYawSens, which
		// CameraMountZoomPan reads).
		GameObject jet = Spawn(Scenes.jetName, () => UtilsForControlSettings.setSense(UtilsForControlSettings.keyLookYawSens, 2f));
		Host.Run(1f);
		Assert.Equal("CockpitCamera", Camera.main.name);
		Assert.Equal(80f, Camera.main.fieldOfView);

		// Head look: a drag to the right on the pad turns the head, and the cockpit camera with it: a quarter of the
		// pad's travel, times 50, times the stored pan sensitivity (5), times the head-look sensitivity (2).
		CameraMountZoomPan head = jet.GetComponentInChildren<CameraMountZoomPan>();
		Touch("ZoomPanPad", new Vector2(1f, 0f));
		Assert.Equal(0f, head.x);
		Assert.Equal(2f * 5f * 50f * 0.25f, head.y, 1);
		Host.Frame();
		Assert.Equal(head.transform.eulerAngles.y, Camera.main.transform.eulerAngles.y, 1);
		// Looking far aside, the pilot leans (0.25 m at most); with the gear down he sits 0.05 m higher.
		Host.Run(3f);
		Assert.Equal(0.25f, head.transform.localPosition.x, 2);
		Assert.Equal(0.05f, head.transform.localPosition.y, 2);

		// A pinch outwards zooms in; the zoom-pan button resets the head and the zoom.
		Pinch("ZoomPanPad", 1f);
		Assert.InRange(Camera.main.fieldOfView, 30f, 79f);
		Touch("tapZoomPan", Vector2.zero);
		Assert.Equal(80f, Camera.main.fieldOfView);
		Assert.Equal(0f, head.y);

		// The view button: the tail camera on its mount behind the jet, the cine camera looking at the jet, the
		// cockpit again.
		Touch("tapView", Vector2.zero);
		Host.Run(0.1f);
		Assert.Equal("cameraTail", Camera.main.name);
		Assert.True(Vector3.Distance(jet.transform.TransformPoint(new Vector3(0f, 4f, -25f)), Camera.main.transform.position) < 0.01f);
		Touch("tapView", Vector2.zero);
		Host.Run(0.1f);
		Assert.Equal("CineCamera", Camera.main.name);
		Vector3 toJet = jet.transform.position - Camera.main.transform.position;
		Assert.True(Vector3.Angle(Camera.main.transform.forward, toJet) < 1f);
		Touch("tapView", Vector2.zero);
		Assert.Equal("CockpitCamera", Camera.main.name);
		Assert.Empty(Debug.errors);
	}

	// The outside screen's camera rides the tail camera: off with it in the other views (CameraManager's
	// DisableCamera/EnableCamera), and its display shows only in the tail view.
	[Fact]
	public void OutsideScreenCameraAndDisplayGoOffAndOnWithTheTailView()
	{
		Spawn(Scenes.jetName);
		Host.Run(1f);
		Camera outside = GameObject.Find("cameraOutside").camera;
		Renderer display = GameObject.Find("displayRWR").renderer;
		Assert.False(outside.enabled);
		Assert.False(display.enabled);
		Touch("tapView", Vector2.zero);
		Host.Run(0.6f);
		Assert.True(outside.enabled);
		Assert.True(display.enabled);
		Touch("tapView", Vector2.zero);
		Host.Run(0.6f);
		Assert.False(outside.enabled);
		Assert.False(display.enabled);
		Assert.Empty(Debug.errors);
	}

	// Global.tailCamMountDelayMode: the spectator (from the pause menu) takes the tail camera's mount off delay mode
	// and the tail camera rides the spectator's pivot, which its view taps move between aircraft and ground vehicles; a
	// restart puts it back and returns to the first view.
	[Fact]
	public void SpectatorTakesTheTailMountOffDelayModeAndRestartPutsItBack()
	{
		Spawn(Scenes.jetName);
		GameObject plane = Scenes.Target("Plane", new Vector3(0f, 500f, 0f), new Vector3(10f, 3f, 12f), 2f, new Vector3(0f, 0f, 100f), true);
		ZoomInfo truck = Scenes.ZoomedVehicle("Truck", new Vector3(500f, 0f, 0f));
		Host.Run(1f);
		CameraMountScript tailMount = GameObject.Find("cameraTail").transform.parent.GetComponent<CameraMountScript>();
		Assert.True(tailMount.delayMode);
		Touch("tapPause", Vector2.zero);
		Host.Run(0.5f);
		GameObject.Find("InFlightPanel").SendMessage("btnSpectator");
		Host.Run(2f);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.False(tailMount.delayMode);
		Assert.Equal("cameraTail", Camera.main.name);
		GameObject spectator = GameObject.FindGameObjectWithTag("CamPivot2");
		Assert.True(Vector3.Distance(spectator.transform.Find("SpectatorPan/SpectatorMount").position, Camera.main.transform.position) < 0.01f);
		TextMesh alt = GameObject.FindGameObjectWithTag("uiDisplayALT").GetComponent<TextMesh>();
		Assert.Equal("Camera ALT: " + string.Format("{0:0}", spectator.transform.position.y - GameObject.FindGameObjectWithTag("SeaLevel").transform.position.y) + " m", alt.text);

		// The spectator's view taps, on the screen of the UI camera's spectator place: the ground vehicle, with the zoom
		// limits that its ZoomInfo gives, then the aircraft again, with the usual limits.
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		foreach (string tap in new[] { "tapViewGround", "tapViewAircraft" })
		{
			Vector3 seen = ui.WorldToViewportPoint(GameObject.Find(tap).transform.position);
			Assert.True(seen.x > 0f && seen.x < 1f && seen.y > 0f && seen.y < 1f);
		}
		SpectatorController controller = spectator.GetComponent<SpectatorController>();
		CameraMountZoomPan zoomPan = controller.mountZoomPan;
		Assert.Equal(plane.transform, controller.smoothFollow.target);
		Touch("tapViewGround", Vector2.zero);
		Host.Run(0.5f);
		Assert.Equal(truck.transform, controller.smoothFollow.target);
		Assert.True(Vector3.Distance(truck.transform.position, spectator.transform.position) < 0.01f);
		Assert.Equal(new Vector3(3f, 8f, 1f), new Vector3(zoomPan.defaultScale, zoomPan.maxScale, zoomPan.minScale));
		Touch("tapViewAircraft", Vector2.zero);
		Host.Run(0.5f);
		Assert.Equal(plane.transform, controller.smoothFollow.target);
		Assert.True(Vector3.Distance(plane.transform.position, spectator.transform.position) < 0.01f);
		Assert.Equal(new Vector3(5f, 60f, 2.5f), new Vector3(zoomPan.defaultScale, zoomPan.maxScale, zoomPan.minScale));

		GameObject.FindGameObjectWithTag("FlightEnvironment").BroadcastMessage("GameRestart");
		Host.Run(1f);
		Assert.True(tailMount.delayMode);
		Assert.Equal("CockpitCamera", Camera.main.name);
		Assert.Empty(Debug.errors);
	}

	// Past Mach 1 the boom plays once and the main camera shakes, fading, for its count of ticks; below Mach 1 it
	// rearms.
	[Fact]
	public void PastMachOneTheBoomPlaysOnceAndTheCameraShakes()
	{
		GameObject jet = Spawn(Scenes.jetName);
		Host.Run(1f);
		SuoerSonicEffect boom = jet.GetComponentInChildren<SuoerSonicEffect>();
		cameraShaking shaking = Camera.main.GetComponent<cameraShaking>();
		jet.transform.position += Vector3.up * 3000f;
		jet.rigidbody.velocity = jet.transform.forward * 350f;
		Host.Frames(3);
		Assert.True(boom.isSuperSonic);
		Assert.True(boom.audio.isPlaying);
		Assert.InRange(shaking.counter, 1f, 5f);
		Assert.NotEqual(Vector3.zero, Camera.main.transform.localPosition);
		Host.Run(0.5f);
		Assert.Equal(0f, shaking.counter);
		Assert.Equal(Vector3.zero, Camera.main.transform.localPosition);
		jet.rigidbody.velocity = jet.transform.forward * 300f;
		Host.Frames(3);
		Assert.False(boom.isSuperSonic);
		Assert.Empty(Debug.errors);
	}

	// Below -2 g (as the g meter hands it on) the screen reds out; back within the limits it clears.
	[Fact]
	public void NegativeGRedsOutAndTheScreenClearsWhenTheLoadReturns()
	{
		Spawn(Scenes.jetName);
		BlackOutRedOutController blackOut = Object.FindObjectOfType<BlackOutRedOutController>();
		for (int i = 0; i < 300; i++) { GlobalGameSession.gLoad = -3f; Host.Frame(); }
		Assert.True(blackOut.renderer.enabled);
		Color red = blackOut.renderer.material.GetColor("_Color");
		Assert.InRange(red.r, 0.9f, 1f);
		Assert.InRange(red.a, 0.9f, 1f);
		Assert.Equal(0f, red.g);
		Host.Run(10f);
		Assert.False(blackOut.renderer.enabled);
		Assert.True(GlobalGameSession.displayHUD);
		Assert.Empty(Debug.errors);
	}

	// The fly-by camera turns towards each of WaypointCam's points in turn (the holder's own place first), moving
	// on when it is within magnitudeMax, and starts again after the last.
	[Fact]
	public void FlyCamVisitsTheWaypointsInTurnAndStartsAgain()
	{
		Host.Reset();
		FlyCam cam = Scenes.FlyBy(new Vector3(0f, 0f, 100f), new Vector3[] { new Vector3(100f, 0f, 100f), new Vector3(100f, 0f, 0f) });
		float[] nearest = { 1000f, 1000f, 1000f };
		int visitsToFirst = 0;
		bool atFirst = false;
		for (int i = 0; i < 120 * 60; i++)
		{
			Host.Frame();
			for (int w = 0; w < 3; w++) nearest[w] = Mathf.Min(nearest[w], Vector3.Distance(cam.transform.position, WaypointCam.waypoints[w].position));
			bool near = Vector3.Distance(cam.transform.position, WaypointCam.waypoints[0].position) < cam.magnitudeMax;
			if (near && !atFirst) visitsToFirst++;
			atFirst = near;
		}
		Assert.Equal(3, WaypointCam.waypoints.Length);
		Assert.True(visitsToFirst >= 2);
		foreach (float d in nearest) Assert.True(d < cam.magnitudeMax);
	}

	// Without outside views the view taps go from the cockpit to the cine camera's chase mode, which trails the
	// flying jet, then its flight-path mode, placed five seconds ahead of the jet, each looking at the jet.
	[Fact]
	public void CineChaseTrailsTheFlyingJetAndFlightPathViewWaitsAheadOfIt()
	{
		GameObject jet = Spawn(Scenes.jetName, () => GlobalNetwork.isNoOutsideView = true);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(35f);
		// The pilot pushes the nose over, below 1 g, where the g meter leaves the camera unshaken.
		Host.Acceleration(new Vector3(0f, 0.5f, 0f));
		Touch("tapView", Vector2.zero);
		Host.Run(2f);
		Transform cine = Camera.main.transform;
		Assert.Equal("CineCamera", cine.name);
		Vector3 behind = jet.transform.position - cine.position;
		Assert.InRange(behind.z, 15f, 25f);

		Vector3 velocity = jet.rigidbody.velocity;
		Touch("tapView", Vector2.zero);
		Vector3 ahead = cine.parent.parent.position - jet.transform.position;
		Assert.InRange(Vector3.Angle(ahead, velocity), 0f, 5f);
		Assert.InRange(ahead.magnitude, velocity.magnitude * 4.5f, velocity.magnitude * 5.5f);
		Host.Run(1f);
		Assert.True(Vector3.Angle(cine.forward, jet.transform.position - cine.position) < 10f);
		Touch("tapView", Vector2.zero);
		Assert.Equal("CockpitCamera", Camera.main.name);
		Assert.Empty(Debug.errors);
	}

	// The HUDs start hidden; the offline room's settings start the player's side's HUD and remove the other side's,
	// or both when the session has no HUD.
	[Fact]
	public void RoomSettingsStartThePlayersSideHudAndRemoveTheOthers()
	{
		Spawn(Scenes.jetName);
		Assert.Null(GameObject.Find("HUD_side2"));
		HUDHightLightScript markers = GameObject.Find("HUD_side1").GetComponentInChildren<HUDHightLightScript>();
		Assert.True(markers.HUD_active);
		// A truck 3 km ahead: its marker shows its distance in nautical miles.
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		GameObject truck = Scenes.Target("Truck", jet.transform.position + jet.transform.forward * 3000f, new Vector3(8f, 4f, 12f), 2f, Vector3.zero, false);
		Host.Run(10.5f);
		float nm = Mathf.Round(Vector3.Distance(Camera.main.transform.position, truck.transform.position)) * 0.000539957f;
		Assert.Contains(nm.ToString("0.00") + "nm", GUI.labels);

		Spawn(Scenes.jetName, () => GlobalNetwork.isNoHUD = true);
		Assert.Null(GameObject.Find("HUD_side1"));
		Assert.Null(GameObject.Find("HUD_side2"));
		Assert.Empty(Debug.errors);
	}

	// While the helicopter's autopilot flies, tilting the device pans the pilot's view, building up each step up to
	// its limits; the autopilot's stop resets the view. The helicopter narrows the aim camera's zoom.
	[Fact]
	public void TiltPansTheHelicopterPilotsViewWhileTheAutopilotFlies()
	{
		GameObject heli = Spawn(Scenes.heliName);
		Transform seat = heli.transform.Find("Seat");
		Host.Acceleration(new Vector3(0.1f, 0.1f, 0f));
		Host.Run(1f);
		Assert.Equal(Vector3.zero, seat.localEulerAngles);
		Touch("tapAuto", Vector2.zero);
		Assert.True(heli.GetComponentInChildren<SimHeliAutoPilot>().activate);
		CameraMountAccelPan pan = seat.GetComponent<CameraMountAccelPan>();
		float x = pan.x, y = pan.y;
		Host.Run(0.2f);
		Assert.Equal(x + 10f * InputModuleController.elevatorControl, pan.x, 2);
		Assert.Equal(y + 10f * InputModuleController.aileronControl, pan.y, 2);
		Assert.NotEqual(0f, pan.x);
		Assert.Equal(Mathf.Repeat(pan.x, 360f), seat.localEulerAngles.x, 2);
		Host.Run(10f);
		Assert.Equal(90f, Mathf.Abs(pan.x));
		Touch("tapAuto", Vector2.zero);
		Assert.Equal(0f, pan.x);
		Assert.Equal(Vector3.zero, seat.localEulerAngles);
		// Three seconds after the helicopter came, its override gave the aim camera a narrower default: the zoom-pan
		// button resets that view to it and the cockpit view to the stored one.
		Camera aim = GameObject.Find("cameraAim").camera;
		Assert.Equal(80f, aim.fieldOfView);
		Touch("tapZoomPan", Vector2.zero);
		Assert.Equal(20f, aim.fieldOfView);
		Assert.Equal(80f, Camera.main.fieldOfView);
		Assert.Empty(Debug.errors);
	}

	// The HUD's pitch and bank bars show the jet's autopilot commands while it flies, and hide when it stops.
	[Fact]
	public void HudBarsShowTheJetAutopilotsCommandsWhileItFlies()
	{
		GameObject jet = Spawn(Scenes.jetName);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(35f);
		Transform pitchBar = Part(jet, "PitchBar"), bankBar = Part(jet, "BankBar");
		Assert.False(pitchBar.renderer.enabled);
		Touch("tapAuto", Vector2.zero);
		Host.Run(2f);
		SimPlaneAutoPilot autoPilot = jet.GetComponentInChildren<SimPlaneAutoPilot>();
		Assert.True(autoPilot.activate);
		Assert.True(pitchBar.renderer.enabled && bankBar.renderer.enabled);
		Assert.Equal(autoPilot.outPitch * 0.03f, pitchBar.localPosition.y, 4);
		Assert.Equal(autoPilot.outRoll * -0.03f, bankBar.localPosition.x, 4);
		Assert.NotEqual(0f, pitchBar.localPosition.y);
		// The radio line (NaviText) tells that the autopilot is on, then that it is off.
		Assert.Contains("Auto Pilot ON", GUI.labels);
		Touch("tapAuto", Vector2.zero);
		Assert.False(pitchBar.renderer.enabled || bankBar.renderer.enabled);
		Assert.Contains("Auto Pilot OFF", GUI.labels);
		Assert.DoesNotContain("Auto Pilot ON", GUI.labels);
		Assert.Empty(Debug.errors);
	}
}
