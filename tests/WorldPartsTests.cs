using UnityEngine;
using Xunit;
using static FlightUI;

// J33/J35: the preset of `main` and the sounds of its aircraft prefabs and levels, as the game loads them.
public class WorldPartsTests
{
	[Fact]
	public void JetEngineSoundAndSmokeFollowTheThrottleAndPauseMutesTheSources()
	{
		Scenes.StartFlight(Scenes.jetName);
		GameObject jet = TapStart();
		Transform t = jet.transform;
		AudioSource engine = t.Find("Engine/EngineSound").audio, wind = t.Find("Wind").audio, outside = t.Find("OutsideTurbine").audio;
		Assert.True(outside.mute && t.Find("CockpitTurbine").audio.mute);
		Host.Run(1f);
		float idle = engine.pitch, smoke = t.Find("Engine/EngineSmoke").GetComponent<ParticleEmitter>().minEmission;
		Touch("throttle", new Vector2(0f, 2f));
		Host.Run(5f);
		Assert.True(engine.pitch > idle + 0.2f, idle + " -> " + engine.pitch);
		Assert.True(t.Find("Engine/EngineSmoke").GetComponent<ParticleEmitter>().minEmission > smoke + 20f);
		Assert.Equal(engine.pitch, t.Find("EngineEcho").audio.pitch);
		Assert.Equal(engine.pitch, t.Find("Engine/EngineSound/EngineChild").audio.pitch);
		Assert.Equal(engine.pitch, outside.pitch);
		Assert.False(outside.mute);
		// Full throttle raises it further, still under the source's limit of 3.
		float part = engine.pitch;
		Touch("throttle", new Vector2(0f, 8f));
		Host.Run(5f);
		Assert.True(engine.pitch > part + 0.2f && engine.pitch < 3f, part + " -> " + engine.pitch);
		Assert.True(wind.volume > 0.1f && t.Find("WindNoise").audio.volume > 0.1f);

		// A hit reaches the aircraft upwards from its fuselage.
		AudioSource damage = t.Find("DamageSound").audio;
		t.Find("Fuselage").SendMessageUpwards("Damage", new Vector2(50f, 1f));
		Assert.True(damage.isPlaying);

		Touch("tapPause", Vector2.zero);
		Host.Run(0.3f);
		Assert.True(engine.mute && wind.mute);
		GameObject.Find("InFlightPanel").SendMessage("btnResume");
		Assert.False(engine.mute || wind.mute);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void HelicopterRotorAndEngineSoundsFollowTheCollective()
	{
		Scenes.StartFlight(Scenes.heliName);
		GameObject heli = TapStart();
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
	public void MenusMusicPlaysOnAcrossScenesOnceAndStopsInTheFlightScene()
	{
		Scenes.Start();
		Host.Run(3.1f);
		AudioSource music = GameObject.Find("BGMusic").audio;
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("theme", music.clip.name);
		// The intro again: its own music player leaves, the first plays on.
		Application.LoadLevel("intro");
		Host.Frames(2);
		Assert.Single(Object.FindObjectsOfType<BGMusicContinousPlayer>());
		// The flight scene's cameras silence every audio source as it loads and turn them on 5 s later
		// (CameraController), so the music stops there before it could save its place; back in a menu it plays on
		// from the place last saved.
		Application.LoadLevel("main");
		Host.Frames(2);
		Assert.False(music.isPlaying);
		Host.Run(5.1f);
		Assert.False(music.isPlaying);
		Application.LoadLevel("single_player");
		Host.Frames(2);
		Assert.True(music.isPlaying);
		Assert.Equal(PlayerPrefs.GetFloat(Utils.BGMusicPosition), music.time, 1);
	}

	[Fact]
	public void FlightSceneRadioWaitsTheHornPlaysWhenShownAndDebrisFallsSilent()
	{
		WorldTests.Main(Scenes.jetName);
		Transform t = GameObject.FindGameObjectWithTag("FlightEnvironment").transform.Find("Helpers");
		Assert.True(t.Find("Radio").audio.mute);
		t.Find("Horn").gameObject.SetActive(true);
		Assert.True(t.Find("Horn").audio.isPlaying);
		Host.Run(2.1f);
		Assert.False(t.Find("Radio").audio.mute);
		Assert.True(t.Find("FallingDebris").audio.mute);
	}

	[Fact]
	public void AloneTheFlightSceneTakesItsPresetButKeepsAMissionTheMenusChose()
	{
		// From boot straight into `main`: no menu chose, the preset's helicopter stands on its spot.
		Scenes.Start();
		Application.LoadLevel("main");
		GameObject heli = TapStart();
		Assert.StartsWith(Scenes.heliName, heli.name);
		Vector3 spot = GameObject.Find("spawnSpot_Danang_heli_1").transform.position;
		Assert.Equal(spot.x, heli.transform.position.x, 1);
		Assert.Equal(spot.z, heli.transform.position.z, 1);

		Scenes.Start();
		Scenes.SelectFlight(Scenes.jetName);
		Global.SelectedMissionPrefabName = "Mission1";
		Application.LoadLevel("main");
		Host.Frame();
		Assert.Equal("Mission1", Global.SelectedMissionPrefabName);
		Assert.Equal(Scenes.jetName, Global.PlayerAircraftName);
		Assert.Equal(Global.OnlineMode.Unlimited, Global.onlineMode);
	}
}
