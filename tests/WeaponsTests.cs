using UnityEngine;
using Xunit;

// J23-J25: guns, missiles, rockets, bombs and pods, radar and RWR, run through the game's own components on
// the armed jet of the flight scene `main`.
public class WeaponsTests
{
	// The offline flight's rules: GlobalNetwork's statics outlive Host.Reset, so a difficulty or room that an earlier
	// test chose would stay (friendly fire on, the FLIR's target view and the outside views off).
	public WeaponsTests() { GlobalNetwork.isAllowFriendlyFires = GlobalNetwork.isNoTargetView = GlobalNetwork.isNoOutsideView = false; }

	// A tap on the flight UI's named control through TouchInput; the device reports each touch for one frame.
	static void Tap(string name)
	{
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 at = ui.WorldToScreenPoint(GameObject.Find(name).transform.position);
		foreach (TouchPhase phase in new TouchPhase[] { TouchPhase.Began, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended })
		{
			Host.Touches(new Touch { fingerId = 0, position = at, phase = phase });
			Host.Frame();
		}
		Host.Touches();
		Host.Frame();
	}

	// The flight up to the start tap, with the aircraft (in the loadout that the aircraft select chose) on its spawn
	// spot on the runway facing +z.
	static GameObject Spawn(string aircraft, int loadout = 0)
	{
		Scenes.StartFlight(aircraft);
		Global.loadoutConfigID = loadout;
		Host.Run(5f);
		Tap("tapStart");
		return GameObject.FindGameObjectWithTag("Player");
	}

