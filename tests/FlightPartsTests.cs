using UnityEngine;
using Xunit;

// J16-J17, the flight's further parts: the polar curve and the atmosphere, the easy flight model, the progress
// bars of the control settings, the flight UI's placing (TouchObjectEditor) and its zoom-pan pad.
public class FlightPartsTests
{
	static GameObject JetPrefab() { return (GameObject)Resources.Load(Scenes.playerPath + Scenes.jetName); }

	static void Fingers(params Vector2[] at)
	{
		Touch[] touches = new Touch[at.Length];
		for (int i = 0; i < at.Length; i++)
			touches[i] = new Touch { fingerId = i, position = at[i], phase = i == 0 && at.Length == 1 ? TouchPhase.Moved : TouchPhase.Moved };
		Host.Touches(touches);
		Host.Frame();
	}

	static void Tap(string name)
	{
		Vector3 at = GameObject.FindGameObjectWithTag("UICamera").camera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Host.Touches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
		Host.Frame();
		Host.Touches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
		Host.Frame();
		Host.Touches();
		Host.Frame();
	}

	[Fact]
	public void PolarCurveOffsetsTheAirfoilsByAirspeedAndTheAirThinsWithAltitude()
	{
		Scenes.StartFlight(Scenes.jetName, "Tonkin", Global.OnlineMode.OFFLINE);
		float[] cl = new float[150], cd = new float[150];
		for (int i = 0; i < cl.Length; i++) { cl[i] = i * 0.001f; cd[i] = 0.3f; }
		Scenes.AddPolarCurve(JetPrefab(), cl, cd);
		Host.Run(5f);
		Tap("tapStart");
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		float speed = aircraft.fwdAirspeed;
		Host.Run(1f);
		// Between the table's entries the offset runs straight: entry i holds i * 0.001, so the offset is
		// the airspeed in km/h / 10 * 0.001.
		Assert.Equal(aircraft.fwdAirspeed * 3.6f / 10f * 0.001f, aircraft.airfoils_cl_offset, 3);
		Assert.Equal(0.3f, aircraft.airfoils_cd_offset, 3);
		// The drag offset brakes the glide well below its stall speed in ten seconds (without it the jet
		// glides above it).
		Host.Run(9f);
		Assert.True(aircraft.fwdAirspeed < aircraft.stallSpeed, "speed " + speed + " -> " + aircraft.fwdAirspeed);
		// At 1.5 km the air is thinner than at sea level (1.22).
		Assert.InRange(jet.GetComponent<SimAtmosphere>().density, 1.0f, 1.1f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void EasyFlightModelKeepsTheBodyDampedBelowStallAndSoftensTheStick()
	{
		Scenes.StartFlight(Scenes.jetName);
		// The difficulty chose the easy flight model.
		GlobalInput.easyFlightModel = true;
		Host.Run(5f);
		Tap("tapStart");
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		Host.Acceleration(new Vector3(0.3f, 0f, -1f));
		Host.Frames(2);
		Assert.Equal(0.3f * GlobalInput.accelInputSense * 0.5f * GlobalInput.inputAilSense, InputModuleController.aileronControl, 3);
		Host.Acceleration(new Vector3(0f, 0f, -1f));
		Host.Run(10f);
		Assert.True(aircraft.fwdAirspeed < aircraft.stallSpeed);
		Assert.True(jet.rigidbody.angularDrag > 3f);
		Assert.Empty(Debug.errors);
	}
}
