using UnityEngine;
using Xunit;

// J16-J17, the flight's further parts: the polar curve and the atmosphere, the easy flight model, the progress
// bars of the control settings, the flight UI's placing (TouchObjectEditor) and its zoom-pan pad.
public class FlightPartsTests
{
	// Fingers on the device, each one at its place this frame.
	static void Fingers(TouchPhase phase, params Vector2[] at)
	{
		Touch[] touches = new Touch[at.Length];
		for (int i = 0; i < at.Length; i++) touches[i] = new Touch { fingerId = i, position = at[i], phase = phase };
		Host.Touches(touches);
		Host.Frame();
	}

	// A tap on the named control of the flight UI, held for a few frames as a finger is.
	static void Tap(string name)
	{
		Vector3 at = GameObject.FindGameObjectWithTag("UICamera").camera.WorldToScreenPoint(GameObject.Find(name).transform.position);
		Fingers(TouchPhase.Began, at);
		Host.Frame();
		Fingers(TouchPhase.Moved, at);
		Fingers(TouchPhase.Ended, at);
	}

	[Fact]
	public void PolarCurveOffsetsTheAirfoilsByAirspeedAndTheAirThinsWithAltitude()
	{
		// The MiG, whose polar curve (an entry per 10 km/h) raises the drag by 0.002 an entry from 900 km/h.
		Scenes.StartFlight("jet_Mig-15bis_player", "Tonkin", Global.OnlineMode.OFFLINE);
		Host.Run(5f);
		Tap("tapStart");
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		Host.Run(1f);
		Assert.True(aircraft.fwdAirspeed * 3.6f < 900f);
		Assert.Equal(0f, aircraft.airfoils_cd_offset);
		// Diving at 1100 km/h: between the table's entries the offset runs straight, and the drag slows the jet.
		jet.rigidbody.velocity = jet.transform.forward * (1100f / 3.6f);
		Host.Frames(2);
		Assert.Equal((aircraft.fwdAirspeed * 3.6f / 10f - 90f) * 0.002f, aircraft.airfoils_cd_offset, 4);
		Assert.Equal(0f, aircraft.airfoils_cl_offset);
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

	[Fact]
	public void ZoomPanPadPlacedOnTheScreenTurnsTheHeadWithOneFingerAndZoomsWithTwo()
	{
		Scenes.StartFlight(Scenes.jetName, "Tonkin", Global.OnlineMode.OFFLINE);
		// The view pan senses and field of view that the boot stored.
		PlayerPrefs.SetFloat(Utils.keyViewPanXSense, 5f);
		PlayerPrefs.SetFloat(Utils.keyViewPanYSense, -5f);
		PlayerPrefs.SetFloat(Utils.keyViewDefaultFOV, 80f);
		Host.Run(5f);
		Tap("tapStart");
		Host.Run(2f);
		CameraMountZoomPan head = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<CameraMountZoomPan>();
		TouchReceiverZoomPanExtension pad = GameObject.FindGameObjectWithTag("uiZoomPanPad").GetComponent<TouchReceiverZoomPanExtension>();

		// The pad stands where its TouchObjectEditor put it: a fifth of the view right of its middle.
		Vector2 at = new Vector2(Screen.width * 0.7f, Screen.height * 0.5f);
		Fingers(TouchPhase.Began, at);
		for (int i = 1; i <= 3; i++) Fingers(TouchPhase.Moved, at - new Vector2(i * 20f, 0f));
		Assert.True(head.y < -1f);
		Assert.Equal(0f, head.x, 3);

		// A second finger: spread apart, the two zoom the main camera in.
		Assert.Equal(80f, Camera.main.fieldOfView);
		for (int i = 0; i < 8; i++) Fingers(TouchPhase.Moved, at - new Vector2(60f + i * 10f, 0f), at + new Vector2(20f + i * 10f, 0f));
		Assert.True(pad.zoom_mag > 0f);
		Assert.True(Camera.main.fieldOfView < 78f);
		Fingers(TouchPhase.Ended, at, at);
		Host.Touches();
		Host.Frames(2);
		Assert.Equal(0f, pad.zoom_mag);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ControlSettingsProgressBarsShowTheHeadLookInputWithinTheirTravel()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.ClickButton("backGround");
		Scenes.ClickButton("tapInputSettings");
		Host.Run(1.5f);
		// The head pitch bar at the stored sensitivity (1): no input holds it in the middle of its travel (9.18),
		// half input three quarters along, and more than full input at the end.
		Transform bar = GameObject.Find("ControlSettings").transform.Find("barHeadPitch");
		Assert.Equal(4.59f, bar.localPosition.x, 3);
		Host.Axis("Look Pitch", 0.5f);
		Host.Frame();
		Assert.Equal(6.885f, bar.localPosition.x, 3);
		Host.Axis("Look Pitch", -3f);
		Host.Frame();
		Assert.Equal(0f, bar.localPosition.x, 3);
		Assert.Empty(Debug.errors);
	}
}
