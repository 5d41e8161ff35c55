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
	static GameObject Spawn(string aircraft)
	{
		Scenes.StartFlight(aircraft);
		Host.Run(5f);
		Touch("tapStart", Vector2.zero);
		return GameObject.FindGameObjectWithTag("Player");
	}

	[Fact]
	public void JetOnRunwayWithFullThrottleAcceleratesLiftsOffAndClimbs()
	{
		GameObject jet = Spawn(Scenes.jetName);
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		Assert.Equal(-1400f, jet.transform.position.z, 0);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.5f);

		Touch("throttle", new Vector2(0f, 4f));
		Host.Frame();
		Assert.Equal(1f, InputModuleController.throttleControl, 2);
		Host.Run(10f);
		Assert.InRange(aircraft.fwdAirspeed, 30f, aircraft.stallSpeed);
		Assert.InRange(aircraft.altitudeAGL, 2f, 2.6f);
		Host.Run(15f);
		Assert.True(aircraft.fwdAirspeed > aircraft.stallSpeed);
		float lifted = aircraft.altitudeAGL;
		Assert.InRange(lifted, 5f, 100f);
		Host.Run(5f);
		Assert.True(aircraft.altitudeAGL > lifted + 30f);
		Assert.True(aircraft.verticalSpeed > 5f);
		Assert.Empty(Debug.errors);
	}
}
