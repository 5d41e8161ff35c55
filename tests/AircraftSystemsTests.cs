using UnityEngine;
using Xunit;
using static FlightUI;

// J18-J22: the aircraft systems in the flight scene `main` (engines and fuel, helicopters, autopilot, gear and
// flaps, carrier and tow, damage and ejection), run through the game's own components.
public class AircraftSystemsTests
{
	static GameObject Spawn(string aircraft)
	{
		Scenes.StartFlight(aircraft);
		return TapStart();
	}

	// Full throttle from the runway until the jet has lifted off and climbs away: past 80 m/s and below 50 m, the
	// pilot tilts the device back to pull up (the full flight model), then holds it level.
	static SimAircraft TakeOff(GameObject jet)
	{
		Touch("throttle", new Vector2(0f, 4f));
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		for (int i = 0; i < 50; i++)
		{
			Host.Acceleration(new Vector3(0f, aircraft.fwdAirspeed > 80f && aircraft.altitudeAGL < 50f ? -0.2f : 0f, -1f));
			Host.Run(0.5f);
		}
		Host.Acceleration(new Vector3(0f, 0f, -1f));
		return aircraft;
	}

	// ---- J18 engines and fuel, helicopters

	[Fact]
	public void ThrottleSpoolsEngineAndFuelBurnsDropTankFirstUntilEmptyTanksStopEngine()
	{
		Scenes.StartFlight(Scenes.jetName);
		// The hardest fuel setting of the difficulty scene: a twentieth of the tanks' fuel.
		GlobalDifficulty.fuelConsumptionScale = 50f;
		try
		{
			GameObject jet = TapStart();
			SimTurbineEngine engine = jet.GetComponentInChildren<SimTurbineEngine>();
			SimJetThrust thrust = jet.GetComponentInChildren<SimJetThrust>();
			SimEngineExhaustTemp exhaust = jet.GetComponentInChildren<SimEngineExhaustTemp>();
			SimFuelConsumption fuel = jet.GetComponent<SimFuelConsumption>();
			SimFuelDropTank tank = jet.GetComponentInChildren<SimFuelDropTank>();
			Host.Run(1f);
			Assert.InRange(engine.engineRPM, 950f, 1050f);
			Assert.True(thrust.thrustForce < 100f);

			Touch("throttle", new Vector2(0f, 4f));
			Host.Run(4f);
			Assert.True(engine.engineRPM > 5500f);
			Assert.True(engine.afterBurner);
			Assert.True(thrust.thrustForce > 60000f);
			Assert.True(exhaust.exhaustTemp > 100f);

			// The drop tank, found 5 s after start, empties before the internal fuel moves.
			Host.Run(3f);
			float inside = fuel.currentIntFuel, tankFuel = tank.currentFuel_L;
			Host.Run(3f);
			Assert.True(tank.currentFuel_L < tankFuel - 5f);
			Assert.Equal(inside, fuel.currentIntFuel);
			Host.Run(10f);
			Assert.True(tank.currentFuel_L <= 0f);
			Assert.True(fuel.currentIntFuel < inside);
			Assert.True(engine.engineON);

			Host.Run(40f);
			Assert.False(engine.engineON);
			Assert.Equal(0f, fuel.flowRate_L_per_second);
			Host.Run(5f);
			Assert.True(engine.engineRPM < 900f);
			Assert.Empty(Debug.errors);
		}
		finally { GlobalDifficulty.fuelConsumptionScale = 2.5f; }
	}