	[Fact]
	public void GunFireSpendsRoundsAndBulletsHitTheTargetAhead()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		GameObject truck = Scenes.Target("Truck", jet.transform.position + new Vector3(0f, 3f, 300f), new Vector3(10f, 10f, 12f), 2f, Vector3.zero, false);
		SimDamagablePart part = truck.GetComponent<SimDamagablePart>();
		TextMesh weapon = GameObject.Find("uiDisplayWeapon").GetComponent<TextMesh>();
		Host.Run(0.5f);
		Assert.Equal("M61 x 200", weapon.text);
		Host.Run(Global.spawnGraceDamageTime);
		for (int i = 0; i < 3; i++) Tap("tapFire");
		Host.Run(1f);
		Assert.Equal("M61 x 197", weapon.text);
		Assert.Equal(197, jet.GetComponentInChildren<MultipleGunShootManager>().count);
		Assert.Equal(100f - 3 * 7f, part.health);
		// A round that misses (the truck gone) flies on for its lifetime only.
		Object.Destroy(truck);
		Tap("tapFire");
		Host.Run(1f);
		Assert.NotNull(Object.FindObjectOfType<SimBullet>());
		Host.Run(4f);
		Assert.Null(Object.FindObjectOfType<SimBullet>());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void HeatSeekerLocksWithItsToneThenGuidesToTheBanditAndDestroysIt()
	{
		// The gun and heat seekers loadout: the radar's tone cues these seekers too (heatSeekMissiles2).
		GameObject jet = Spawn(Scenes.armedJetName, 1);
		Host.Run(4f);
		// A contact ahead flying head-on is in the seeker's cone too: the line of sight to it counts, not its heading.
		GameObject headOn = Scenes.Target("HeadOn", jet.transform.position + new Vector3(0f, 60f, 800f), new Vector3(12f, 4f, 20f), 2f, new Vector3(0f, 0f, -30f), true);
		Host.Run(1.5f);
		Assert.Same(headOn.transform, jet.GetComponentInChildren<SimHeatSeekTone>().lockedTarget);
		Object.Destroy(headOn);
		Host.Run(1.5f);
		GameObject bandit = Scenes.Target("Bandit", jet.transform.position + new Vector3(0f, 60f, 1000f), new Vector3(12f, 4f, 20f), 2f, new Vector3(0f, 0f, 30f), true);
		SimRWRReceiver warning = Scenes.RWRReceiver(bandit);
		SimHeatSeekTone tone = jet.GetComponentInChildren<SimHeatSeekTone>();
		Assert.Same(tone.seekTone, tone.audio.clip);
		Host.Run(1.5f);
		Assert.Same(bandit.transform, tone.lockedTarget);
		Assert.Same(tone.lockTone, tone.audio.clip);
		Assert.True(tone.audio.isPlaying);

		Host.Run(Global.spawnGraceDamageTime);
		Tap("tapWeapon");
		Assert.Equal("AIM-9 x 2", GameObject.Find("uiDisplayWeapon").GetComponent<TextMesh>().text);
		// From here the bandit keeps off the radar's layer until a warning paints it: the launch does.
		bandit.AddComponent<RadarPickup>();
		Random.seed = 1;
		Tap("tapFire");
		Assert.NotNull(warning.transform.Find("VectorLaunch(Clone)"));
		Assert.Equal("RadarPainted", bandit.tag);
		Assert.Equal(Scenes.airLayer, bandit.layer);
		Host.Run(0.5f);
		SimHeatSeekMissile missile = (SimHeatSeekMissile)Object.FindObjectOfType(typeof(SimHeatSeekMissile));
		Assert.Null(missile.transform.parent);
		Assert.Same(bandit.transform, missile.myTarget);
		Assert.Equal("AIM-9 x 1", GameObject.Find("uiDisplayWeapon").GetComponent<TextMesh>().text);
		Host.Run(10f);
		Assert.True(bandit.GetComponent<SimDamagablePart>().isDestroyed);
		Assert.Equal(0f, bandit.GetComponent<SimDamagablePart>().health);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void BombardierDropsOnTheDesignatedTargetWhereTheComputerPredicts()
	{
		Spawn(Scenes.jetName);
		GameObject depot = Scenes.Target("Depot", new Vector3(200f, 2f, 0f), new Vector3(8f, 4f, 8f), 2f, Vector3.zero, false);
		Host.Run(30f);
		GameObject bomber = Scenes.Bomber(new Vector3(190f, 600f, -6000f), 150f);
		AI_Bombardier bombardier = bomber.GetComponent<AI_Bombardier>();
		Host.Run(4f);
		Tap("tapRadarSelect");
		Host.Frame();
		Assert.Equal(new Vector3(200f, 2f, 0f), bombardier.myTarget.position);
		Assert.Equal(150f * Mathf.Sqrt(2f * (600f - 2f) / 9.80665f), bombardier.distToDrop, 0);
		Transform rangeBar = bomber.transform.Find("BombSight/RangeBar");
		Assert.Equal(bombardier.distToDrop * 0.01f, rangeBar.localEulerAngles.z, 3);
		Host.Run(40f);
		int splashes = 0;
		foreach (Object o in Object.FindObjectsOfType(typeof(Transform)))
			if (((Transform)o).name == "Splash(Clone)")
			{
				splashes++;
				Assert.InRange(((Transform)o).position.z, -10f, 10f);
			}
		Assert.Equal(2, splashes);
		Assert.True(depot.GetComponent<SimDamagablePart>().isDestroyed);
		Assert.Empty(Debug.errors);
	}

	// The blip that the radar screen shows with the given look (BlipAbove or BlipBelow), among its current blips.
	static Transform BlipLike(FireRadarDisplay screen, string look)
	{
		foreach (GameObject blip in screen.blipList)
			if (blip.renderer.material.name.StartsWith(look)) return blip.transform;
		return null;
	}

	[Fact]
	public void RadarShowsTargetsInItsConeAndRangeAsBlipsWhereTheyAreAndTheRangeSwitches()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		Vector3 at = jet.transform.Find("Radar").position;
		GameObject above = Scenes.Target("Above", at + new Vector3(0f, 300f, 5000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		GameObject below = Scenes.Target("Below", at + new Vector3(0f, -1f, 8000f), new Vector3(12f, 2f, 20f), 2f, Vector3.zero, true);
		Scenes.Target("Wide", at + new Vector3(3000f, 100f, 3000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		GameObject far = Scenes.Target("Far", at + new Vector3(0f, 500f, 30000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		SimRadar radar = jet.GetComponentInChildren<SimRadar>();
		FireRadarDisplay screen = jet.GetComponentInChildren<FireRadarDisplay>();
		Host.Run(1.5f);
		Assert.Equal(new object[] { above.transform, below.transform }, radar.targetList.ToArray());
		Assert.Equal(2, screen.blipList.Count);
		foreach (GameObject target in new GameObject[] { above, below })
		{
			// Bearing across, range up the screen (its bottom is 0, its top the display range).
			Transform blip = BlipLike(screen, target == above ? "BlipAbove" : "BlipBelow");
			Assert.Equal(0f, blip.localPosition.x, 3);
			Assert.Equal(-3f + Vector3.Distance(at, target.transform.position) / 10000f * 6f, blip.localPosition.y, 3);
		}
		// A blip fades from its full colour and gives up its collider a second after it shows (BlipFading).
		GameObject shown = BlipLike(screen, "BlipAbove").gameObject;
		Assert.NotNull(shown.GetComponent<SphereCollider>());
		float alpha = shown.renderer.material.GetColor("_Color").a;
		Host.Run(1f);
		Assert.True(shown.renderer.material.GetColor("_Color").a < alpha);
		Assert.Null(shown.GetComponent<SphereCollider>());

		Tap("tapRadarRange");
		Host.Run(2.5f);
		Assert.Equal("40", GameObject.Find("uiDisplayRadarRange").GetComponent<TextMesh>().text);
		Assert.Equal(40000f, radar.radarRange);
		Assert.Contains(far.transform, radar.targetList.ToArray());
		Assert.Equal(3, screen.blipList.Count);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SelectedBlipIsAutoLockedAndTheLockWarnsTheTarget()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		Host.Run(4f);
		Scenes.Target("Nearer", jet.transform.position + new Vector3(0f, 200f, 2000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		GameObject bandit = Scenes.Target("Bandit", jet.transform.position + new Vector3(0f, 200f, 4000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		SimRWRReceiver warning = Scenes.RWRReceiver(bandit);
		FireRadarDisplay screen = jet.GetComponentInChildren<FireRadarDisplay>();
		Host.Run(1.5f);
		Tap("tapRadarSelect");
		Host.Run(2f);
		Assert.Same(bandit.transform, screen.lockTarget);
		Assert.True(screen.tDot.gameObject.activeSelf);
		Host.Run(1.5f);
		Assert.True(warning.audio.isPlaying);
		Assert.Equal(Color.white, warning.renLightLeftBack.material.GetColor("_Color"));
		// A screen whose scan bar is left unassigned keeps the lock.
		screen.tScanBar = null;
		Host.Run(1f);
		Assert.Same(bandit.transform, screen.lockTarget);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void EnemySearchRadarWarnsThePlayerFromItsBearingAndPaintsAPickup()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		Vector3 at = jet.transform.position;
		GameObject drone = Scenes.Target("Drone", at + new Vector3(1000f, 50f, 1000f), new Vector3(4f, 2f, 6f), 1f, Vector3.zero, true);
		drone.AddComponent<RadarPickup>();
		Assert.Equal(0, drone.layer);
		SimRWRReceiver warning = jet.GetComponentInChildren<SimRWRReceiver>();
		Host.Run(1f);
		Assert.Equal(Color.black, warning.renLightRightFront.material.GetColor("_Color"));
		Scenes.RadarSite(at + new Vector3(2000f, 0f, 2000f), new Vector3(-1f, 0f, -1f));
		Host.Run(0.6f);
		Assert.Equal(Color.white, warning.renLightRightFront.material.GetColor("_Color"));
		foreach (Renderer lamp in new Renderer[] { warning.renLightLeftFront, warning.renLightLeftBack, warning.renLightRightBack })
			Assert.Equal(Color.black, lamp.material.GetColor("_Color"));
		Transform vector = warning.transform.Find("VectorSearch(Clone)");
		Assert.Equal(315f, vector.localEulerAngles.z, 0);
		Assert.Equal("RadarPainted", drone.tag);
		Assert.Equal(Scenes.airLayer, drone.layer);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GunTakesItsPartsSideAfterTheSpawnGraceAndItsBulletsSpareThatSide()
	{
		Scenes.StartFlight(Scenes.jetName);
		SimMachineGun[] guns = { Scenes.AAGun(new Vector3(0f, 5f, 0f), Quaternion.identity, 2f), Scenes.AAGun(new Vector3(100f, 5f, 0f), Quaternion.identity, 2f) };
		SimDamagablePart[] trucks = { Scenes.Target("Friend", new Vector3(0f, 5f, 200f), new Vector3(10f, 10f, 12f), 1f, Vector3.zero, false).GetComponent<SimDamagablePart>(),
			Scenes.Target("Foe", new Vector3(100f, 5f, 200f), new Vector3(10f, 10f, 12f), 2f, Vector3.zero, false).GetComponent<SimDamagablePart>() };
		Host.Run(1f);
		guns[0].SendMessage("FireWithTarget", trucks[0].transform);
		Host.Run(1f);
		Assert.Equal(100f, trucks[0].health);

		Host.Run(Global.spawnGraceDamageTime);
		Assert.Equal(2, guns[0].mySide);
		for (int i = 0; i < 2; i++) guns[i].SendMessage("FireWithTarget", trucks[i].transform);
		Host.Run(1f);
		Assert.Equal(93f, trucks[0].health);
		Assert.Equal(100f, trucks[1].health);
		Assert.Equal(2, trucks[0].lastDamageBySide);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RocketFromThePodBlastsTheTruckAhead()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		GameObject truck = Scenes.Target("Truck", jet.transform.position + new Vector3(0f, 3f, 300f), new Vector3(10f, 10f, 12f), 2f, Vector3.zero, false);
		Host.Run(Global.spawnGraceDamageTime);
		Tap("tapWeapon");
		Tap("tapWeapon");
		Tap("tapFire");
		// The rocket's motor pushes its body (2000 N on 20 kg) for half a second: 50 m/s more, then no more.
		SimRocketEngine motor = ((SimRocket)Object.FindObjectOfType(typeof(SimRocket))).GetComponentInChildren<SimRocketEngine>();
		Assert.InRange(motor.mainRigid.velocity.magnitude, 1f, 49f);
		Host.Run(0.5f);
		Assert.False(motor.act);
		Assert.Equal(50f, motor.mainRigid.velocity.magnitude, 2);
		Host.Run(1f);
		Assert.Equal("LAU-3 x 18", GameObject.Find("uiDisplayWeapon").GetComponent<TextMesh>().text);
		Assert.Equal(100f - 32f, truck.GetComponent<SimDamagablePart>().health);
		Assert.Null(Object.FindObjectOfType(typeof(SimRocket)));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LeadPointRangeDiamondAndRangeNeedleFollowTheNearestTarget()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		Vector3 velocity = new Vector3(100f, 0f, 0f);
		GameObject bandit = Scenes.Target("Bandit", jet.transform.position + new Vector3(0f, 100f, 1500f), new Vector3(12f, 4f, 20f), 2f, velocity, true);
		Host.Run(1.5f);
		SimRangeDisplay range = jet.GetComponentInChildren<SimRangeDisplay>();
		Assert.Same(bandit.transform, range.tLockedTarget);
		Transform lead = jet.transform.Find("LeadCalc");
		float distance = Vector3.Distance(lead.position, bandit.transform.position);
		// The lead is the target's velocity relative to the jet's (which rocks a little on its brakes).
		Assert.InRange(Vector3.Distance(lead.GetChild(0).position, bandit.transform.position + (velocity - jet.rigidbody.velocity) * distance / 480f), 0f, 0.01f);
		Assert.Equal(100f / range.distance, jet.transform.Find("Gunsight/Diamond").localPosition.y, 4);
		Host.Run(1.5f);
		distance = Vector3.Distance(lead.position, bandit.transform.position);
		Assert.InRange(Vector3.Distance(lead.GetChild(0).position, bandit.transform.position + (velocity - jet.rigidbody.velocity) * distance / 480f), 0f, 0.01f);
		SimRangeDisplayRotate needle = jet.GetComponentInChildren<SimRangeDisplayRotate>();
		Assert.Equal(-range.distance / 20000f * 90f, needle.angle, 0);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void RadarModesBoreLocksAheadAndGroundMapDesignatesVehicles()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		Vector3 at = jet.transform.Find("Radar").position;
		GameObject bore = Scenes.Target("Bore", at + new Vector3(50f, 100f, 3000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		Scenes.Target("Wide", at + new Vector3(400f, 100f, 3000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		GameObject truck = Scenes.Target("Truck", at + new Vector3(0f, -1f, 1000f), new Vector3(4f, 3f, 8f), 2f, Vector3.zero, false);
		SimRadar radar = jet.GetComponentInChildren<SimRadar>();
		FireRadarDisplay screen = jet.GetComponentInChildren<FireRadarDisplay>();
		TextMesh mode = GameObject.Find("txtRadarMode").GetComponent<TextMesh>();
		Host.Run(1.5f);
		Assert.Equal("SCAN", mode.text);
		Assert.Equal(2, radar.targetListCount);

		Tap("tapRadarMode");
		Host.Run(2.6f);
		Assert.Equal("BORE", mode.text);
		Assert.Same(bore.transform, screen.lockTarget);

		Tap("tapRadarMode");
		Host.Run(2.6f);
		Assert.Equal("GND", mode.text);
		Assert.Equal(new object[] { truck.transform }, radar.targetList.ToArray());
		Assert.False(jet.transform.Find("RadarScope").gameObject.activeSelf);
		GNDRadarDisplay map = jet.GetComponentInChildren<GNDRadarDisplay>();
		Transform blip = (Transform)map.blipList[0];
		Assert.Equal(Vector3.Distance(at, truck.transform.position) / map.defaultDisplayRange, blip.localPosition.y, 4);
		Tap("tapRadarSelect");
		Assert.Same(truck.transform, map.fixTarget);
		Assert.True(map.tDesignator.position == blip.position);
		// A lock tap while the map shows nothing, then a select once a vehicle shows, designates that vehicle.
		Object.Destroy(truck);
		Host.Run(1.5f);
		Assert.Empty(map.blipList);
		Tap("tapRadarLock");
		GameObject next = Scenes.Target("Truck2", at + new Vector3(0f, -1f, 1000f), new Vector3(4f, 3f, 8f), 2f, Vector3.zero, false);
		Host.Run(1.5f);
		Tap("tapRadarSelect");
		Assert.Same(next.transform, map.fixTarget);

		Tap("tapRadarMode");
		Assert.Equal("SCAN", mode.text);
		Assert.Equal(200f, Global.radarTerrainInterferenceDist);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TVGuidedBombFliesToWhereTheTargetingPodLooks()
	{
		Scenes.StartFlight(Scenes.jetName);
		GameObject truck = Scenes.Target("Truck", new Vector3(0f, 2f, 0f), new Vector3(4f, 3f, 8f), 2f, Vector3.zero, false);
		Host.Run(50f);
		WeaponsManager weapons = Scenes.GuidedBomber(new Vector3(0f, 600f, -3000f), 150f);
		SimTV_TGP pod = weapons.GetComponentInChildren<SimTV_TGP>();
		Host.Run(4f);
		Assert.True(pod.guideCamera.enabled);
		Assert.Same(pod.TVon_material, pod.tvScreen.sharedMaterial);
		// The pilot slews the pod onto the truck and taps fire (the strike aircraft's fire control).
		pod.transform.LookAt(truck.transform);
		weapons.SendMessage("TouchTap", "tapFire");
		Host.Frame();
		Assert.Equal(0, weapons.GetComponentInChildren<WeaponDrop>().count);
		Transform marked = ((SimTVGuided)Object.FindObjectOfType(typeof(SimTVGuided))).tTarget;
		Assert.InRange(Vector3.Distance(marked.position, truck.transform.position), 0f, 5f);
		Host.Run(30f);
		Transform splash = GameObject.Find("Splash(Clone)").transform;
		Assert.InRange(Vector3.Distance(splash.position, truck.transform.position), 0f, 10f);
		Assert.True(truck.GetComponent<SimDamagablePart>().isDestroyed);
		Assert.False(pod.guideCamera.enabled);
		Assert.Same(pod.TVoff_material, pod.tvScreen.sharedMaterial);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SAMPodTurnsAfterTheGunnersTargetAndTheFLIRShowsIt()
	{
		Scenes.StartFlight(Scenes.jetName);
		AIGunner gunner = Scenes.SAMSite(new Vector3(0f, 2f, 0f));
		GameObject bandit = Scenes.Target("Bandit", new Vector3(-1000f, 1000f, 1000f), new Vector3(12f, 4f, 20f), 2f, Vector3.zero, true);
		Renderer display = GameObject.Find("displayFLIR").renderer;
		Host.Run(2f);
		Assert.False(display.enabled);
		Host.Run(20f);
		Assert.Same(bandit.transform, gunner.myTarget);
		Transform turret = gunner.transform.Find("Turret");
		Assert.Equal(315f, turret.localEulerAngles.y, 0);
		Assert.Equal(360f - 35.26f, turret.Find("Rails").localEulerAngles.x, 0);
		Assert.True(display.enabled);
		Assert.True(gunner.transform.Find("FLIR").camera.enabled);
		Assert.True(gunner.transform.Find("FLIR").forward == (bandit.transform.position - gunner.transform.Find("FLIR").position).normalized);
		// A pod that leads its target, with no rigid body of its own, aims where the (here still) bandit will be; from a
		// height above the bandit its rails stop at their lowest elevation.
		AIGunner leading = Scenes.SAMSite(new Vector3(2000f, 1200f, 0f));
		leading.GetComponent<SimSAMpod_controller>().calcLeadTime = true;
		Host.Run(20f);
		Assert.Same(bandit.transform, leading.myTarget);
		turret = leading.transform.Find("Turret");
		Vector3 aim = Quaternion.LookRotation(bandit.transform.position - leading.transform.position).eulerAngles;
		Assert.Equal(aim.y, turret.localEulerAngles.y, 0);
		Assert.True(aim.x < 90f);
		Assert.Equal(350f, turret.Find("Rails").localEulerAngles.x, 0);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void JettisonReleasesEveryStoreFromItsHangerOnce()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		Host.Run(4f);
		Transform[] hangers = { jet.transform.Find("Weapons/Bombs/BombPylon0/Hanger"), jet.transform.Find("Weapons/Bombs/BombPylon1/Hanger") };
		SimBomb[] bombs = { hangers[0].GetComponentInChildren<SimBomb>(), hangers[1].GetComponentInChildren<SimBomb>() };
		Assert.Null(bombs[0].rigidbody);
		Tap("tapJettison");
		Host.Run(5f);
		foreach (SimBomb bomb in bombs)
		{
			Assert.Null(bomb.transform.parent);
			Assert.Single(bomb.GetComponents<Rigidbody>());
			Assert.True(bomb.transform.position.y < jet.transform.position.y - 1f);
		}
		Assert.Equal(0, jet.GetComponentInChildren<WeaponDrop>().count);
		Vector3 fallen = bombs[0].transform.position;
		Tap("tapJettison");
		Host.Run(2f);
		Assert.Single(bombs[0].GetComponents<Rigidbody>());
		Assert.True(bombs[0].transform.position.y <= fallen.y);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DoorGunTurretAimsWhereTheGunnerLooksWhileTheAutopilotHolds()
	{
		GameObject heli = Spawn(Scenes.heliName);
		GunTurretController turret = heli.GetComponentInChildren<GunTurretController>();
		Transform mount = turret.transform;
		GameObject convoy = Scenes.Target("Convoy", mount.position + heli.transform.forward * 200f, new Vector3(300f, 20f, 12f), 2f, Vector3.zero, false);
		// The gunner's view, the rig's camera 1: no view tap reaches it (tapView goes cockpit, tail, cine), so the host
		// shows it through the camera manager.
		GameObject.FindGameObjectWithTag("CamManager").GetComponent<CameraManager>().ActiveCamera(1);
		Host.Run(1.1f);
		Assert.False(turret.isActive);
		Tap("tapAuto");
		Host.Run(1.1f);
		Assert.True(turret.isActive);
		Assert.False(turret.AIGunnerToDisable.enabled);
		Assert.InRange(Vector3.Distance(mount.position + mount.forward * 194f, turret.hitPoint), 0f, 0.5f);
		Assert.True(Vector3.Angle(turret.tGun.forward, turret.hitPoint - turret.tGun.position) < 0.1f);
		Assert.True(Vector3.Distance(mount.position, Camera.main.transform.position) < 0.01f);
		// Tilting the device pans the mount, the aim camera and the gun with it.
		Host.Acceleration(new Vector3(0.1f, 0f, 0f));
		Host.Run(0.5f);
		Assert.InRange(Mathf.DeltaAngle(0f, mount.localEulerAngles.y), 2f, 180f);
		Assert.True(Vector3.Angle(mount.forward, Camera.main.transform.forward) < 0.1f);
		Assert.True(Vector3.Angle(mount.forward, turret.hitPoint - mount.position) < 0.1f);
		Assert.True(Vector3.Angle(turret.tGun.forward, turret.hitPoint - turret.tGun.position) < 0.1f);
		// The autopilot off: the gun goes back to its AI gunner, the mount to its zoom-pan.
		Tap("tapAuto");
		Host.Run(1.1f);
		Assert.False(turret.isActive);
		Assert.True(turret.AIGunnerToDisable.enabled);
		Assert.True(Vector3.Angle(turret.tGun.forward, convoy.transform.position - turret.tGun.position) < 0.5f);
		Assert.True(mount.localEulerAngles == Vector3.zero);
		Assert.False(turret.cameraMountAccelPan.enabled);
		Assert.True(turret.cameraMountZoomPan.enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TailGunsightFollowsTheAimPointInViewAndHidesOutOfIt()
	{
		GameObject heli = Spawn(Scenes.heliName);
		GunsightController sight = heli.GetComponentInChildren<GunsightController>();
		Host.Frame();
		Assert.False(sight.HUDCam.enabled);
		Tap("tapView");
		Host.Run(0.1f);
		Assert.Equal("cameraTail", Camera.main.name);
		Assert.True(sight.HUDCam.enabled);
		Vector3 aim = Camera.main.WorldToViewportPoint(sight.tGunAim.position);
		Assert.Equal(aim.x - 0.1f, sight.HUDCam.rect.x, 3);
		Assert.Equal(aim.y - 0.1f, sight.HUDCam.rect.y, 3);
		// The reticle's diamond spins in steps of 18 degrees.
		Transform diamond = sight.transform.Find("Diamond");
		float spun = diamond.localEulerAngles.z;
		Host.Frame();
		Assert.NotEqual(spun, diamond.localEulerAngles.z);
		Assert.Equal(0f, Mathf.Round(diamond.localEulerAngles.z) % 18f);
		// A truck off the right: the gun's AI gunner swings the gun and its aim point out of the view.
		Scenes.Target("Truck", heli.transform.position + heli.transform.right * 200f, new Vector3(8f, 4f, 12f), 2f, Vector3.zero, false);
		Host.Run(3f);
		Assert.True(Vector3.Angle(heli.transform.right, sight.tGunAim.position - heli.transform.position) < 5f);
		Assert.False(sight.HUDCam.enabled);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GyroGunsightLeadsTheTurnByTheTargetsRange()
	{
		Scenes.StartFlight(Scenes.armedJetName, "Tonkin", Global.OnlineMode.OFFLINE);
		GlobalNetwork.isNoOutsideView = true;
		Host.Run(5f);
		Tap("tapStart");
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		Scenes.Target("Bandit", jet.transform.position + jet.transform.forward * 800f, new Vector3(12f, 4f, 20f), 2f, jet.rigidbody.velocity, true);
		Host.Acceleration(new Vector3(0.3f, 0f, -1f));
		Host.Run(1f);
		Host.Acceleration(new Vector3(0f, 0f, -1f));
		Host.Run(3f);
		// In the turn the pipper eases (0.05 a frame) towards the turn rate times 0.00275 times the bandit's range.
		Transform pipper = jet.transform.Find("Gunsight/Pipper");
		Vector3 was = pipper.localPosition;
		Host.Frame();
		float range = jet.GetComponentInChildren<SimRangeDisplay>().distance;
		Assert.InRange(range, 800f, 1200f);
		Vector3 goal = new Vector3(-aircraft.vFuseAngularLocal.y, aircraft.vFuseAngularLocal.x, 0f) * 0.00275f * range;
		Assert.True(goal.x < -0.03f);
		Assert.InRange(Vector3.Distance(pipper.localPosition, Vector3.Lerp(was, goal, 0.05f)), 0f, 1e-5f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AimSpotLeadsThePlayersJetByItsGroundVelocity()
	{
		Scenes.StartFlight(Scenes.jetName, "Tonkin", Global.OnlineMode.OFFLINE);
		Host.Run(5f);
		Tap("tapStart");
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		// At idle the air brake and spoilers are out and the jet slows by near 40 m/s a second: read it half a second in.
		Host.Run(0.5f);
		Vector3 velocity = jet.GetComponent<SimAircraft>().vFuseGndSpeedLocal;
		Assert.True(velocity.z > 200f);
		Assert.True(jet.transform.Find("AimSpot").localPosition == velocity);
		Assert.Empty(Debug.errors);
	}
}
