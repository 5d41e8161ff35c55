using System.Linq;
using UnityEngine;
using Xunit;
using static FlightUI;

// J33, J34, J36: day and night, terrain and LOD and the small helpers, as the levels that the game loads hold them.
public class WorldTests
{
	// Boot (the edition and the device settings), then the menus' choice of a free flight, and `main`.
	internal static void Main(string aircraft)
	{
		Scenes.Start();
		Host.Run(3.1f);
		Scenes.SelectFlight(aircraft);
		Application.LoadLevel("main");
		Host.Frames(2);
	}

	static void Near(Color expected, Color actual, float tolerance)
	{
		Assert.True(Mathf.Abs(expected.r - actual.r) < tolerance && Mathf.Abs(expected.g - actual.g) < tolerance
			&& Mathf.Abs(expected.b - actual.b) < tolerance && Mathf.Abs(expected.a - actual.a) < tolerance, expected + " vs " + actual);
	}

	// From the intro, the missions scene's first mission continued (through the mouse): the aircraft select.
	static void ChooseFirstMission()
	{
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		Application.LoadLevel("missions");
		Host.Frames(2);
		Scenes.ClickButton("btnContinue");
		Host.Run(1.1f);
	}

	[Fact]
	public void SunStandsWhereTheChosenMissionsHourPutsItWithDawnColoursAndTheLightsOn()
	{
		// The missions scene's first mission starts at 6 (its minute unset, -1), then the aircraft select's take-off.
		Scenes.Start();
		ChooseFirstMission();
		Scenes.ClickButton("btnTakeOff");
		Host.Run(40f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal(6f, GlobalDayNight.timeOfDay_hour);
		// (6 - 12 - 1/60) * 15 - 90 degrees about the rig's z axis, the short way round.
		Assert.Equal(179.75f, GameObject.Find("SunMoon").transform.localEulerAngles.z, 1);
		EnvColorController colors = Object.FindObjectOfType<EnvColorController>();
		Assert.Equal(colors.fogColorController.colorDawn, colors.fogColorController.targetColor);
		Near(colors.fogColorController.colorDawn, RenderSettings.fogColor, 0.05f);
		Assert.Equal(colors.sunColorController.colorDawn.a * 2f, colors.sunLight.intensity, 1);
		Assert.Equal(colors.sunLight.color, Object.FindObjectOfType<SunColorController>().sunGlowMaterial.GetColor("_TintColor"));
		Assert.True(Object.FindObjectOfType<RunwayLightController>().goRunwayLight.activeSelf);
		Assert.True(Object.FindObjectOfType<CockpitLightController>().cockpitLight.gameObject.activeSelf);
		// The boot scene turned the fog on: the sun's flare shows.
		Assert.True(colors.sunFlare.enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void NoHourChosenTheClockStandsAtNoonWithTheLightsOff()
	{
		Main(Scenes.jetName);
		Host.Run(25f);
		Assert.Equal(12f, GlobalDayNight.timeOfDay);
		EnvColorController colors = Object.FindObjectOfType<EnvColorController>();
		Assert.Equal(colors.fogColorController.colorNoon, colors.fogColorController.targetColor);
		CockpitLightController cockpit = Object.FindObjectOfType<CockpitLightController>();
		Assert.False(Object.FindObjectOfType<RunwayLightController>().goRunwayLight.activeSelf);
		Assert.False(cockpit.cockpitLight.gameObject.activeSelf || cockpit.taxLight.gameObject.activeSelf);
		Assert.Equal(new Color(.5f, .5f, .5f, 1), cockpit.panelMaterial.GetColor("_Color"));
	}

	[Fact]
	public void TheMenusPlainSunTiltsAndDimsWithItsHour()
	{
		Scenes.Start();
		Host.Run(3.1f);
		SunController sun = Object.FindObjectOfType<SunController>();
		Host.Run(7.5f);
		// 9:00 is 45 degrees up, half the noon light; the clock runs a minute a second, a quarter degree.
		Assert.Equal(7f, sun.minute);
		Assert.InRange(sun.sunLight.transform.localEulerAngles.x, 45f, 45f + 7f / 4f);
		Assert.InRange(sun.sunLight.intensity, 0.5f, 0.53f);
		Assert.Equal(sun.sunLight.intensity, RenderSettings.ambientLight.r);
	}

	[Fact]
	public void TerrainTilesSwitchLodWithDistanceAndTheWorldRecentresUnderTheCamera()
	{
		Main(Scenes.jetName);
		GameObject jet = TapStart();
		Host.Run(1f);
		Transform terrain = Object.FindObjectOfType<LODTerrainManager>().transform;
		Transform[] tiles = { terrain.Find("Tiles/Ground"), terrain.Find("Tiles/tile1"), terrain.Find("Tiles/tile2") };
		Assert.Equal("LOD2_Ground", tiles[0].renderer.material.mainTexture.name);
		Assert.Equal("LOD3_tile1", tiles[1].renderer.material.mainTexture.name);
		Assert.False(tiles[2].renderer.enabled);
		Assert.False(tiles[2].Find("Trees").gameObject.activeSelf);
		Assert.NotNull(tiles[2].GetComponent<MeshCollider>());
		Assert.True(terrain.Find("Village/Houses").gameObject.activeSelf);
		Transform house = terrain.Find("Village/Houses/House1");
		Assert.NotNull(house.GetComponent<MeshCollider>());
		Transform airbase = terrain.Find("Airbase");
		Assert.Equal("Hangar_half", airbase.Find("Hangar").renderer.sharedMaterial.name);
		Assert.Null(airbase.Find("LowDetail"));
		Assert.True(airbase.Find("HighDetail").gameObject.activeSelf);
		Assert.Equal(50f, airbase.Find("Tower(Clone)").localPosition.x);
		Assert.Equal("runway_half", airbase.GetComponent<TextureResManager>().materials[0].mainTexture.name);
		Assert.Equal("insignia_USAF", airbase.GetComponent<TextureDistManager>().targetMaterial.mainTexture.name);
		Assert.Equal("skin_half", airbase.GetComponent<MultiTextureResManager>().targetMaterial.mainTexture.name);
		Transform thermal = terrain.Find("Thermal");
		Assert.Equal(1, thermal.childCount);
		Assert.Equal(100f, thermal.GetChild(0).position.y - thermal.position.y, 1);
		// The camera's layer distances come from the boot scene's settings.
		Assert.Equal(new float[] { 265f, 500f, 1000f, 2500f, 7500f, 15000f }, new[] { 26, 27, 28, 29, 30, 31 }.Select(i => Camera.main.layerCullDistances[i]));

		// The jet and its camera's mount far out by the far tile: the world shifts back under the camera, the far
		// tile shows, the near one and the village hide, and the water moves under the camera.
		Vector3 far = terrain.position + new Vector3(88000f, 500f, -1400f);
		jet.transform.position = far;
		Camera.main.transform.parent.position = far;
		Host.Run(1.1f);
		Assert.True(Camera.main.transform.position.magnitude < 500f);
		Assert.True(tiles[2].renderer.enabled);
		Assert.Equal("LOD2_tile2", tiles[2].renderer.material.mainTexture.name);
		Assert.False(tiles[0].renderer.enabled);
		Assert.False(terrain.Find("Village/Houses").gameObject.activeSelf);
		Assert.Null(house.GetComponent<MeshCollider>());
		Vector3 water = terrain.Find("Water").position;
		Assert.Equal(Camera.main.transform.position.x, water.x, 0);
		Assert.Equal(terrain.Find("SeaLevel").position.y + 1f, water.y, 1);
		// The ground map under the jet scrolls by its distance from the sea level's origin.
		Assert.Equal(0.44f, jet.GetComponentInChildren<TextureMapScroller>().uv_X, 2);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void BlobShadowShowsLowAtLowQualityAndFollowsTheWings()
	{
		Main(Scenes.jetName);
		QualitySettings.SetQualityLevel(1);
		PlayerPrefs.SetInt(Utils.keyDrawBlobShadow, 1);
		GameObject jet = TapStart();
		ShadowManager shadow = jet.GetComponentInChildren<ShadowManager>();
		Material shape = shadow.GetComponent<ShadowSwitcher>().shadowMaterial;
		Host.Run(1f);
		Assert.True(shadow.gameObject.activeInHierarchy && shadow.shadowProjector.enabled);
		Assert.Equal("wingFold", shape.GetTexture("_ShadowTex").name);
		// Rolling, the canopy closes and four seconds later the weapon rack opens the wings.
		Touch("throttle", new Vector2(0f, 4f));
		Host.Run(6f);
		Assert.Equal("wingOpen", shape.GetTexture("_ShadowTex").name);
		jet.transform.position += new Vector3(0f, 50f, 0f);
		Host.Run(0.6f);
		Assert.False(shadow.shadowProjector.enabled);
	}

	[Fact]
	public void SmallHelpersEachDoTheirOneThingInTheFlightScene()
	{
		Main(Scenes.jetName);
		Transform t = GameObject.FindGameObjectWithTag("FlightEnvironment").transform.Find("Helpers");
		Transform attached = t.Find("Anchor/Attached");
		Assert.Equal(0f, attached.localEulerAngles.y);
		Assert.Equal(t.Find("BeaconSpot").position, t.Find("Beacon").position);
		Assert.Equal(90f, t.Find("Beacon").eulerAngles.y, 1);
		Assert.False(t.Find("EditorOnly").gameObject.activeSelf || t.Find("StandAloneOnly").gameObject.activeSelf);
		Assert.True(t.Find("Fragment").rigidbody.velocity.y > 0f);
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
		t.Find("RateButton").SendMessage("TouchTap", "tapWebsite");
		Assert.Null(Application.openedURL);
		t.Find("RateButton").SendMessage("TouchTap", "tapRate");
		Assert.Equal("http://store.example/rate", Application.openedURL);

		Host.Run(1f);
		Assert.Null(t.Find("Wreck/Burning"));
		Host.Run(3f);
		Assert.Null(t.Find("Wreck"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TimeButtonDoublesTheTimeScaleWrapsAfterFourAndClicks()
	{
		Main(Scenes.jetName);
		TapStart();
		Host.Run(1f);
		GameObject env = GameObject.FindGameObjectWithTag("FlightEnvironment");
		foreach (float scale in new[] { 2f, 4f, 1f })
		{
			Touch("tapTime", Vector2.zero);
			Assert.Equal(scale, Time.timeScale);
		}
		Assert.True(env.audio.isPlaying);
		Assert.True(env.GetComponentInChildren<NaviText>().isDisplaying);
		Assert.Empty(Debug.errors);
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
	public void RateMeOpensTheEditionsStoreUrlThatBootApplied()
	{
		// Boot's distribution: the USAF edition on iOS, its icons' name; then the missions, the aircraft select's
		// rating-unlocked aircraft and its free-unlock panel.
		Scenes.Start();
		Assert.Equal("Game USAF", Object.FindObjectOfType<GameModeManager>().AppName);
		ChooseFirstMission();
		Scenes.ClickButton("btnPrev");
		Scenes.ClickButton("btnFreeUnlock");
		Scenes.ClickButton("btnRateMe");
		Assert.Equal("http://store.example/USAF", Application.openedURL);
		Assert.Equal("http://store.example/USAF/full", GlobalDist.AppStore_FULL_URL);
		Assert.Empty(Debug.errors);
	}
}
