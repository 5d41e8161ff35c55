using UnityEngine;
using Xunit;

// J15-J17: the flight scene `main` (session, flight model, controls), run through the game's own components.
public class FlightTests
{
	// A finger on the flight UI, through TouchInput: down on the named control, moved by `move` (world
	// units of the UI camera) in two steps, then lifted. The device reports each touch for one frame.
	static void Touch(string name, Vector2 move)
	{
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 at = GameObject.Find(name).transform.position;
		Finger(ui.WorldToScreenPoint(at), TouchPhase.Began);
		Host.Frame();
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Moved);
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Moved);
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Ended);
	}

	static void Finger(Vector3 screen, TouchPhase phase)
	{
		Host.Touches(new Touch { fingerId = 0, position = screen, phase = phase });
		Host.Frame();
	}

	// The flight up to the start panel's tap: terrain, mission and the player's aircraft on its spawn spot.
	static GameObject Spawn(string aircraft, string location = "Danang", Global.OnlineMode mode = Global.OnlineMode.Unlimited)
	{
		Scenes.StartFlight(aircraft, location, mode);
		Host.Run(5f);
		Touch("tapStart", Vector2.zero);
		return GameObject.FindGameObjectWithTag("Player");
	}

	static void Tilt(float x, float y) { Host.Acceleration(new Vector3(x, y, -1f)); }

	[Fact]
	public void JetOnRunwayWithFullThrottleAcceleratesLiftsOffAndClimbs()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		// The mission's fighter spot of the chosen location, snapped onto the runway.
		Assert.Equal(0f, jet.transform.position.x, 2);
		Assert.Equal(-1400f, jet.transform.position.z, 2);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.5f);

		Touch("throttle", new Vector2(0f, 4f));
		Assert.Equal(1f, InputModuleController.throttleControl, 2);
		Assert.Equal("THR 100%", GameObject.FindGameObjectWithTag("uiDisplayThrottle").GetComponent<TextMesh>().text);
		Host.Run(10f);
		Assert.InRange(aircraft.fwdAirspeed, 30f, aircraft.stallSpeed);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.7f);
		Host.Run(5f);
		Assert.True(aircraft.fwdAirspeed > aircraft.stallSpeed);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.7f);
		// Past its stall speed the pilot pulls (the device tilted back) and it lifts off.
		Tilt(0f, -0.2f);
		Host.Run(3f);
		Tilt(0f, 0f);
		float lifted = aircraft.altitude;
		Assert.True(aircraft.altitudeAGL > 5f);
		Host.Run(5f);
		Assert.True(aircraft.altitude > lifted + 30f);
		Assert.True(aircraft.verticalSpeed > 5f);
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
		Assert.True(jet.transform.position.z > -1390f);

		// The network player's restart (sent with no spot) puts its aircraft back on the spot it spawned at.
		GameManager game = GameObject.Find("FlightEnvironment").GetComponent<GameManager>();
		game.player.BroadcastMessage("GameRestart");
		Host.Frame();
		Assert.Equal(-1400f, jet.transform.position.z, 1);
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
		Assert.Equal(-1400f, again.transform.position.z, 1);
		Assert.Equal(0f, InputModuleController.throttleControl);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));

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
}
