using UnityEngine;
using Xunit;

// J33-J36: day and night, terrain and LOD, sound and the small helpers, run through the game's own components
// as example/Scenes.cs places them.
public class WorldTests
{
	static void Clock(float hour, float minute)
	{
		GlobalDifficulty.startHour = hour;
		GlobalDifficulty.startMin = minute;
		GlobalInput.easyFlightModel = false;
	}

	static void Near(Color expected, Color actual, float tolerance)
	{
		Assert.True(Mathf.Abs(expected.r - actual.r) < tolerance && Mathf.Abs(expected.g - actual.g) < tolerance
			&& Mathf.Abs(expected.b - actual.b) < tolerance && Mathf.Abs(expected.a - actual.a) < tolerance, expected + " vs " + actual);
	}

	[Fact]
	public void NightClockTurnsSunRigDimsSkyAndLightsRunwayAndCockpit()
	{
		Host.Reset();
		Clock(22, 0);
		GameObject env = Scenes.DayNight();
		Host.Run(40f);
		Assert.Equal(22f, GlobalDayNight.timeOfDay, 1);
		// (22 - 12) * 15 - 90 degrees about the rig's z axis.
		Assert.Equal(60f, GameObject.Find("SunMoon").transform.localEulerAngles.z, 0);
		EnvColorController colors = env.GetComponent<EnvColorController>();
		Near(colors.fogColorController.colorNight, RenderSettings.fogColor, 0.05f);
		Near(colors.ambientColorController.colorNight, RenderSettings.ambientLight, 0.05f);
		Assert.True(colors.sunLight.intensity < 0.05f);
		Assert.True(env.GetComponent<GlassColorController>().glassOutsideMaterial.GetColor("_ReflColor").r < 0.2f);
		Assert.True(env.GetComponent<RunwayLightController>().goRunwayLight.activeSelf);
		CockpitLightController cockpit = env.GetComponent<CockpitLightController>();
		Assert.True(cockpit.cockpitLight.gameObject.activeSelf);
		Assert.True(cockpit.taxLight.gameObject.activeSelf);
		Assert.Equal(Color.white, cockpit.panelMaterial.GetColor("_Color"));
	}

	[Fact]
	public void EngineAndWindSoundsFollowThrottleAndSpeedDamagePlaysAndPauseMutes()
	{
		Host.Reset();
		InputModuleController.throttleControl = 0f;
		GameObject player = Scenes.AircraftSounds();
		Host.Run(1f);
		AudioSource turbine = player.transform.Find("Turbine").audio, wind = player.transform.Find("Wind").audio;
		float idlePitch = turbine.pitch;
		Assert.Equal(0f, wind.volume);
		// The throttle lever at full, and the aircraft at 150 m/s.
		InputModuleController.throttleControl = 1f;
		player.rigidbody.velocity = new Vector3(0f, 0f, 150f);
		Host.Run(5f);
		Assert.True(turbine.pitch > idlePitch + 0.2f, idlePitch + " -> " + turbine.pitch);
		Assert.Equal(1f, wind.volume);
		Assert.Equal(0.9f, wind.pitch, 2);
		Assert.Equal(1f, player.transform.Find("FlyBy").audio.volume);

		// A bullet's hit reaches the aircraft upwards from its hull.
		AudioSource damage = player.transform.Find("DamageSound").audio;
		player.transform.Find("Hull").SendMessageUpwards("Damage", new Vector2(300f, 1f));
		Assert.True(damage.isPlaying);
		Host.Run(2.1f);
		Assert.False(damage.isPlaying);

		GameObject.Find("GameManager").SendMessage("GamePause");
		Assert.True(turbine.mute && wind.mute);
		GameObject.Find("GameManager").SendMessage("GameResume");
		Assert.False(turbine.mute || wind.mute);
		Assert.Empty(Debug.errors);
		InputModuleController.throttleControl = 0f;
	}
}
