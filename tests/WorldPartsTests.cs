using UnityEngine;
using Xunit;
using static FlightUI;

// J33/J35: the parts of the world that live in the flight scene `main` and its aircraft prefabs, run through the
// game's own components as example/Scenes.cs places them.
public class WorldPartsTests
{
	static GameObject Fly(string aircraft)
	{
		Scenes.StartFlight(aircraft);
		Scenes.FlightSoundPrefabs();
		Host.Run(5f);
		Touch("tapStart", Vector2.zero);
		return GameObject.FindGameObjectWithTag("Player");
	}

	[Fact]
	public void HelicopterRotorAndEngineSoundsFollowTheCollective()
	{
		GameObject heli = Fly(Scenes.heliName);
		AudioSource blade = heli.transform.Find("Rotor/BladeSound").audio, engine = heli.transform.Find("Engine/EngineSound").audio;
		Host.Run(1f);
		// At idle the blades sound at their floor: pitch 0.7, volume 0.2.
		Assert.Equal(0.7f, blade.pitch, 2);
		Assert.Equal(0.2f, blade.volume, 2);
		float idle = engine.pitch;
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(8f);
		Assert.True(engine.pitch > idle + 0.2f, idle + " -> " + engine.pitch);
		Assert.Equal(engine.pitch, engine.volume, 3);
		Assert.True(blade.volume > 0.2f && blade.pitch > 0.7f, blade.volume + " " + blade.pitch);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void JetTurbineCopiesAreMutedAtFirstThenTheOutsideOneSoundsWithTheSpeed()
	{
		GameObject jet = Fly(Scenes.jetName);
		AudioSource cockpit = jet.transform.Find("CockpitTurbine").audio, outside = jet.transform.Find("OutsideTurbine").audio;
		Assert.True(cockpit.mute && outside.mute);
		jet.rigidbody.velocity = new Vector3(0f, 0f, 20f);
		Host.Run(3.1f);
		Assert.False(cockpit.mute || outside.mute);
		// The chase camera is outside: the outside copy at the turbine's volume times speed / 25, the cockpit's off.
		jet.rigidbody.velocity = new Vector3(0f, 0f, 20f);
		Host.Frame();
		Assert.Equal(jet.rigidbody.velocity.magnitude / 25f, outside.volume, 2);
		Assert.Equal(0f, cockpit.volume);
		Assert.True(outside.GetComponent<AudioSourceExtControl>().isActive);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AloneTheFlightSceneTakesItsPresetButKeepsAMissionTheMenusChose()
	{
		Host.Reset();
		PhotonNetwork.HostReset();
		GlobalDist.GameDistribution edition = GlobalDist.gameDist;
		string version = Global.gameVersion;
		bool[] session = { GlobalNetwork.isAllowCollisions, GlobalNetwork.isAllowFriendlyFires, GlobalNetwork.isNoDamage,
			GlobalNetwork.isUnlimitedAmmo, GlobalNetwork.isUnlimitedFuel, GlobalNetwork.isNoHUD };
		Global.SelectedMissionPrefabName = null;
		Scenes.PresetFlight();
		Host.Run(5f);
		Touch("tapStart", Vector2.zero);
		GameObject heli = GameObject.FindGameObjectWithTag("Player");
		Assert.StartsWith(Scenes.heliName, heli.name);
		// The helicopter's spot of the preset's location.
		Assert.Equal(60f, heli.transform.position.x, 1);
		Assert.Equal(-1300f, heli.transform.position.z, 1);

		Host.Reset();
		Scenes.SelectFlight(Scenes.jetName);
		Global.SelectedMissionPrefabName = "Mission1";
		Scenes.PresetFlight();
		Assert.Equal("Mission1", Global.SelectedMissionPrefabName);
		Assert.Equal(Scenes.jetName, Global.PlayerAircraftName);
		Assert.Equal(edition, GlobalDist.gameDist);
		Global.gameVersion = version;
		GlobalNetwork.isAllowCollisions = session[0];
		GlobalNetwork.isAllowFriendlyFires = session[1];
		GlobalNetwork.isNoDamage = session[2];
		GlobalNetwork.isUnlimitedAmmo = session[3];
		GlobalNetwork.isUnlimitedFuel = session[4];
		GlobalNetwork.isNoHUD = session[5];
	}
	[Fact]
	public void SunFlareShowsOnlyInTheFogThatTheBootSceneTurnsOn()
	{
		Scenes.Start();
		Host.Run(3.1f);
		LensFlare flare = Scenes.DayNight().GetComponent<EnvColorController>().sunFlare;
		Host.Frame();
		Assert.True(flare.enabled);
		RenderSettings.fog = false;
		Host.Frame();
		Assert.False(flare.enabled);
		RenderSettings.fog = true;
	}
}
