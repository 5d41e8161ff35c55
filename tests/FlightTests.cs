using UnityEngine;
using Xunit;
using static FlightUI;

// J15-J17: the flight scene `main` (session, flight model, controls), run through the game's own components.
public class FlightTests
{
	// The flight up to the start panel's tap: terrain, mission and the player's aircraft on its spawn spot.
	static GameObject Spawn(string aircraft, string location = "Danang", Global.OnlineMode mode = Global.OnlineMode.Unlimited)
	{
		Scenes.StartFlight(aircraft, location, mode);
		return TapStart();
	}

	static void Tilt(float x, float y) { Host.Acceleration(new Vector3(x, y, -1f)); }

	[Fact]
	public void JetOnRunwayWithFullThrottleAcceleratesLiftsOffAndClimbs()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		// The mission's fighter spot of the chosen location, snapped onto the runway (its brakes, on at idle, hold it
		// there within centimetres while the struts settle).
		Assert.Equal(0f, FromSpot(jet).x, 2);
		Assert.InRange(FromSpot(jet).z, -0.1f, 0.1f);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.5f);

		Touch("throttle", new Vector2(0f, 4f));
		Assert.Equal(1f, InputModuleController.throttleControl, 2);
		Assert.Equal("THR 100%", GameObject.FindGameObjectWithTag("uiDisplayThrottle").GetComponent<TextMesh>().text);
		Host.Run(10f);
		Assert.InRange(aircraft.fwdAirspeed, 30f, aircraft.stallSpeed);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.7f);
		// The full flight model: below its stall speed the body has no angular damping.
		Assert.True(jet.rigidbody.angularDrag < 0.1f);
		// The flaps, down from the start, add their drag to the roll: it passes its stall speed at about 15 s.
		Host.Run(7f);
		Assert.True(aircraft.fwdAirspeed > aircraft.stallSpeed);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.7f);
		// Past its stall speed the pilot pulls (the device tilted back) and it lifts off.
		Tilt(0f, -0.2f);
		Host.Run(4f);
		Tilt(0f, 0f);
		float lifted = aircraft.altitude;
		Assert.True(aircraft.altitudeAGL > 5f);
		Host.Run(5f);
		Assert.True(aircraft.altitude > lifted + 30f);
		Assert.True(aircraft.verticalSpeed > 5f);
		Assert.Equal(3.5f, jet.rigidbody.angularDrag, 1);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PauseStopsTimeSoundAndTheAircraftResumeUndoesItAndTheDeviceSuspendPausesToo()
	{
		GameObject jet = Spawn(Scenes.jetName);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(5f);
		Rigidbody body = jet.rigidbody;
		Vector3 velocity = body.velocity;
		Assert.True(velocity.z > 5f);

		Touch("tapPause", Vector2.zero);
		Host.Run(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(GameObject.Find("PauseMenu").activeSelf);
		Assert.Equal(2, GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>().GetCurrentPos());
		// The scene is told: the aircraft holds still.
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Vector3 at = jet.transform.position;
		float speed = jet.GetComponent<SimAircraft>().fwdGndspeed;
		Host.Run(1f);
		Assert.Equal(at, jet.transform.position);

		GameObject.Find("InFlightPanel").SendMessage("btnResume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(GameObject.Find("PauseMenu"));
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
		Assert.Equal(speed, body.velocity.z, 0);
		Host.Run(0.5f);
		Assert.True(jet.transform.position.z > at.z + 2f);

		// The device suspending the game pauses it the same way.
		GameObject.Find("FlightEnvironment").SendMessage("OnApplicationPause", true);
		Host.Run(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RestartRespawnsOnTheSpotAndEndReturnsToTheSessionResult()
	{
		GameObject jet = Spawn(Scenes.jetName);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(5f);
		Assert.True(FromSpot(jet).z > 10f);

		// The network player's restart (sent with no spot) puts its aircraft back on the spot it spawned at.
		GameManager game = GameObject.Find("FlightEnvironment").GetComponent<GameManager>();
		game.player.BroadcastMessage("GameRestart");
		Host.Frame();
		Assert.InRange(FromSpot(jet).z, -0.1f, 0.1f);
		Assert.InRange(jet.GetComponent<SimAircraft>().altitudeAGL, 2f, 2.5f);

		// The pause menu's restart: the aircraft is replaced by a new one on the spot, the throttle bar back at
		// idle.
		Host.Run(3f);
		Touch("tapPause", Vector2.zero);
		Host.Run(0.3f);
		GameObject.Find("InFlightPanel").SendMessage("btnRestart");
		Assert.Equal(1f, Time.timeScale);
		Host.Run(1.5f);
		Assert.False(jet);
		GameObject again = GameObject.FindGameObjectWithTag("Player");
		Assert.InRange(FromSpot(again).z, -0.1f, 0.1f);
		Assert.Equal(0f, InputModuleController.throttleControl);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));

		// A session marked for restart reloads the flight scene when it stops, and flies again.
		game.isRestart = true;
		Touch("tapPause", Vector2.zero);
		Host.Run(0.3f);
		GameObject.Find("InFlightPanel").SendMessage("btnEndGame");
		Host.Frame();
		Assert.Equal("main", Application.loadedLevelName);
		Assert.False(again);
		Host.Run(5f);
		Assert.InRange(FromSpot(GameObject.FindGameObjectWithTag("Player")).z, -0.1f, 0.1f);
		Assert.False(GameObject.Find("FlightEnvironment").GetComponent<GameManager>().isRestart);
		Touch("tapStart", Vector2.zero);

		// End: back to the session result (a menu scene), the splash to be skipped.
		Touch("tapPause", Vector2.zero);
		Host.Run(0.3f);
		GameObject.Find("InFlightPanel").SendMessage("btnEndGame");
		Host.Frame();
		Assert.Equal("session_result", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keySkipSplash));
		Assert.Equal("main", Global.PreviousSceneName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WithoutThrustTheJetGlidesDownAndRolledItTurns()
	{
		// Offline free flight starts in the air at the location's spot, at speed, the gear up.
		GameObject jet = Spawn(Scenes.jetName, "Tonkin", Global.OnlineMode.OFFLINE);
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		Assert.False(aircraft.simLandingGear.gearDown);
		Assert.Equal(0f, InputModuleController.throttleControl);
		// The flaps' take-off trim, sent at the start, goes with their next update once the gear is up.
		Host.Run(2.5f);
		float altitude = aircraft.altitude, speed = aircraft.fwdAirspeed;
		Assert.InRange(altitude, 1400f, 1700f);
		// At idle its spoilers and air brake are out: it trades its speed for height first, then comes down.
		Host.Run(15f);
		Assert.True(aircraft.altitude < altitude - 20f);
		Assert.True(aircraft.fwdAirspeed < speed - 10f);
		Assert.InRange(Mathf.DeltaAngle(0f, jet.transform.eulerAngles.y), -1f, 1f);

		// The stick to the right for two seconds rolls it right; the stick back in the middle, it stays banked and
		// turns right.
		Tilt(0.3f, 0f);
		Host.Run(2f);
		Tilt(0f, 0f);
		Assert.True(aircraft.bankAngle < -15f);
		float heading = jet.transform.eulerAngles.y;
		Host.Run(5f);
		Assert.True(aircraft.bankAngle < -15f);
		Assert.True(Mathf.DeltaAngle(heading, jet.transform.eulerAngles.y) > 4f);
		Assert.Empty(Debug.errors);
	}

	// Down on the named control and moved, the finger held there.
	static void Hold(string name, Vector2 move)
	{
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 at = GameObject.Find(name).transform.position;
		Finger(ui.WorldToScreenPoint(at), TouchPhase.Began);
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Moved);
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Moved);
	}

	[Fact]
	public void DeviceTiltCalibratedAtStartAndTheRudderBarMoveTheSurfacesAndTheJet()
	{
		Scenes.StartFlight(Scenes.jetName, "Tonkin", Global.OnlineMode.OFFLINE);
		Host.Run(5f);
		// The pilot holds the device tilted back when tapping the start panel: that tilt becomes level flight.
		Tilt(0f, -0.5f);
		Touch("tapStart", Vector2.zero);
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		SimAircraftControl control = jet.GetComponent<SimAircraftControl>();
		Host.Frames(2);
		Assert.Equal(0f, InputModuleController.elevatorControl, 3);
		Assert.Equal(0f, control.inputEle, 3);
		// The flaps' take-off trim, sent at the start, goes with their next update once the gear is up.
		Host.Run(2.5f);

		// Tilted forward from there: the elevators deflect and the nose goes down.
		float pitch = aircraft.pitchAngle;
		Tilt(0f, -0.3f);
		Host.Run(1f);
		Assert.True(control.inputEle > 0.4f);
		Assert.True(control.eleLeft.alpha_control < -1f);
		Assert.Equal(control.eleLeft.alpha_control, control.eleRight.alpha_control);
		Assert.True(aircraft.pitchAngle < pitch - 3f);
		Tilt(0f, -0.5f);

		// The rudder bar held to the right: the rudder deflects and the nose yaws right.
		float heading = jet.transform.eulerAngles.y;
		Hold("rudder", new Vector2(1f, 0f));
		Host.Run(1f);
		Assert.Equal(0.5f, control.inputRud, 2);
		Assert.Equal(-5f, control.rudder.alpha_control, 1);
		Assert.True(Mathf.DeltaAngle(heading, jet.transform.eulerAngles.y) > 1f);
		// Let go, the bar springs back to the middle.
		Finger(Vector3.zero, TouchPhase.Ended);
		Host.Run(0.5f);
		Assert.Equal(0f, control.inputRud, 2);
		// Under the autopilot the bar held right trims the bank to the right.
		Touch("tapAuto", Vector2.zero);
		Hold("rudder", new Vector2(1f, 0f));
		Host.Run(2f);
		Assert.True(aircraft.bankAngle < -5f);
		Finger(Vector3.zero, TouchPhase.Ended);
		Touch("tapAuto", Vector2.zero);

		// The calibrate button takes the device's new position as level flight.
		Tilt(0f, 0f);
		Host.Frames(2);
		Assert.True(control.inputEle > 0.4f);
		Touch("tapCenter", Vector2.zero);
		Host.Frames(2);
		Assert.Equal(0f, control.inputEle, 3);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void StoredControlSettingsInvertAndScaleTheFlightInput()
	{
		// What the control settings screen saved: pitch inverted, rudder at its top sensitivity. The game then
		// starts afresh, its settings at their initial values.
		Scenes.StartFlight(Scenes.jetName, "Tonkin", Global.OnlineMode.OFFLINE);
		GlobalInput.inputEleSense = -1.25f;
		GlobalInput.inputRudSense = 1.25f;
		GlobalInput.SaveSettings();
		GlobalInput.inputEleSense = 1f;
		GlobalInput.inputRudSense = 1f;
		Host.Run(5f);
		Touch("tapStart", Vector2.zero);
		SimAircraftControl control = GameObject.FindGameObjectWithTag("Player").GetComponent<SimAircraftControl>();

		Tilt(0f, 0.2f);
		Host.Run(0.5f);
		Assert.InRange(control.inputEle, -0.53f, -0.52f);
		Tilt(0f, 0f);

		// The rudder follows the bar times the sensitivity, and stays there while the bar is held.
		Hold("rudder", new Vector2(1f, 0f));
		Host.Run(2f);
		Assert.Equal(0.625f, control.inputRud, 2);
		Finger(Vector3.zero, TouchPhase.Ended);
		GlobalInput.LoadDefault1();
	}

	[Fact]
	public void HelicopterSpawnsOnItsTypesSpotAndTheCollectiveLiftsIt()
	{
		GameObject heli = Spawn(Scenes.heliName);
		SimAircraft aircraft = heli.GetComponent<SimAircraft>();
		// The location's spot for helicopters, not the fighters' one on the runway.
		Assert.Equal(0f, FromSpot(heli, "spawnSpot_Danang_heli_1").x, 1);
		Assert.Equal(0f, FromSpot(heli, "spawnSpot_Danang_heli_1").z, 1);
		Assert.InRange(aircraft.altitudeAGL, 1.5f, 1.8f);
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(8f);
		Assert.True(aircraft.altitudeAGL > 20f);
		Assert.True(aircraft.verticalSpeed > 1f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void WithNoSpotForTheLocationTheMissionsFirstSpotIsUsed()
	{
		GameObject heli = Spawn(Scenes.heliName, "Hue");
		Assert.Contains("Warning: Spawn Failed", Debug.log);
		Assert.Equal(0f, FromSpot(heli).x, 1);
		Assert.Equal(0f, FromSpot(heli).z, 1);
	}
}