	[Fact]
	public void DroppedTankLeavesTheInternalFuelToBurn()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimFuelConsumption fuel = jet.GetComponent<SimFuelConsumption>();
		Host.Run(6f);
		float inside = fuel.currentIntFuel;
		Host.Run(2f);
		Assert.Equal(inside, fuel.currentIntFuel);
		// The weapons' pod fires its store, as for a bomb.
		jet.transform.Find("DropTankRack").BroadcastMessage("Fire");
		Host.Run(2.5f);
		Assert.Null(jet.GetComponentInChildren<SimFuelDropTank>());
		Assert.True(fuel.currentIntFuel < inside);
		Assert.Equal(fuel.currentIntFuel, fuel.totalFuel);
	}

	[Fact]
	public void CollectiveLiftsHelicopterOffAutopilotHoldsHoverAndDustShowsNearGround()
	{
		Scenes.StartFlight(Scenes.heliName);
		PlayerPrefs.SetInt(Utils.keyDrawDust, 1);
		GameObject heli = TapStart();
		SimAircraft aircraft = heli.GetComponent<SimAircraft>();
		ParticleEmitter dust = heli.GetComponentInChildren<SimRotorDust>().peDustParticle;
		Host.Run(8f);
		Assert.InRange(aircraft.altitudeAGL, 1f, 2f);
		Assert.True(dust.gameObject.activeSelf);

		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(4f);
		Assert.InRange(aircraft.altitudeAGL, 10f, 40f);
		Assert.True(dust.maxEmission > 1f);
		Host.Run(6f);
		Assert.True(aircraft.altitudeAGL > 60f);
		Assert.False(dust.gameObject.activeSelf);

		Touch("tapAuto", Vector2.zero);
		Host.Run(10f);
		float hover = aircraft.altitudeAGL;
		Host.Run(10f);
		Assert.InRange(aircraft.altitudeAGL, hover - 2f, hover + 2f);
		Assert.InRange(aircraft.verticalSpeed, -0.5f, 0.5f);
		Assert.InRange(heli.GetComponent<SimAircraftControl>().inputThrottle, 0.5f, 0.9f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PropellerSpinsWithTheEngineItsThrustFollowsTheThrottleAndTheStrutsRideTheRunwayUntilLiftOff()
	{
		Scenes.StartFlight(Scenes.propName);
		GameObject prop = null;
		while (prop == null) { Host.Frame(); prop = GameObject.FindGameObjectWithTag("Player"); }
		Host.Frame();
		SimPropAnimation propeller = prop.GetComponentInChildren<SimPropAnimation>();
		// The engine just turning over: the blades show.
		Assert.True(propeller.propRPM < 70f && propeller.propStaticRender[0].enabled && !propeller.propSpinRender[0].enabled);
		Assert.Same(prop, TapStart());
		SimTurbineEngine engine = prop.GetComponentInChildren<SimTurbineEngine>();
		SimJetThrust2 thrust = prop.GetComponentInChildren<SimJetThrust2>();
		SimAircraft aircraft = prop.GetComponent<SimAircraft>();
		SuspensionAnimator[] struts = prop.GetComponentsInChildren<SuspensionAnimator>();
		float density = prop.GetComponent<SimAtmosphere>().density;
		Host.Run(4f);
		Assert.InRange(engine.engineRPM, 550f, 600f);
		Assert.Equal(1f, thrust.thrustForce / (engine.engineRPM / 2800f * 33800f * density), 2);
		// Turning, the blurred disc stands for the blades; the clip runs at three quarters of the propeller's RPM.
		Assert.True(propeller.propSpinRender[0].enabled && !propeller.propStaticRender[0].enabled);
		Assert.Equal(0.75f * propeller.propRPM, propeller.propAnimation["propeller"].speed, 1);
		// Resting on its wheels, each strut is half compressed and its clip is out.
		Assert.InRange(struts[1].suspensionOutput, 0.5f, 0.7f);
		Assert.Equal(1f, prop.animation["suspension_WheelLeft"].time, 2);

		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(8f);
		Assert.InRange(engine.engineRPM, 2790f, 2800f);
		Assert.Equal(1f, thrust.thrustForce / (engine.engineRPM / 2800f * 33800f * density), 2);
		// Rolling, the air turns the propeller faster than the engine alone.
		Assert.True(aircraft.fwdGndspeed > 30f);
		Assert.Equal(engine.engineRPM + aircraft.fwdGndspeed * 4f, propeller.propRPM, 0);
		// Past 30 m/s on the paved runway the wheels hold; the lift unloads the struts.
		Assert.Equal(3, prop.GetComponentsInChildren<SuspensionAnimator>().Length);
		Assert.True(struts[1].suspensionOutput < 0.45f);
		for (int i = 0; i < 14; i++)
		{
			Host.Acceleration(new Vector3(0f, aircraft.fwdAirspeed > 50f ? -0.2f : 0f, -1f));
			Host.Run(0.5f);
		}
		Assert.True(aircraft.altitudeAGL > 5f);
		Assert.Equal(3, prop.GetComponentsInChildren<SuspensionAnimator>().Length);
		Assert.Equal(0f, struts[1].suspensionOutput);
		Assert.Equal(0f, prop.animation["suspension_WheelLeft"].time, 2);
		Assert.Empty(Debug.errors);
	}

	// ---- J19 autopilot and terrain following

	[Fact]
	public void AutopilotEngagedLowFollowsTheTerrainHoldingHeadingAndSpeed()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimPlaneAutoPilot autoPilot = jet.GetComponentInChildren<SimPlaneAutoPilot>();
		TFR_Display radar = jet.GetComponentInChildren<TFR_Display>();
		Host.Run(1f);
		Assert.False(autoPilot.activate);
		SimAircraft aircraft = TakeOff(jet);
		Touch("tapGear", Vector2.zero);
		Host.Run(5f);
		Assert.True(aircraft.altitudeAGL < radar.max_TFR_engage_ALT);

		Touch("tapAuto", Vector2.zero);
		Assert.True(autoPilot.activate && autoPilot.TFRModeOn && radar.isActive);
		Assert.True(radar.TFR_Element_Renderer.activeSelf);
		float speed = autoPilot.setAirSpeed, heading = jet.transform.eulerAngles.y;
		Host.Run(40f);
		// The radar's cue: the flat ground, min_TFR_AGL under the target, at each scan angle's range.
		Assert.Equal(radar.min_TFR_AGL, radar.target_ASL, 1);
		Assert.True(radar.TFR_Display_Curve_Nodes[1].localPosition.y != 0f);
		// Within 20 m of the target: the hold is proportional, so the nose-up stick that level flight needs (0.17) keeps
		// the jet about 11.6 m below it (0.17 = 11.6 m x gainPitch x 3).
		Assert.InRange(aircraft.altitudeAGL, radar.target_ASL - 20f, radar.target_ASL + 20f);
		Assert.InRange(aircraft.verticalSpeed, -1f, 1f);
		Assert.InRange(aircraft.fwdAirspeed, speed - 2f, speed + 2f);
		Assert.InRange(jet.transform.eulerAngles.y, heading - 3f, heading + 3f);

		Touch("tapAuto", Vector2.zero);
		Assert.False(autoPilot.activate || radar.isActive);
		Assert.True(jet.GetComponent<SimAircraftControl>().enablePilotInput);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AutopilotEngagedAboveTerrainFollowingHeightHoldsItsAltitude()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = TakeOff(jet);
		Touch("tapGear", Vector2.zero);
		// Climbing on past the terrain-following height (1000 ft), then level.
		Host.Acceleration(new Vector3(0f, -0.1f, -1f));
		Host.Run(25f);
		Host.Acceleration(new Vector3(0f, 0f, -1f));
		Assert.True(aircraft.altitudeAGL > 304.8f);
		Touch("tapAuto", Vector2.zero);
		SimPlaneAutoPilot autoPilot = jet.GetComponentInChildren<SimPlaneAutoPilot>();
		Assert.False(autoPilot.TFRModeOn);
		Assert.Equal(aircraft.altitude, autoPilot.setASL, 0);
		Host.Run(60f);
		Assert.InRange(aircraft.altitude, autoPilot.setASL - 60f, autoPilot.setASL + 30f);
		Assert.InRange(aircraft.verticalSpeed, -2f, 2f);
		Assert.Empty(Debug.errors);
	}

	// The flight offline (from the select) or online in a room of its own (from the menus), with an AI aircraft that
	// the master's spawn server has put up: its networked wrapper's SyncAutoPilot, joined to the AI's autopilot.
	static SyncAutoPilot SpawnAutoPilotUnit(bool online)
	{
		if (!online) Scenes.StartFlight(Scenes.jetName);
		else { Scenes.Start(); OnlineTests.EnterFlight(2); }
		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		Scenes.AutoPilotUnitPrefab();
		OnlineTests.AwaitGameStart();
		Host.Run(1.2f);
		if (online) OnlineTests.Lobby(env).SendMessage("btnNewRoom");
		Host.Frame();
		env.BroadcastMessage("RequestSpawnSceneObject", new object[] { Quaternion.identity, new Vector3(0f, 1000f, 0f), Scenes.autoPilotUnitName, 2 });
		Host.Run(1.5f);
		return Object.FindObjectOfType<SyncAutoPilot>();
	}

	[Fact]
	public void AutopilotTargetsGoToTheRoomEveryFiveSecondsOnlineOnlyAndComeBackFromIt()
	{
		SyncAutoPilot sync = SpawnAutoPilotUnit(false);
		Assert.NotNull(sync.autoPilot);
		Host.Run(6f);
		Assert.DoesNotContain(PhotonNetwork.HostSent, m => m.StartsWith("RPC_UpdateAutoPilot"));

		sync = SpawnAutoPilotUnit(true);
		SimPlaneAutoPilot autoPilot = sync.autoPilot;
		Assert.Same(Object.FindObjectOfType<StaticObjectManagerNET>().actor, autoPilot.transform.parent.gameObject);
		Host.Run(4f);
		Assert.Contains("RPC_UpdateAutoPilot(" + autoPilot.setAirSpeed + ", " + autoPilot.setASL + ", " + autoPilot.setHeadingVector + ")", PhotonNetwork.HostSent);
		PhotonNetwork.HostRPC(sync.photonView, PhotonNetwork.HostAddPlayer("Ace"), "RPC_UpdateAutoPilot", 150f, 900f, new Vector3(0f, 90f, 0f));
		Assert.Equal(150f, autoPilot.setAirSpeed);
		Assert.Equal(900f, autoPilot.setASL);
		Assert.Equal(new Vector3(0f, 90f, 0f), autoPilot.setHeadingVector);
		Assert.Empty(Debug.errors);
	}

	// ---- J20 gear, flaps, brakes, spoilers

	[Fact]
	public void GearTapRaisesAndLowersGearWithItsAnimationAndFlapsFollow()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = TakeOff(jet);
		SimLandingGear gear = jet.GetComponent<SimLandingGear>();
		SimAirfoil wing = jet.GetComponent<SimAircraftControl>().ailLeft;
		AudioSource flapSound = jet.GetComponent<SimFlaps>().flapsSoundSource;
		GameObject wheel = jet.transform.Find("WheelNose").gameObject;
		Host.Run(5f);
		Assert.True(gear.gearDown);
		Assert.Equal(0.05f, wing.flap_constant);

		Touch("tapGear", Vector2.zero);
		Host.Run(0.2f);
		Assert.False(gear.gearDown);
		Assert.True(wheel.activeSelf);
		Host.Run(2f);
		Assert.Equal(1f, jet.animation["gear"].time);
		Assert.Equal(1f, jet.animation["flaps"].time);
		Assert.False(flapSound.isPlaying);
		Host.Run(2f);
		Assert.False(wheel.activeSelf);
		Assert.Equal(0f, wing.flap_constant);
		float lift = wing.lift, drag = wing.drag;

		Touch("tapGear", Vector2.zero);
		Host.Run(0.2f);
		Assert.True(gear.gearDown && wheel.activeSelf);
		Assert.Equal(0.05f, wing.flap_constant);
		Assert.True(wing.lift > lift * 1.1f);
		Assert.True(wing.drag > drag * 2f);
		Host.Run(2f);
		Assert.Equal(0f, jet.animation["gear"].time);
		Assert.Equal(0f, jet.animation["flaps"].time);
		// The flaps-down sound is the long one.
		Assert.True(flapSound.isPlaying);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AtIdleSpoilersAndAirBrakeDeployAndBrakesStopTheRollBelowTheirSpeed()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		SimAirfoil wing = jet.GetComponent<SimAircraftControl>().ailLeft;
		WheelCollider wheel = jet.GetComponentInChildren<WheelCollider>();
		SimAutoCanopy canopy = jet.GetComponent<SimAutoCanopy>();
		GameObject wingLoads = jet.transform.Find("WingLoads").gameObject;
		Host.Run(1.5f);
		Assert.True(canopy.isCanopyOpen);
		Assert.False(wingLoads.activeSelf);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(8f);
		// Rolling, the canopy has closed and the weapon racks are on.
		Assert.False(canopy.isCanopyOpen);
		Assert.Equal(1f, jet.animation["canopy"].time);
		Assert.True(wingLoads.activeSelf);
		Assert.Equal(0f, wing.spoiler_constant);
		Assert.False(jet.GetComponent<SimAutoAirBrake>().AirbrakeDeploy);
		Assert.True(aircraft.fwdAirspeed > 26f);
		Assert.True(wheel.brakeTorque < 100f);

		Touch("throttle", new Vector2(0f, -4f));
		Host.Run(1.5f);
		Assert.Equal(0.25f, wing.spoiler_constant);
		Assert.True(jet.GetComponent<SimAutoAirBrake>().AirbrakeDeploy);
		while (aircraft.fwdAirspeed > 25f) Host.Frame();
		Host.Run(8f);
		Assert.True(wheel.brakeTorque > 10000f);
		Assert.True(aircraft.fwdAirspeed < 0.5f);
		// The air brake's drag is on the body's.
		Assert.True(aircraft.myRigid.drag > 0.07f);
		Assert.Empty(Debug.errors);
	}

	// The reload pad's messages: off it the canopy closes, back on it within the close's four seconds it opens and stays
	// open. A mixer left without its aircraft (which it allows) runs on. An AI pilot's seat (flagged as AircraftMasterSetting
	// flags it, ejecting when its aircraft explodes) leaves the player's views alone.
	[Fact]
	public void CanopyReopenedAtOnceStaysOpenAMixerRunsWithoutItsAircraftAndAnAISeatLeavesTheViews()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAutoCanopy canopy = jet.GetComponent<SimAutoCanopy>();
		GameObject wingLoads = jet.transform.Find("WingLoads").gameObject;
		Host.Run(1.5f);
		jet.BroadcastMessage("CloseCanopy");
		Host.Run(1f);
		jet.BroadcastMessage("OpenCanopy");
		Host.Run(4f);
		Assert.True(canopy.isCanopyOpen && GlobalInput.isCanopyOpen);
		Assert.False(wingLoads.activeSelf);

		jet.GetComponent<AnimationMixer>().aircraft = null;
		Host.Run(1f);
		Assert.Empty(Debug.errors);

		EjectionSeatManager seat = jet.GetComponentInChildren<EjectionSeatManager>();
		CameraMover views = GameObject.FindWithTag("UICamera").GetComponent<CameraMover>();
		int view = views.GetCurrentPos();
		seat.SendMessage("SetAIAircraft");
		seat.SendMessage("Explode");
		Host.Run(1f);
		Assert.True(seat.isEjected);
		Assert.Equal(view, views.GetCurrentPos());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void FastRollOnUnpavedGroundBreaksTheWheels()
	{
		Scenes.StartFlight(Scenes.propName, "Grass");
		GameObject prop = TapStart();
		SimAircraft aircraft = prop.GetComponent<SimAircraft>();
		Touch("throttle", new Vector2(0f, 4f));
		while (aircraft.fwdGndspeed < 28f) Host.Frame();
		Assert.Equal(3, prop.GetComponentsInChildren<SuspensionAnimator>().Length);
		Host.Run(1.5f);
		Assert.Empty(prop.GetComponentsInChildren<SuspensionAnimator>());
		Assert.Empty(prop.GetComponentsInChildren<WheelCollider>());
		Assert.Empty(Debug.errors);
	}

	// ---- J21 carrier and tow

	// The jet's flight from a carrier at sea (under way or not), placed in the world, with the take-off location that
	// the select offers for it: on its catapult ("Catapult") or astern ("Recovery").
	static GameObject CarrierFlight(string location, bool underWay)
	{
		Scenes.StartFlight(Scenes.jetName, location);
		return Scenes.Carrier(new Vector3(2000f, 0f, 0f), 90f, underWay);
	}

	[Fact]
	public void CatapultLaunchesTheJetOffTheDeck()
	{
		GameObject carrier = CarrierFlight("Catapult", false);
		GameObject jet = TapStart();
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		SimCatapult catapult = carrier.GetComponentInChildren<SimCatapult>();
		ChatBraretia chat = Object.FindObjectOfType<ChatBraretia>();
		Host.Frame();
		Assert.Equal(SimCatapult.CatMode.Attach, catapult.catMode);
		Assert.True(catapult.blocker.activeSelf);
		Assert.Equal(new string[] { "IDLE your throttle!" }, chat.messages.ToArray());
		Assert.Equal(1f, carrier.animation["blast_door_3"].time);
		Host.Run(10f);
		Assert.Equal(SimCatapult.CatMode.Rampup, catapult.catMode);
		Assert.Equal("MAX POWER!", chat.messages[1]);

		// Full power lights the afterburner, which tells the catapult (MaxPower): it launches 3 to 6 s later.
		Touch("throttle", new Vector2(0f, 4f));
		while (catapult.catMode == SimCatapult.CatMode.Rampup) Host.Frame();
		Assert.True(jet.GetComponentInChildren<SimTurbineEngine>().afterBurner);
		Assert.Equal(SimCatapult.CatMode.Launch, catapult.catMode);
		Host.Run(2.5f);
		Assert.True(catapult.blocker.activeSelf);
		Assert.True(aircraft.fwdAirspeed < 5f);
		while (catapult.blocker.activeSelf) Host.Frame();
		Assert.True(jet.GetComponentInChildren<CatapultCockpitSoundPlayer>().audio.isPlaying);
		Assert.True(catapult.audio.isPlaying);
		Host.Run(3f);
		Assert.Equal(SimCatapult.CatMode.Idle, catapult.catMode);
		Host.Run(2f);
		// Off the bow (local z -150) at flying speed.
		Assert.True(aircraft.fwdAirspeed > aircraft.stallSpeed);
		Assert.True(carrier.transform.InverseTransformPoint(jet.transform.position).z < -200f);
		Assert.True(aircraft.altitude > 10f);
		Assert.Equal(0f, carrier.animation["blast_door_3"].time);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void HookLoweredByItsTapCatchesWireThatStopsTheJetOnTheCarrierUnderWay()
	{
		GameObject carrier = CarrierFlight("Recovery", true);
		GameObject jet = TapStart();
		Transform deck = carrier.transform;
		SimAircraftHookControl hook = jet.GetComponentInChildren<SimAircraftHookControl>();
		SimArresterWire wire = deck.Find("Wire2").GetComponent<SimArresterWire>();
		Vector3 start = deck.position;
		Assert.False(hook.hookDown);
		Touch("tapHook", Vector2.zero);
		Host.Run(0.5f);
		Assert.True(hook.hookDown);
		Assert.Equal(1f, jet.animation["hook"].time);

		Touch("throttle", new Vector2(0f, 4f));
		while (wire.tAircraft == null && deck.InverseTransformPoint(jet.transform.position).z > 0f) Host.Frame();
		Assert.Equal(jet.transform, wire.tAircraft);
		Assert.True(jet.GetComponent<SimAircraft>().fwdAirspeed > 25f);
		Host.Run(4f);
		Assert.True(jet.rigidbody.velocity.magnitude - carrier.rigidbody.velocity.magnitude < 10f);
		Assert.InRange(deck.InverseTransformPoint(jet.transform.position).z, 0f, 60f);
		Assert.Equal("left", deck.Find("Arrester").animation.clip.name);
		// The held hook points down at the wire behind.
		Assert.InRange(jet.transform.Find("Hook").localEulerAngles.x, 0.5f, 90f);

		// The carrier moves ahead, along its bow (local -z), at about 5 m/s by now.
		Vector3 moved = deck.InverseTransformDirection(deck.position - start);
		Assert.True(moved.z < -30f);
		Assert.InRange(moved.x, -1f, 1f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RaisedHookRollsOverTheWires()
	{
		GameObject carrier = CarrierFlight("Recovery", false);
		GameObject jet = TapStart();
		Touch("throttle", new Vector2(0f, 4f));
		while (carrier.transform.InverseTransformPoint(jet.transform.position).z > 30f) Host.Frame();
		Assert.False(jet.GetComponentInChildren<SimAircraftHookControl>().hookDown);
		Assert.False(jet.transform.Find("Hook").collider.enabled);
		Assert.Null(carrier.transform.Find("Wire1").GetComponent<SimArresterWire>().tAircraft);
		Assert.Null(carrier.transform.Find("Wire2").GetComponent<SimArresterWire>().tAircraft);
		Assert.True(jet.GetComponent<SimAircraft>().fwdAirspeed > 25f);
	}

	[Fact]
	public void CatcherUnderTheDeckRemovesWhatFallsInOnceItsTenSecondsHavePassed()
	{
		GameObject carrier = CarrierFlight("Recovery", false);
		GameObject jet = TapStart();
		Collider catcher = carrier.transform.Find("Catcher").collider;
		Host.Run(9.8f - Time.time);
		Assert.False(catcher.enabled);
		Host.Run(0.4f);
		Assert.True(catcher.enabled);
		// The jet, through the deck, falls into the hull.
		jet.transform.position = carrier.transform.TransformPoint(new Vector3(0f, 12f, 0f));
		Host.Run(1f);
		Assert.True(jet == null);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WinchTowsTheGliderUpAndTheHookTapReleasesIt()
	{
		Scenes.StartFlight(Scenes.jetName);
		Host.Run(5f);
		SimWinchLaunch winch = Scenes.WinchLaunch();
		Rigidbody glider = winch.glider;
		SimAircraft aircraft = glider.GetComponent<SimAircraft>();
		Host.Run(3f);
		Assert.True(winch.release);
		Assert.Equal(0f, glider.velocity.magnitude, 1);

		Touch("tapReadyForTakeoff", Vector2.zero);
		Host.Run(18f);
		Assert.False(winch.release);
		Assert.True(aircraft.fwdAirspeed > 60f);
		Assert.True(aircraft.altitudeAGL > 5f);
		Touch("tapHook", Vector2.zero);
		Assert.True(winch.release);
		Assert.Null(winch.glider);
		Assert.Null(winch.winchHook);
		Assert.Empty(Debug.errors);
	}

	// ---- J22 damage, ejection, repair

	[Fact]
	public void HitsTakeHealthDownAndALostPartDegradesTheJetAsTheDisplayShows()
	{
		Scenes.StartFlight(Scenes.jetName);
		// The jet's damage rolls at its spawn the health at which a hit downs it (SimPlaneDamage.minimumHealth): seeded
		// before the spawn, with only the wind drawing before it, it is 26, so the 30 hit leaves the jet flying.
		Random.seed = 1;
		GameObject jet = TapStart();
		SimAircraft aircraft = TakeOff(jet);
		SimDamagablePart part = jet.GetComponent<SimDamagablePart>();
		SimAircraftControl control = jet.GetComponent<SimAircraftControl>();
		TextMesh display = GameObject.FindWithTag("uiDisplayHealth").GetComponent<TextMesh>();
		Assert.Equal("Health 100%", display.text);
		// Hits are ignored during the spawn's grace time.
		jet.BroadcastMessage("Damage", new Vector2(50f, 2f));
		Host.Run(1f);
		Assert.Equal(100f, part.health);
		Host.Run(Global.spawnGraceDamageTime - 25f);

		// A sequence in which the hits' rolls keep the parts until the last (at health 70 the controls' roll is 59 and
		// the engine's 34) and the ruin's parts break away within two seconds (the scene's other parts draw from Random
		// too, the engines every frame, so it is seeded at the hits).
		Random.seed = 6;
		jet.BroadcastMessage("Damage", new Vector2(30f, 2f));
		Host.Run(1.5f);
		Assert.Equal(70f, part.health);
		Assert.Equal("Health 70%", display.text);
		// A hit from the own side is not counted.
		jet.BroadcastMessage("Damage", new Vector2(30f, 1f));
		Host.Run(1.5f);
		Assert.Equal(70f, part.health);

		jet.BroadcastMessage("Damage", new Vector2(65f, 2f));
		Host.Run(1.5f);
		Assert.InRange(part.health_percent, 1f, 5f);
		Assert.Equal("Health " + part.health_percent + "%", display.text);
		Assert.EndsWith("_Downed", jet.name);
		Assert.False(jet.GetComponentInChildren<SimTurbineEngine>().engineON);
		Assert.True(control.ailLeft == null || control.ailRight == null || control.eleLeft == null || !jet.transform.Find("Wings/WingLeft").gameObject.activeSelf);
		// It burns down to nothing: the aircraft gives way to its ruin, which breaks apart.
		Vector3 velocity = Vector3.zero;
		while (jet != null) { velocity = jet.rigidbody.velocity; Host.Frame(); }
		RuinedScript ruin = Object.FindObjectOfType<RuinedScript>();
		Assert.True(Vector3.Distance(ruin.rigidbody.velocity, velocity) < 5f);
		Host.Run(2f);
		Assert.NotNull(ruin.goParts[0].rigidbody);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void EngineLostToAHitIsReportedOnTheFlightsText()
	{
		Scenes.StartFlight(Scenes.jetName);
		// The health at which a hit downs the jet is rolled at its spawn (26 from here; the downing fails the engine
		// without a text, and the engine's own roll can fail it only below 75).
		Random.seed = 1;
		GameObject jet = TapStart();
		SimTurbineEngine engine = jet.GetComponentInChildren<SimTurbineEngine>();
		NaviText navi = GameObject.FindWithTag("FlightEnvironment").GetComponent<NaviText>();
		Host.Run(Global.spawnGraceDamageTime + 1f);
		// A sequence in which the engine's own roll on the health fails it before the aircraft's damage does (the
		// seventh hit, at health 44; the scene's other parts draw from Random too, so it is seeded at the hits).
		Random.seed = 2;
		for (int i = 0; i < 20 && engine.engineON; i++)
		{
			jet.BroadcastMessage("Damage", new Vector2(8f, 2f));
			Host.Run(0.3f);
		}
		Assert.False(engine.engineON);
		Assert.Equal("Engine damaged!", Shown(navi));
	}

	[Fact]
	public void BothEjectButtonsEjectThePilotAndTheParachuteComesDown()
	{
		GameObject jet = Spawn(Scenes.jetName);
		TakeOff(jet);
		Host.Run(10f);
		int ejections = GlobalGameSession.my_Eject;
		Host.Button("Eject Left", true);
		Host.Button("Eject Right", true);
		Host.Frame();
		Host.Button("Eject Left", false);
		Host.Button("Eject Right", false);
		Host.Frame();
		EjectionSeatManager seat = jet.GetComponentInChildren<EjectionSeatManager>();
		Assert.True(seat.isEjected);
		Assert.Equal(ejections + 1, GlobalGameSession.my_Eject);
		Assert.False(jet.GetComponent<SimAircraftControl>().enablePilotInput);
		EjectionPilotController pilot = Object.FindObjectOfType<EjectionPilotController>();
		Host.Run(1f);
		Assert.Null(pilot.transform.parent);
		Assert.Equal(4, GameObject.FindWithTag("UICamera").GetComponent<CameraMover>().GetCurrentPos());
		Assert.True(pilot.rigidbody.velocity.y > 20f);
		Host.Run(4f);
		Assert.True(pilot.go_2_ChuteOpen.activeSelf);
		Assert.Null(pilot.goSeat.transform.parent);
		Host.Run(6f);
		Assert.InRange(pilot.rigidbody.velocity.y, -10f, -8f);
		Assert.InRange(pilot.rigidbody.velocity.x, -1f, 1f);
		// Landed, he gives way to the downed pilot that the master's spawn server puts where he came down (both taken
		// from the sea level, which the floating origin moves with the world).
		Transform sea = GameObject.FindWithTag("SeaLevel").transform;
		Vector3 landed = pilot.transform.position - sea.position;
		for (int i = 0; i < 120 * 60 && pilot != null; i++) { landed = pilot.transform.position - sea.position; Host.Frame(); }
		Host.Run(1.5f);
		AI_Downed_Pilot downed = Object.FindObjectOfType<AI_Downed_Pilot>();
		Assert.True(Vector3.Distance(landed, downed.transform.position - sea.position) < 3f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ReloadPadRepairsAndRefuelsTheJetRollingOntoIt()
	{
		GameObject jet = Spawn(Scenes.jetName);
		// The side that the aircraft select gives a USAF aircraft.
		Global.playerSide = 1;
		try
		{
			SimDamagablePart part = jet.GetComponent<SimDamagablePart>();
			SimFuelConsumption fuel = jet.GetComponent<SimFuelConsumption>();
			Host.Run(Global.spawnGraceDamageTime + 1f);
			jet.BroadcastMessage("Damage", new Vector2(15f, 2f));
			Host.Run(1.5f);
			Assert.Equal(85f, part.health);
			float inside = fuel.currentIntFuel;
			Assert.True(inside < fuel.maxIntFuel);

			Touch("throttle", new Vector2(0f, 4f));
			while (FromSpot(jet).z < 45f) Host.Frame();
			Touch("throttle", new Vector2(0f, -4f));
			Host.Run(3f);
			Assert.True(jet.rigidbody.velocity.magnitude < 30f);
			Assert.Equal(100f, part.health);
			Assert.Equal(100f, part.health_percent);
			Assert.InRange(fuel.currentIntFuel, fuel.maxIntFuel - 2f, fuel.maxIntFuel);
			// Stopped on the pad, the canopy opens again.
			Host.Run(5f);
			Assert.True(jet.GetComponent<SimAutoCanopy>().isCanopyOpen);
			Assert.Equal(0f, jet.animation["canopy"].time);
			// The pad's word goes up to the flight environment's text.
			Assert.Equal("Aircraft Reloaded & Repaired", Shown(GameObject.FindWithTag("FlightEnvironment").GetComponent<NaviText>()));
			Assert.Empty(Debug.errors);
		}
		finally { Global.playerSide = 0; }
	}

	[Fact]
	public void HelicopterHitHardLosesItsTailRotorSpinsAndLosesItsEngine()
	{
		GameObject heli = Spawn(Scenes.heliName);
		SimHeliRotor rotor = heli.GetComponentInChildren<SimHeliRotor>();
		SimTurbineEngine engine = heli.GetComponentInChildren<SimTurbineEngine>();
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(6f);
		Touch("tapAuto", Vector2.zero);
		Host.Run(Global.spawnGraceDamageTime);
		Assert.InRange(heli.rigidbody.angularVelocity.y, -0.05f, 0.05f);

		heli.BroadcastMessage("Damage", new Vector2(50f, 2f));
		Host.Run(1f);
		Assert.False(rotor.isRotorFailed);
		// SimHeliDamage reads the health that the hits before this one left (SimDamagablePart applies each 0.1 s late).
		heli.BroadcastMessage("Damage", new Vector2(35f, 2f));
		Host.Run(1f);
		Assert.False(rotor.isRotorFailed);
		heli.BroadcastMessage("Damage", new Vector2(1f, 2f));
		Host.Run(1f);
		Assert.True(rotor.isRotorFailed);
		Host.Run(2f);
		Assert.True(Mathf.Abs(heli.rigidbody.angularVelocity.y) > 0.5f);
		// The engine goes too: by the health's roll at once, or 5 to 10 s after the rotor.
		Host.Run(9f);
		Assert.False(engine.engineON);
		Assert.Equal("Health " + heli.GetComponent<SimDamagablePart>().health_percent + "%", GameObject.FindWithTag("uiDisplayHealth").GetComponent<TextMesh>().text);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RotorStrikingTheShelterRoofWrecksTheHelicopter()
	{
		GameObject heli = Spawn(Scenes.heliName);
		Scenes.Shelter(new Vector3(heli.transform.position.x, 0f, heli.transform.position.z));
		SimDamagablePart part = heli.GetComponent<SimDamagablePart>();
		Host.Run(Global.spawnGraceDamageTime);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(2.5f);
		Assert.Equal(100f, part.health);
		Host.Run(1f);
		Assert.Equal(0f, part.health);
		// Wrecked under the roof, the helicopter gives way to its ruin.
		Assert.True(heli == null);
		Assert.True(Object.FindObjectOfType<RuinedScript>().transform.position.y < 7.5f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WithUnlimitedAmmunitionTheArmedJetReloadsEveryTenSeconds()
	{
		Scenes.StartFlight(Scenes.armedJetName);
		GlobalNetwork.isUnlimitedAmmo = true;
		try
		{
			GameObject jet = TapStart();
			WeaponDrop bombs = jet.GetComponentInChildren<WeaponDrop>();
			Transform hanger = jet.transform.Find("Weapons/Bombs/BombPylon0/Hanger");
			Host.Run(4f);
			Transform bomb = hanger.GetChild(0);
			Vector3 jettison = GameObject.FindWithTag("UICamera").camera.WorldToScreenPoint(GameObject.Find("tapJettison").transform.position);
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended }) Finger(jettison, phase);
			Host.Touches();
			Host.Run(4f);
			Assert.Equal(0, bombs.count);
			// ReloadAuto's tick, 10 s after the jet's start: before the hangers' own reload, 10 s after their drop.
			Host.Run(2f);
			Assert.Equal(bombs.fullLoad, bombs.count);
			Assert.Null(bomb.parent);
			Assert.Equal(1, hanger.childCount);
			Assert.Empty(Debug.errors);
		}
		finally { GlobalNetwork.isUnlimitedAmmo = false; }
	}

	[Fact]
	public void RuinFallingIntoTheSeaSplashesWingFirstAndOneLandingSlowlyLiesThirtySeconds()
	{
		Scenes.StartFlight(Scenes.jetName);
		Scenes.Sea();
		// Ruins as SimDamagePartBlowUp leaves them: one over the sea in a steep bank, one low over the land.
		GameObject prefab = (GameObject)Resources.Load("MainPrefabs/Ruins/jet_ruin");
		GameObject sunk = (GameObject)Object.Instantiate(prefab, new Vector3(4500f, 60f, 0f), Quaternion.Euler(0f, 0f, -90f));
		GameObject landed = (GameObject)Object.Instantiate(prefab, new Vector3(0f, 10f, 1000f), Quaternion.identity);
		Transform wing = sunk.transform.Find("Wing1");
		while (wing != null) Host.Frame();
		// The wing, broken away and lower, reaches the water first: its own splash, and the hull still falls.
		Assert.NotNull(sunk);
		Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("water_splash")));
		Host.Run(1f);
		Assert.True(sunk == null);
		Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("water_splash")).Length);

		RuinedScript ruin = landed.GetComponent<RuinedScript>();
		Assert.True(ruin.isExploded);
		Host.Run(30f - Time.time);
		Assert.NotNull(landed);
		Host.Run(5f);
		Assert.True(landed == null);
		Assert.Empty(Debug.errors);
	}
}
