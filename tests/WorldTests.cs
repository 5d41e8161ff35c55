using System.Linq;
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
		Assert.Equal(colors.sunLight.color, env.GetComponent<SunColorController>().sunGlowMaterial.GetColor("_TintColor"));
		Near(colors.skyColorController.colorNight, GameObject.Find("Clouds").renderer.sharedMaterial.GetColor("_TintColor"), 0.05f);
		Assert.True(env.GetComponent<RunwayLightController>().goRunwayLight.activeSelf);
		CockpitLightController cockpit = env.GetComponent<CockpitLightController>();
		Assert.True(cockpit.cockpitLight.gameObject.activeSelf);
		Assert.True(cockpit.taxLight.gameObject.activeSelf);
		Assert.Equal(Color.white, cockpit.panelMaterial.GetColor("_Color"));
		Clock(-1f, -1f);
	}

	[Fact]
	public void EngineAndWindSoundsFollowThrottleAndSpeedDamagePlaysAndPauseMutes()
	{
		// The flight scene's GameManager needs the edition that the boot scene sets.
		Scenes.Start();
		Host.Run(3.1f);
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
		Assert.True(player.transform.Find("Exhaust").audio.volume > 0.85f);
		Assert.Equal(turbine.pitch, player.transform.Find("TurbineEcho").audio.pitch);
		Assert.Equal(turbine.pitch, player.transform.Find("Turbine/TurbineChild").audio.pitch);
		Assert.Equal(1f, player.transform.Find("WindNoise").audio.volume);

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
		Assert.True(Debug.errors.Count == 0, string.Join("\n", Debug.errors));
		InputModuleController.throttleControl = 0f;
	}

	[Fact]
	public void TerrainSwitchesWithPlayerDistanceAndFloatingOriginRecentres()
	{
		// The boot scene writes the distance and texture settings; the terrain stands in it for the test.
		Scenes.Start();
		GameObject player = Scenes.PlayerStandIn(Vector3.zero);
		GameObject terrain = Scenes.Terrain(player, new Vector3(1000f, 0f, 0f), new Vector3(70000f, 0f, 0f), new Vector3(90000f, 0f, 0f));
		Host.Run(1.6f);
		Transform[] tiles = { GameObject.Find("tile0").transform, GameObject.Find("tile1").transform, terrain.transform.Find("Tiles/tile2") };
		Assert.Equal("LOD2_tile0", tiles[0].renderer.material.mainTexture.name);
		Assert.Equal("LOD3_tile1", tiles[1].renderer.material.mainTexture.name);
		Assert.False(tiles[2].renderer.enabled);
		Assert.False(tiles[2].Find("Trees").gameObject.activeSelf);
		Assert.NotNull(tiles[2].GetComponent<MeshCollider>());
		Assert.True(terrain.transform.Find("Village/Houses").gameObject.activeSelf);
		Transform house = terrain.transform.Find("Village/Houses/House1");
		Assert.NotNull(house.GetComponent<MeshCollider>());
		Transform airbase = terrain.transform.Find("Airbase");
		Assert.Equal("Hangar_half", airbase.Find("Hangar").renderer.sharedMaterial.name);
		Assert.Null(airbase.Find("LowDetail"));
		Assert.True(airbase.Find("HighDetail").gameObject.activeSelf);
		Assert.Equal(50f, airbase.Find("Tower(Clone)").localPosition.x);
		Assert.Equal("runway_half", airbase.GetComponent<TextureResManager>().materials[0].mainTexture.name);
		Assert.Equal("insignia_USAF", airbase.GetComponent<TextureDistManager>().targetMaterial.mainTexture.name);
		Assert.Equal("skin_half", airbase.GetComponent<MultiTextureResManager>().targetMaterial.mainTexture.name);
		Assert.Equal(150f, GameObject.Find("Thermal").transform.GetChild(0).position.y);

		// The player flies to the far tile: the world shifts back under the camera, the far tile shows, the
		// near one and the village hide, and the water moves under the camera.
		player.transform.position = new Vector3(88000f, 0f, 0f);
		Host.Run(0.5f);
		Assert.True(Camera.main.transform.position.magnitude < 500f);
		Assert.Equal(2000f, tiles[2].position.x, 0);
		Assert.True(tiles[2].renderer.enabled);
		Assert.Equal("LOD2_tile2", tiles[2].renderer.material.mainTexture.name);
		Assert.False(tiles[0].renderer.enabled);
		Assert.False(terrain.transform.Find("Village/Houses").gameObject.activeSelf);
		Assert.Null(house.GetComponent<MeshCollider>());
		Vector3 water = GameObject.Find("Water").transform.position;
		Assert.Equal(Camera.main.transform.position.x, water.x, 0);
		Assert.Equal(GameObject.Find("SeaLevel").transform.position.y + 1f, water.y, 1);
		// The camera's layer distances come from the settings two seconds in.
		T4MCamera t4m = Camera.main.GetComponent<T4MCamera>();
		Assert.Equal(new float[] { 265f, 500f, 1000f, 2500f, 7500f, 15000f }, new[] { 26, 27, 28, 29, 30, 31 }.Select(i => Camera.main.layerCullDistances[i]));
		Assert.Equal(8000f, t4m.TerrainDistance);
		Assert.Equal(250f, t4m.UltraCloseMaxDistance);
		Host.Run(0.45f);
		Assert.Equal(0.44f, player.GetComponentInChildren<TextureMapScroller>().uv_X, 3);
	}

	[Fact]
	public void SmallHelpersEachDoTheirOneThingInAScene()
	{
		// The boot scene sets the edition (USAF, iOS, full) that the distribution helpers match.
		Scenes.Start();
		Host.Run(3.1f);
		Transform t = Scenes.Helpers().transform;
		t.Find("Jet").rigidbody.velocity = new Vector3(0f, 0f, 50f);
		Host.Frame();
		Transform attached = t.Find("Anchor/Attached");
		Assert.Equal(0f, attached.localEulerAngles.y);
		Assert.Equal(new Vector3(5f, 0f, 5f), t.Find("Tower").position);
		Assert.Equal(90f, t.Find("Tower").eulerAngles.y, 1);
		Assert.False(t.Find("EditorOnly").gameObject.activeSelf || t.Find("StandAloneOnly").gameObject.activeSelf);
		Assert.True(t.Find("Fragment").rigidbody.velocity.y > 0f);
		Assert.Equal(50f, t.Find("Jet/EngineSmoke").GetComponent<ParticleEmitter>().minEmission, 1);
		Assert.Equal(2f, t.Find("Flag").animation["wave"].speed);

		float radar = t.Find("Radar").eulerAngles.y;
		Host.Run(1.05f);
		Assert.Equal(radar + 0.5f * 63f * Host.frameTime / Time.fixedDeltaTime, t.Find("Radar").eulerAngles.y, 0);
		Assert.Null(t.Find("Debris"));
		Assert.True(t.Find("Reinforcements").gameObject.activeSelf && t.Find("Promotion").gameObject.activeSelf);
		Assert.Equal(1, new[] { "run0", "run1", "run2", "stand", "sit" }.Count(n => t.Find("Soldier/" + n).gameObject.activeSelf));

		// The messages that their senders broadcast: a waypoint's trigger, a missile's fading smoke, the static
		// objects' side code, and taps.
		t.Find("Waypoint").BroadcastMessage("Trigger");
		Assert.True(t.Find("WaypointTarget").gameObject.activeSelf);
		t.Find("Missile").BroadcastMessage("FadeSmokeParticle");
		ParticleEmitter smoke = GameObject.Find("Smoke").GetComponent<ParticleEmitter>();
		Assert.True(smoke.transform.parent == null && !smoke.emit && smoke.GetComponent<TimedDestroy>() != null);
		t.Find("Bunker").BroadcastMessage("PrimaryTargetSideCode", 2);
		Assert.Equal(ObjectInfo.ObjectiveType.PrimarySide2, t.Find("Bunker").GetComponent<ObjectInfo>().myObjectiveType);
		t.Find("RateButton").SendMessage("TouchTap", "tapRate");
		Assert.Equal("http://store.example/rate", Application.openedURL);

		Host.Run(1f);
		Assert.Null(t.Find("Wreck/Burning"));
		Host.Run(3f);
		Assert.Null(t.Find("Wreck"));
		t.Find("FlightEnvironment").SendMessage("TouchTap", "tapTime");
		Assert.Equal(2f, Time.timeScale);
		Assert.True(t.Find("FlightEnvironment").GetComponent<NaviText>().isDisplaying);
		Assert.True(Debug.errors.Count == 0, string.Join("\n", Debug.errors));
	}

	[Fact]
	public void DayPhasesPickTheirColoursAndDaylightTurnsTheLightsOff()
	{
		float[] hours = { 3f, 6f, 17.2f, 12f };
		for (int i = 0; i < hours.Length; i++)
		{
			Host.Reset();
			Clock(hours[i], 0f);
			GameObject env = Scenes.DayNight();
			Host.Run(1.1f);
			GenericDayNightColorController fog = env.GetComponent<EnvColorController>().fogColorController;
			Assert.Equal(new[] { fog.colorNight, fog.colorDawn, fog.colorDusk, fog.colorNoon }[i], fog.targetColor);
		}
		// At noon the runway and cockpit lights are off and the panel is grey.
		Host.Run(21f);
		CockpitLightController cockpit = Object.FindObjectOfType<CockpitLightController>();
		Assert.False(Object.FindObjectOfType<RunwayLightController>().goRunwayLight.activeSelf);
		Assert.False(cockpit.cockpitLight.gameObject.activeSelf || cockpit.taxLight.gameObject.activeSelf);
		Assert.Equal(new Color(.5f, .5f, .5f, 1), cockpit.panelMaterial.GetColor("_Color"));

		// No start time chosen (-1): the clock stands at noon.
		Host.Reset();
		Clock(-1f, -1f);
		Scenes.DayNight();
		Host.Run(3f);
		Assert.Equal(12f, GlobalDayNight.timeOfDay);
		Assert.Equal(0f, GlobalDayNight.timeOfDay_min);
	}

	[Fact]
	public void PlainSunTiltsAndDimsWithTheHour()
	{
		Host.Reset();
		SunController sun = Scenes.PlainSun(9f);
		Host.Run(7.5f);
		// 9:00 is 45 degrees up, half the noon light; the clock runs a minute a second, a quarter degree.
		Assert.Equal(7f, sun.minute);
		Assert.InRange(sun.sunLight.transform.localEulerAngles.x, 45f, 45f + 7f / 4f);
		Assert.InRange(sun.sunLight.intensity, 0.5f, 0.53f);
		Assert.Equal(sun.sunLight.intensity, RenderSettings.ambientLight.r);
	}

	[Fact]
	public void SoundHelpersPlayOnTheirCues()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Transform t = Scenes.SoundHelpers().transform;
		Host.Frame();
		AudioSource music = t.Find("EditionMusic").audio;
		Assert.True(music.isPlaying && music.loop);
		Assert.True(t.Find("Radio").audio.mute);
		t.Find("Aircraft").BroadcastMessage("CatapultLaunchSoundPlay");
		t.Find("Bell").SendMessage("TouchTap", "tapBell");
		t.Find("Horn").gameObject.SetActive(true);
		Assert.True(new[] { "Aircraft/CockpitCamera", "Bell", "Horn" }.All(n => t.Find(n).audio.isPlaying));
		Host.Run(2.1f);
		Assert.False(t.Find("Radio").audio.mute);
		Assert.True(t.Find("Debris").audio.mute);
	}

	[Fact]
	public void BlobShadowShowsLowAtLowQualityWithShadowsOnAndFollowsTheWings()
	{
		Host.Reset();
		QualitySettings.SetQualityLevel(1);
		PlayerPrefs.SetInt(Utils.keyDrawBlobShadow, 1);
		ShadowManager shadow = Scenes.BlobShadow(5f);
		Host.Run(1f);
		Assert.True(shadow.gameObject.activeInHierarchy && shadow.shadowProjector.enabled);
		shadow.simAircraft.transform.position = new Vector3(0f, 50f, 0f);
		Host.Run(1f);
		Assert.False(shadow.shadowProjector.enabled);
		Material shape = shadow.GetComponent<ShadowSwitcher>().shadowMaterial;
		Assert.Equal("wingFold", shape.GetTexture("_ShadowTex").name);
		shadow.simAircraft.SendMessage("EnableWeaponRack");
		Host.Frame();
		Assert.Equal("wingOpen", shape.GetTexture("_ShadowTex").name);

		Host.Reset();
		PlayerPrefs.SetInt(Utils.keyDrawBlobShadow, 1);
		shadow = Scenes.BlobShadow(5f);
		Host.Run(1f);
		Assert.False(shadow.gameObject.activeSelf);

		Host.Reset();
		QualitySettings.SetQualityLevel(1);
		shadow = Scenes.BlobShadow(5f);
		Host.Run(1f);
		Assert.False(shadow.shadowProjector.enabled);
	}

	[Fact]
	public void MusicPlaysOnAcrossScenesOnceAndPausesInTheFlightScene()
	{
		Scenes.Start();
		AudioSource music = Scenes.Music();
		Host.Run(3.1f);
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.True(music.isPlaying);
		AudioSource second = Scenes.Music();
		Host.Frame();
		Assert.True(second == null);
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
	public void TimedDestroyCountsTheTimeOutSetAfterAddComponent()
	{
		// As GNDRadarDisplay, FireRadarDisplay and the ejection seat add it to a live object.
		Host.Reset();
		GameObject canopy = new GameObject("Canopy");
		canopy.AddComponent<TimedDestroy>().timeOut = 2;
		Host.Run(2.1f);
		Assert.True(canopy == null);
	}

	[Fact]
	public void DistributionAppliesTheMatchingEditionsStoreAndIcons()
	{
		Host.Reset();
		GameModeManager modes = Scenes.Distribution(GlobalDist.GameDistribution.VPAF, GlobalDist.PlatformDistribution.IOS);
		Assert.Equal("Game VPAF", modes.AppName);
		Assert.Equal("example.VPAF", modes.AppStore_BUNDLE_ID);
		Utils.OpenAppStoreURL_FULL();
		Assert.Equal("http://store.example/VPAF/full", Application.openedURL);
		Utils.OpenAppStoreURL();
		Assert.Equal("http://store.example/VPAF", Application.openedURL);

		// Another platform: the store entries are for iOS only, the icons for every platform.
		Host.Reset();
		modes = Scenes.Distribution(GlobalDist.GameDistribution.USAF, GlobalDist.PlatformDistribution.AMA);
		Assert.Equal("Game USAF", modes.AppName);
		Assert.Null(GlobalDist.AppStore_URL);
	}

	[Fact]
	public void TapsActOnlyForTheirButtonAndPlatformAndTimeScaleWrapsAfterFour()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Transform t = Scenes.Helpers().transform;
		Host.Frame();
		t.Find("RateButton").SendMessage("TouchTap", "tapWebsite");
		GlobalDist.platDist = GlobalDist.PlatformDistribution.GOO;
		t.Find("RateButton").SendMessage("TouchTap", "tapRate");
		Assert.Null(Application.openedURL);
		GameObject env = t.Find("FlightEnvironment").gameObject;
		float[] scales = { 2f, 4f, 1f };
		foreach (float scale in scales)
		{
			env.SendMessage("TouchTap", "tapTime");
			Assert.Equal(scale, Time.timeScale);
		}
	}
}
