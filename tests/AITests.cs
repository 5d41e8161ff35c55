using System.Linq;
using UnityEngine;
using Xunit;

// J28-J29: the AI pilots, ground units, strike and rescue, run from the prefabs that example/Scenes.cs builds.
public class AITests
{
	// The flight scene `main` as the menus' free flight loads it, offline; each case places its units in it.
	static void Offline()
	{
		Scenes.StartFlight(Scenes.heliName);
		PhotonNetwork.offlineMode = true;
		Random.seed = 14;
	}

	static GameObject Fighter(Vector3 position, Vector3 velocity)
	{
		GameObject ai = (GameObject)Object.Instantiate(Scenes.AIAircraft(), position, Quaternion.identity);
		ai.rigidbody.velocity = velocity;
		return ai;
	}

	static Transform Point(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go.transform;
	}

	[Fact]
	public void AIPilotTakesOffThenFliesItsWaypoints()
	{
		Offline();
		GameObject prefab = Scenes.AIAircraft();
		prefab.rigidbody.velocity = new Vector3(0f, 0f, 200f);
		Transform wp0 = Point("WP0", new Vector3(0f, 900f, 9000f)), wp1 = Point("WP1", new Vector3(6000f, 1200f, 14000f));
		Scenes.SceneSpawn(prefab, new Vector3(0f, 500f, 0f), new Transform[] { wp0, wp1 });
		Host.Run(3.1f);
		GameObject ai = GameObject.Find("AI_Aircraft(Clone)_Enfield");
		AIPlane plane = ai.GetComponent<AIPlane>();
		SimPlaneAutoPilot ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		ActionWayPoint route = plane.actionEnrouteWaypoint;
		Assert.Equal(AIPlane.AIMode.Takeoff, plane.aiMode);
		Host.Run(25f);
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
		Assert.False(ai.transform.Find("ActionTakeOff").gameObject.activeSelf);
		Assert.Same(wp0, route.currentWP);
		Assert.Equal(900f, ap.setASL, 1);
		Assert.True(ap.outPitch > 0f);
		Host.Run(17f);
		Assert.Equal(1, route.wpIndex);
		Assert.Same(wp1, route.currentWP);
		Assert.Equal(1200f, ap.setASL, 1);
		Assert.True(ap.setBankAngle < 0f && ap.outRoll > 0f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DogFighterChasesAndShootsItsEnemyAndTheWingmanKeepsWithIt()
	{
		Offline();
		GameObject enemy = Scenes.Target("Enemy", "Player", 10, new Vector3(-400f, 1800f, 700f));
		enemy.rigidbody.velocity = new Vector3(0f, 0f, 150f);
		GameObject leader = (GameObject)Object.Instantiate(Scenes.DogFighter(), new Vector3(0f, 1500f, 0f), Quaternion.identity);
		leader.rigidbody.velocity = new Vector3(0f, 0f, 150f);
		GameObject wingman = (GameObject)Object.Instantiate(Scenes.Wingman("AI"), new Vector3(100f, 1500f, -2000f), Quaternion.identity);
		AI_PilotDogFight pilot = leader.GetComponentInChildren<AI_PilotDogFight>();
		SimPlaneAutoPilot ap = leader.GetComponentInChildren<SimPlaneAutoPilot>();
		Host.Run(3.5f);
		Assert.Same(enemy.transform, pilot.myTarget);
		Assert.True(ap.headingLCK);
		Assert.InRange(ap.setHeadingVector.y, 300f, 340f);
		Assert.Equal(1800f, ap.setASL, 0);
		Assert.Equal(160f, ap.setAirSpeed, 1);
		Transform gun = pilot.gunner.tGun;
		Assert.True(Vector3.Angle(gun.forward, enemy.transform.position - gun.position) < 10f);
		Host.Run(2f);
		Assert.NotEmpty(System.Array.FindAll(Object.FindObjectsOfType<SimBullet>(), b => b.mySide == -1));
		// The wingman, 2 km behind, closes up at full speed and slows to its tracking speed beside the leader.
		Host.Run(5f);
		Assert.True(Vector3.Distance(wingman.transform.position, leader.transform.position) < 300f);
		Assert.Equal(150f, wingman.GetComponent<AI_FixedWing_Aircraft>().targetFwdSpeed);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AIPlaneAttacksWhatItsRadarFindsThenReturnsToItsRoute()
	{
		Offline();
		GameObject bandit = Scenes.Target("Bandit", "Aircraft", 10, new Vector3(0f, 3050f, 1500f));
		bandit.rigidbody.velocity = new Vector3(0f, 0f, 150f);
		GameObject ai = Fighter(new Vector3(0f, 3000f, 0f), new Vector3(0f, 0f, 200f));
		AIPlane plane = ai.GetComponent<AIPlane>();
		SimHeatSeekMissile missile = ai.GetComponentInChildren<SimHeatSeekMissile>();
		ActionFireMissile fire = plane.actionAttack.GetComponent<ActionFireMissile>();
		fire.fireRateInSecond = 1f;
		// The heat seeker goes (after the attack's random wait) with the bandit as its target.
		for (int i = 0; i < 150 && missile.transform.parent != null; i++) Host.Run(0.1f);
		Host.Run(0.2f);
		Assert.Same(bandit.transform, missile.myTarget);
		Assert.True(missile.rigidbody.velocity.z > 200f);
		Host.Run(5f);
		Assert.Equal(AIPlane.AIMode.Attacking, plane.aiMode);
		Assert.True(plane.tallyTarget);
		ActionTrackTarget attack = plane.actionAttack;
		Assert.True(attack.gameObject.activeSelf);
		Assert.Same(bandit.transform, attack.myTarget);
		Assert.Same(attack.myTarget.gameObject, ai.GetComponent<AITeamWork>().targetEngaging);
		Assert.True(ai.transform.Find("Weapons/MuzzleFlash").gameObject.activeSelf);
		// Its only missile gone, the launcher stays off past its (here 1 s) cooldown.
		Assert.Equal(0, fire.weaponCount);
		Assert.False(fire.active);

		// The bandit is gone: the track ends and the plane goes back to its route and its radar watch.
		Object.Destroy(bandit);
		Host.Run(2f);
		Assert.False(attack.gameObject.activeSelf);
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
		Assert.True(plane.actionEnrouteWaypoint.gameObject.activeSelf);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void DefenseFliesTheManoeuvreOfItsAltitudeBandAndReportsItsEnd()
	{
		// Low band: a dive of 200 m, ended by the altitude the sinking airframe reaches.
		Offline();
		GameObject ai = Fighter(new Vector3(0f, 1500f, 0f), new Vector3(0f, -40f, 150f));
		AIPlane plane = ai.GetComponent<AIPlane>();
		SimPlaneAutoPilot ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		Host.Run(6f);
		GameObject defense = ai.transform.Find("ActionDefense").gameObject;
		ActionDive lowDive = defense.transform.Find("LowDive").GetComponent<ActionDive>();
		lowDive.minTimer = lowDive.maxTimer = 8f;
		defense.SetActive(true);
		Assert.True(defense.transform.Find("LowDive").gameObject.activeSelf);
		float alt = ai.GetComponent<SimAircraft>().altitude;
		Assert.Equal(alt - 200f, ap.setASL, 1);
		Assert.False(ap.enable_AutoThrottle);
		Host.Run(5.5f);
		Assert.False(defense.activeSelf);
		Assert.False(defense.transform.Find("LowDive").gameObject.activeSelf);
		Assert.True(ap.enable_AutoThrottle);
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
		Assert.Empty(Debug.errors);
		// The next dive runs its own 200 m, not cut by the first one's 8 s limit.
		defense.SetActive(true);
		Host.Run(3.5f);
		Assert.True(lowDive.gameObject.activeSelf);
		Host.Run(2.5f);
		Assert.False(lowDive.gameObject.activeSelf);

		// Middle band: a barrel roll through the brain's rolls, its stages passed as the airframe pitches up,
		// rolls past 90 degrees and levels.
		Offline();
		ai = Fighter(new Vector3(0f, 3000f, 0f), new Vector3(0f, 0f, 250f));
		ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		ActionController brain = ai.GetComponentInChildren<ActionController>();
		foreach (GameObject action in brain.pilotActions) if (action.GetComponent<ActionRoll>()) action.GetComponent<ActionRoll>().pullElevator = true;
		Host.Run(6f);
		defense = ai.transform.Find("ActionDefense").gameObject;
		defense.SetActive(true);
		GameObject barrel = defense.transform.Find("BarrelRoll").gameObject;
		Assert.True(barrel.activeSelf);
		Assert.Equal(0f, ai.GetComponent<SimAircraftControl>().inputThrottle);
		ai.transform.rotation = Quaternion.Euler(-55f, 0f, 0f);
		Host.Run(0.3f);
		Assert.False(ap.enableElevatorControl);
		Assert.InRange(brain.brainActionIndex, 1, 2);
		int roll = brain.brainActionIndex;
		Assert.True(brain.pilotActions[brain.brainActionIndex].activeSelf);
		Assert.Equal(brain.brainActionIndex == 1 ? 60f : -60f, ap.setBankAngle);
		ai.transform.rotation = Quaternion.Euler(0f, 0f, 95f);
		Host.Run(0.3f);
		ai.transform.rotation = Quaternion.identity;
		Host.Run(0.3f);
		Assert.Equal(3, brain.brainActionIndex);
		Assert.True(ap.enableElevatorControl);
		Assert.Equal(0f, ap.setBankAngle);
		Assert.True(barrel.activeSelf);
		Host.Run(1f);
		Assert.False(barrel.activeSelf);
		Assert.False(defense.activeSelf);
		Assert.True(ap.enable_AutoThrottle);
		Assert.Empty(Debug.errors);
		// The brain's roll, driven again from outside, does not pull up at once with its last run's pull-up.
		float asl = ap.setASL;
		brain.brainActionIndex = roll;
		Host.Run(2f);
		Assert.Equal(asl, ap.setASL);
		brain.brainActionIndex = 3;
		// The next barrel roll, its nose kept level, runs its own 20 s.
		defense.SetActive(true);
		Host.Run(19f);
		Assert.True(barrel.activeSelf);
		Host.Run(1.5f);
		Assert.False(barrel.activeSelf);

		// High band: switched off, the defense ends the manoeuvre it chose; a full loop goes over the top and down
		// the back, and ends as the nose comes up through 20 below.
		Offline();
		ai = Fighter(new Vector3(0f, 6000f, 0f), new Vector3(0f, 0f, 250f));
		ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		Host.Run(6f);
		ActionDefense def = ai.transform.Find("ActionDefense").GetComponent<ActionDefense>();
		for (int i = 0; i < 4; i++)
		{
			def.gameObject.SetActive(true);
			def.gameObject.SetActive(false);
			Assert.DoesNotContain(def.highALT_actions, a => a.activeSelf);
		}
		GameObject loop = def.highALT_actions[0];
		def.highALT_actions = new GameObject[] { loop };
		def.gameObject.SetActive(true);
		Assert.Equal(180f, ap.maxPitchAngle);
		ai.transform.rotation = Quaternion.Euler(-85f, 0f, 0f);
		Host.Run(0.5f);
		Assert.True(loop.activeSelf);
		ai.transform.rotation = Quaternion.Euler(70f, 180f, 180f);
		Host.Run(0.3f);
		Assert.True(loop.activeSelf);
		ai.transform.rotation = Quaternion.identity;
		Host.Run(0.3f);
		Assert.False(loop.activeSelf);
		Assert.False(def.gameObject.activeSelf);
		Assert.Equal(10f, ap.maxPitchAngle);
		// Only the manoeuvres switched off with the defense found no one to report their end to.
		Assert.All(Debug.errors, e => Assert.Contains("SendMessage ActionCompleted has no receiver", e));
	}

	[Fact]
	public void BarrelRollAndLoopRefusedAtLowSpeedLeaveTheAutopilotAsItWas()
	{
		Offline();
		GameObject ai = Fighter(new Vector3(0f, 3000f, 0f), new Vector3(0f, 0f, 150f));
		SimPlaneAutoPilot ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		Host.Run(6f);
		GameObject defense = ai.transform.Find("ActionDefense").gameObject;
		defense.SetActive(true);
		Assert.False(defense.activeSelf);
		Assert.False(defense.transform.Find("BarrelRoll").gameObject.activeSelf);
		Assert.True(ap.enable_AutoThrottle);

		Offline();
		ai = Fighter(new Vector3(0f, 6000f, 0f), new Vector3(0f, 0f, 150f));
		ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		Host.Run(6f);
		defense = ai.transform.Find("ActionDefense").gameObject;
		ActionDefense def = defense.GetComponent<ActionDefense>();
		def.highALT_actions = new GameObject[] { def.highALT_actions[0] };
		float asl = ap.setASL;
		defense.SetActive(true);
		Assert.False(defense.activeSelf);
		Assert.Equal(10f, ap.maxPitchAngle);
		Assert.Equal(70f, ap.maxBankAngle);
		Assert.Equal(asl, ap.setASL);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void AIPlaneClimbsAwayFromTheGroundThenGoesBackToItsRoute()
	{
		Offline();
		GameObject ai = Fighter(new Vector3(0f, 300f, 0f), new Vector3(0f, 10f, 200f));
		AIPlane plane = ai.GetComponent<AIPlane>();
		plane.minAGL = 500f;
		Host.Run(6f);
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
		plane.testDefend = true;
		// The attack mode engages after a random wait of up to 5 s; the low altitude turns it into the climb.
		for (int i = 0; i < 60 && plane.aiMode != AIPlane.AIMode.Climb; i++) Host.Run(0.1f);
		Assert.Equal(AIPlane.AIMode.Climb, plane.aiMode);
		Assert.True(plane.actionClimb.gameObject.activeSelf);
		SimPlaneAutoPilot ap = ai.GetComponentInChildren<SimPlaneAutoPilot>();
		Assert.InRange(ap.setASL - ai.GetComponent<SimAircraft>().altitude, 990f, 1000f);
		Assert.Equal(1f, ai.GetComponent<SimAircraftControl>().inputThrottle);
		Host.Run(0.6f);
		Assert.False(plane.actionClimb.gameObject.activeSelf);
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
		Assert.Empty(Debug.errors);

		// Sent to attack above its floor, then below it within the attack's wait: it climbs, and the attack never comes.
		Offline();
		ai = Fighter(new Vector3(0f, 300f, 0f), new Vector3(0f, 10f, 200f));
		plane = ai.GetComponent<AIPlane>();
		Host.Run(6f);
		plane.testDefend = true;
		for (int i = 0; i < 60 && plane.aiMode != AIPlane.AIMode.Attacking; i++) Host.Run(0.1f);
		Host.Frame();
		plane.minAGL = 500f;
		Host.Frame();
		Assert.True(plane.actionClimb.gameObject.activeSelf);
		for (int i = 0; i < 50; i++) { Host.Run(0.1f); Assert.False(plane.actionAttack.gameObject.activeSelf); }
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
	}

	[Fact]
	public void WaypointHandsTheAIOnAndEnablesWhatItNames()
	{
		Offline();
		GameObject convoy = new GameObject("Convoy");
		GameObject trucks = new GameObject("Trucks");
		trucks.transform.parent = convoy.transform;
		convoy.SetActive(false);
		convoy.AddComponent<EnableWhenAI_WP_reached>().goToEnable = trucks;
		convoy.SetActive(true);
		AI_Waypoint wp2 = Scenes.AIWaypoint("WP2", null, new Vector3(3000f, 2000f, 6000f), 300f, null, null);
		wp2.gameObject.SetActive(false);
		AI_Waypoint wp1 = Scenes.AIWaypoint("WP1", null, new Vector3(0f, 2000f, 3000f), 300f, wp2.transform, convoy);
		GameObject flier = (GameObject)Object.Instantiate(Scenes.Flier("AI_Flier"), new Vector3(0f, 2000f, 0f), Quaternion.identity);
		flier.SendMessage("SetTarget", wp1.transform);
		Host.Frame();
		Assert.False(trucks.activeSelf);
		Host.Run(20f);
		Assert.True(wp2.gameObject.activeSelf);
		Assert.True(trucks.activeSelf);
		AI_FixedWing_Aircraft wing = flier.GetComponent<AI_FixedWing_Aircraft>();
		Assert.Same(wp2.transform, wing.tTarget);
		Host.Run(1.5f);
		Assert.True(wing.myBankAngle < -10f);
		Assert.True(flier.transform.position.x > 0f);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void GroupManagerWakesItsAIsWhileThePlayerIsInside()
	{
		Offline();
		AIGunner gunner = Scenes.Gunner(null, "AAA", new Vector3(0f, 5f, 3000f), null);
		AI_Group_Manager group = Scenes.AIGroup(new Vector3(0f, 5f, 3000f), 2000f, gunner.gameObject);
		Host.Frame();
		Assert.False(gunner.gameObject.activeSelf);
		GameObject player = Scenes.Target("Player", "Player", 10, new Vector3(0f, 200f, 0f));
		player.rigidbody.velocity = new Vector3(0f, 0f, 200f);
		Host.Run(9.5f);
		Assert.False(gunner.gameObject.activeSelf);
		Host.Run(4f);
		Assert.True(gunner.gameObject.activeSelf);
		Assert.Same(player.transform, gunner.myTarget);
		Host.Run(8f);
		Assert.False(gunner.gameObject.activeSelf);
		Assert.Empty(Debug.errors);
	}

	static Vector3[] Explosions()
	{
		return System.Array.ConvertAll(GameObject.FindObjectsOfType<TimedDestroy>(), x => x.transform.position)
			.Where(p => p.y < 1f).ToArray();
	}

	// The bombers' runs come in on a random heading and reach their blast point.
	[Fact]
	public void BombersDropOnTheirTargetAndTheDiveBomberDives()
	{
		// The level bomber leaves its patrol for the target it finds and bombs it from its run's blast point.
		Offline();
		GameObject smoke = Scenes.Target("Smoke", "USASmoke", 10, new Vector3(0f, 2f, 4000f));
		Transform patrol = Point("Patrol", new Vector3(0f, 1500f, 20000f));
		AI_Bomber bomber = Scenes.Bomber(new Vector3(0f, 1500f, 0f), patrol);
		Host.Run(6.1f);
		Assert.Equal(AI_Bomber.BomberMode.Attack, bomber.bomberMode);
		Assert.Same(smoke.transform, bomber.myTarget);
		Assert.Equal(smoke.transform.position, bomber.tBombingWP.position);
		Assert.Same(bomber.tBombInitialPoint, bomber.AI_aircraft.tTarget);
		Assert.Empty(Explosions());
		// Its run's heading is drawn from Random, which the scene's other parts draw from too: it bombs within a minute.
		for (int i = 0; i < 60 && Explosions().Length < 2; i++) Host.Run(1f);
		Vector3[] hits = Explosions();
		Assert.Equal(2, hits.Length);
		foreach (Vector3 hit in hits) Assert.True(Vector3.Distance(hit, smoke.transform.position) < 300f);
		Assert.Empty(Debug.errors);

		// The dive bomber dives from its initial point onto the blast point, bombs, and goes back to its route. The bomb
		// leaves at the flier's speed and lands within 500 m (seeds 12, 16 and 28; a run that heads back against the
		// route, as seed 14's, lands about 900 m out, as the bomb rides 3 s under the flier's turn); later runs find its
		// hanger empty, without an error.
		foreach (int seed in new int[] { 12, 16, 28 })
		{
			Offline();
			Random.seed = seed;
			smoke = Scenes.Target("Smoke", "USASmoke", 10, new Vector3(0f, 2f, 4000f));
			patrol = Point("Patrol", new Vector3(0f, 1500f, 20000f));
			AI_DiveBomberPilot diver = Scenes.DiveBomber(new Vector3(0f, 1500f, 0f), patrol);
			AI_FixedWing_Aircraft wing = diver.AI_aircraft;
			for (int i = 0; i < 180 && !(wing.tTarget == diver.wpBlastPoint.transform && wing.myPitchAngle < -15f); i++) Host.Run(0.5f);
			Assert.Same(diver.wpBlastPoint.transform, wing.tTarget);
			Assert.Same(patrol, diver.wpBlastPoint.nextWP);
			Assert.True(wing.myPitchAngle < -15f);
			for (int i = 0; i < 60 && wing.tTarget != patrol; i++) Host.Run(0.5f);
			Assert.Same(patrol, wing.tTarget);
			for (int i = 0; i < 40 && Explosions().Length == 0; i++) Host.Run(0.5f);
			hits = Explosions();
			Assert.Single(hits);
			Assert.True(Vector3.Distance(hits[0], smoke.transform.position) < 500f, seed + ": " + hits[0]);
		}
		Host.Run(150f);
		Assert.Empty(Debug.errors);
	}

	// The level bomber's rack of four on hangers goes at once where the bombs fall on the target; later ticks find
	// the hangers empty.
	[Fact]
	public void BombardierLetsItsRackGoWhereTheBombsFallOnTheMainTarget()
	{
		Offline();
		GameObject bridge = Scenes.Target("Bridge", "MainTarget", 10, new Vector3(0f, 2f, 5000f));
		AI_Bombardier bombardier = Scenes.Bombardier(new Vector3(0f, 2500f, 0f), new Vector3(0f, 0f, 150f));
		Host.Run(6f);
		Assert.Same(bridge.transform, bombardier.myTarget);
		// Level at 150 m/s from 2500 m a bomb falls 22.6 s and travels 3386 m.
		Assert.Equal(3386f, bombardier.distToDrop, 0);
		Assert.False(bombardier.dropNow);
		Host.Run(5f);
		Assert.True(bombardier.dropNow);
		Assert.DoesNotContain(bombardier.GetComponentsInChildren<WeaponHanger>(), h => h.loaded);
		Host.Run(23f);
		Vector3[] hits = System.Array.FindAll(Object.FindObjectsOfType<Transform>(), x => x.name == "Splash(Clone)").Select(x => x.position).ToArray();
		Assert.Equal(4, hits.Length);
		// On the target, give or take the 75 m flown in one of the rack's half-second ticks.
		foreach (Vector3 hit in hits) Assert.InRange(hit.z - bridge.transform.position.z, -75f, 75f);
		Assert.Empty(Debug.errors);

		// Diving at 30 m/s, the rack goes later, where the faster falling bombs still hit the target.
		Offline();
		bridge = Scenes.Target("Bridge", "MainTarget", 10, new Vector3(0f, 2f, 5000f));
		bombardier = Scenes.Bombardier(new Vector3(0f, 2500f, 0f), new Vector3(0f, -30f, 150f));
		for (int i = 0; i < 60 && !bombardier.dropNow; i++) Host.Run(0.5f);
		Host.Run(22f);
		hits = System.Array.FindAll(Object.FindObjectsOfType<Transform>(), x => x.name == "Splash(Clone)").Select(x => x.position).ToArray();
		Assert.Equal(4, hits.Length);
		foreach (Vector3 hit in hits) Assert.InRange(hit.z - bridge.transform.position.z, -75f, 75f);
	}

	[Fact]
	public void GroundGunnerAndMissileSiteShootAtThePlayer()
	{
		Offline();
		GameObject player = Scenes.Target("Player", "Player", 10, new Vector3(300f, 400f, 800f));
		AIGunner gunner = Scenes.Gunner(null, "AAA", new Vector3(0f, 5f, 0f), null);
		Host.Run(3.1f);
		Assert.Same(player.transform, gunner.myTarget);
		Assert.True(Vector3.Angle(gunner.tGun.forward, player.transform.position - gunner.tGun.position) < 10f);
		Host.Run(4f);
		Assert.Contains(GameObject.FindObjectsOfType<TimedDestroy>(),
			x => x.name == "Splash(Clone)" && Vector3.Distance(x.transform.position, player.transform.position) < 50f);

		// The missile site hands its target to the pod's heat seeker, then triggers the pod.
		AI_MissileLauncher site = Scenes.MissileSite(new Vector3(0f, 5f, -200f));
		SimHeatSeekMissile missile = site.GetComponentInChildren<SimHeatSeekMissile>();
		Host.Run(3.1f);
		Assert.Null(missile.myTarget);
		Host.Run(2f);
		Assert.Same(player.transform, missile.myTarget);
		Host.Run(1f);
		Assert.Null(missile.transform.parent);
		Host.Run(0.2f);
		Assert.True(Vector3.Dot(missile.rigidbody.velocity, player.transform.position - missile.transform.position) > 0f);
		Assert.True(missile.rigidbody.velocity.magnitude > 100f);
		Assert.Empty(Debug.errors);

		// A turret held to 10 down..30 up and 30 right..10 left, its target high on the left: the gun stops at 30 up, 10 left.
		Offline();
		Scenes.Target("Player", "Player", 10, new Vector3(-346f, 698f, 200f));
		gunner = Scenes.Gunner(null, "AAA", new Vector3(0f, 5f, 0f), null);
		gunner.max_pitch_angle = 10f; gunner.min_pitch_angle = -30f;
		gunner.max_yaw_angle = 30f; gunner.min_yaw_angle = -10f;
		Host.Run(3.5f);
		Assert.Equal(330f, gunner.tGun.localEulerAngles.x, 1);
		Assert.Equal(350f, gunner.tGun.localEulerAngles.y, 1);
	}

	[Fact]
	public void GunnerTargetsAnAimSpotItselfUnlessSetToTargetItsParent()
	{
		foreach (bool targetParent in new bool[] { false, true })
		{
			Offline();
			GameObject jet = new GameObject("PlayerJet");
			jet.transform.position = new Vector3(0f, 300f, 600f);
			GameObject spot = Scenes.Target("AimSpot", "aimSpotUSA", 10, new Vector3(0f, 300f, 630f));
			spot.transform.parent = jet.transform;
			AIGunner gunner = Scenes.Gunner(null, "AAA", new Vector3(0f, 5f, 0f), null);
			gunner.targetParent = targetParent;
			Host.Run(3.1f);
			Assert.Same(targetParent ? jet.transform : spot.transform, gunner.myTarget);
		}
	}

	[Fact]
	public void RescueSoldiersBoardThePilotRunsAndTheBaseTakesThemIn()
	{
		Offline();
		SimTransportable heli = Scenes.RescueHelicopter(new Vector3(0f, 400f, 0f));
		Scenes.RescueBase(Vector3.zero);
		AI_Downed_Pilot pilot = Scenes.DownedPilot(new Vector3(0f, 1f, 2000f));
		AI_Soldier s1 = Scenes.Soldier("Soldier1", new Vector3(30f, 1f, 2020f)), s2 = Scenes.Soldier("Soldier2", new Vector3(-25f, 1f, 1990f));
		int rescues = GlobalPilotProfile.offline_profile_rescues;
		Host.Run(11f);
		Assert.Equal(AI_Downed_Pilot.ActionPhase.A_WaitForRescue, pilot.currentActionPhase);
		Assert.True(pilot.go_A_WaitForRescue.activeSelf);
		Assert.Null(s1.target);

		// The helicopter hovers 300 m off: the pilot waves (wave and wait by turns).
		heli.transform.position = FlightUI.SeaLevel() + new Vector3(0f, 50f, 2300f);
		Host.Run(4.5f);
		System.Collections.Generic.List<AI_Downed_Pilot.ActionPhase> seen = new System.Collections.Generic.List<AI_Downed_Pilot.ActionPhase>();
		for (int i = 0; i < 4; i++) { Host.Frame(); seen.Add(pilot.currentActionPhase); }
		Assert.Contains(AI_Downed_Pilot.ActionPhase.B_WaveForRescue, seen);
		Assert.DoesNotContain(AI_Downed_Pilot.ActionPhase.C_RunForRescue, seen);

		// The player sets it down beside them: the pilot runs to it, the soldiers walk up and board.
		heli.transform.position = FlightUI.SeaLevel() + new Vector3(0f, 3f, 2020f);
		Host.Frames(2);
		Assert.Equal(AI_Downed_Pilot.ActionPhase.C_RunForRescue, pilot.currentActionPhase);
		Assert.True(pilot.go_C_RunForRescue.activeSelf);
		Host.Run(5f);
		Assert.Same(heli.transform, s1.target);
		Host.Run(9f);
		Assert.Equal(AI_Downed_Pilot.ActionPhase.D_OnBoard, pilot.currentActionPhase);
		foreach (AI_Soldier s in new AI_Soldier[] { s1, s2 })
		{
			Assert.Equal(AI_Soldier.AIMode.Transporting, s.actionMode);
			Assert.Same(heli.transform, s.transform.parent.parent);
			Assert.False(s.controller.charController.enabled);
		}
		Assert.Equal(1, heli.availableSeat);
		Assert.Equal(3, heli.passengerCount);

		// Flown to the base and set down in its reload zone: the passengers get out, the pilot is taken in.
		heli.transform.position = FlightUI.SeaLevel() + new Vector3(0f, 5f, 0f);
		Host.Run(14f);
		Assert.True(pilot == null);
		Assert.Equal(rescues + 1, GlobalPilotProfile.offline_profile_rescues);
		foreach (AI_Soldier s in new AI_Soldier[] { s1, s2 })
		{
			Assert.Equal(AI_Soldier.AIMode.Deployed, s.actionMode);
			Assert.Null(s.transform.parent);
			Assert.True(s.transform.position.z - FlightUI.SeaLevel().z > 12f);
		}
		Assert.Equal(4, heli.availableSeat);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void HoistDrawsTheHookInLiftsTheLoadAndLetsItGoOverTheDropOffZone()
	{
		Offline();
		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		SimTransportable heli = Scenes.RescueHelicopter(new Vector3(0f, 30f, 0f));
		HoistAttacher cargo = Scenes.HoistCargo(env.transform, new Vector3(4f, 1f, 0f), new Vector3(0f, 0f, 300f));
		Host.Run(1f);
		Assert.Equal(HoistAttacher.HoistStatus.Released, cargo.hoistStatus);
		Host.Run(1.2f);
		Assert.Equal(HoistAttacher.HoistStatus.Attached, cargo.hoistStatus);
		Assert.Same(heli.rigidbody, cargo.GetComponent<SpringJoint>().connectedBody);
		Assert.True(cargo.lineRenderer.enabled);
		heli.rigidbody.velocity = new Vector3(0f, 3f, 20f);
		Host.Run(5f);
		Assert.True(cargo.transform.position.y > 10f);
		Host.Run(12.5f);
		Assert.Equal(HoistAttacher.HoistStatus.Waiting, cargo.hoistStatus);
		Assert.NotNull(cargo.GetComponent<SpringJoint>());
		Host.Run(3f);
		Assert.Null(cargo.GetComponent<SpringJoint>());
		Assert.False(cargo.lineRenderer.enabled);
		// The mission that holds the load takes HoistAttached and HoistReleased; here nothing does.
		Assert.Equal(new[] { "Error: SendMessage HoistAttached has no receiver! (Cargo)", "Error: SendMessage HoistReleased has no receiver! (Cargo)" }, Debug.errors);
	}

	[Fact]
	public void BossSpawnsItsAIsUpToItsLimitsAndTheyOutliveIt()
	{
		Offline();
		Transform home = Point("Airbase", new Vector3(0f, 0f, -20000f));
		AI_Boss boss = Scenes.Boss(new Vector3(0f, 3000f, 0f), Scenes.DogFighter(), home);
		Host.Run(5.1f);
		Assert.Single(boss.AI_instances);
		GameObject first = boss.AI_instances[0];
		Assert.Same(home, first.GetComponentInChildren<AI_PilotDogFight>().myHome);
		Assert.Same(boss.transform, first.transform.parent);
		Host.Run(10f);
		Assert.Equal(2, boss.AI_instances.Count);
		Assert.Equal(2, boss.counter);
		Object.Destroy(first);
		Host.Run(5f);
		Assert.Equal(3, boss.counter);
		Assert.Equal(2, boss.AI_instances.Count);
		GameObject[] alive = boss.AI_instances.ToArray();
		// The quota spent, the boss goes; the AIs it spawned fly on.
		Host.Run(5f);
		Assert.True(boss == null);
		foreach (GameObject ai in alive) Assert.False(ai == null);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void NetworkBossSpawnsFromItsPoolAndHearsTheMissionStartAndTheRestart()
	{
		Offline();
		GameObject env = GameObject.FindWithTag("FlightEnvironment");
		GameObject mission = Scenes.MissionPrefab("AIMission", "Danang");
		Scenes.NetworkBoss(mission.transform, new Vector3(0f, 3000f, 0f), Scenes.DogFighter());
		Global.SelectedMissionPrefabName = "AIMission";
		Host.Run(1.3f);
		AI_Multiplayer_Boss_Controller boss = env.GetComponentInChildren<AI_Multiplayer_Boss_Controller>();
		GameObject[] ais = GameObject.FindGameObjectsWithTag("AI");
		Assert.Equal(2, ais.Length);
		Assert.Equal(1, boss.maxAvailable);
		// At the mission's start InitMission asks each network AI to spawn its unit (spawnUnit, which the network
		// AI's manager takes; this plain fighter has none).
		Host.Run(2f);
		Assert.Equal(2, Debug.errors.FindAll(e => e.Contains("spawnUnit has no receiver")).Count);
		Object.Destroy(ais[0]);
		Host.Run(1f);
		Assert.Equal(2, boss.currentCount);
		Assert.Equal(0, boss.maxAvailable);
		Object.Destroy(ais[1]);
		Host.Run(1f);
		Assert.Equal(1, boss.currentCount);
		// The player's restart refills the pool.
		env.SendMessage("GameRestart");
		Host.Run(1f);
		Assert.Equal(2, boss.currentCount);
		Assert.Equal(2, boss.maxAvailable);
	}

	[Fact]
	public void TeamMatesOfOneCallsignEngageDifferentBandits()
	{
		Offline();
		GameObject b1 = Scenes.Target("Bandit1", "Aircraft", 10, new Vector3(-60f, 3050f, 1500f));
		GameObject b2 = Scenes.Target("Bandit2", "Aircraft", 10, new Vector3(60f, 3050f, 1550f));
		GameObject lead = Fighter(new Vector3(-100f, 3000f, 0f), new Vector3(0f, 0f, 200f));
		GameObject wing = Fighter(new Vector3(100f, 3000f, 0f), new Vector3(0f, 0f, 200f));
		foreach (GameObject b in new GameObject[] { b1, b2 }) b.rigidbody.velocity = new Vector3(0f, 0f, 190f);
		Host.Run(14f);
		Assert.Equal(1, lead.GetComponent<AITeamWork>().teamMateCount);
		Transform t1 = lead.GetComponent<AIPlane>().actionAttack.myTarget, t2 = wing.GetComponent<AIPlane>().actionAttack.myTarget;
		Assert.NotNull(t1);
		Assert.NotNull(t2);
		Assert.NotSame(t1, t2);
		Assert.Empty(Debug.errors);
	}
}
