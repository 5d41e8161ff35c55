using UnityEngine;
using Xunit;

// J28-J29: the AI pilots, ground units, strike and rescue, run from the prefabs that example/Scenes.cs builds.
public class AITests
{
	static void Offline()
	{
		Host.Reset();
		PhotonNetwork.HostReset();
		PhotonNetwork.offlineMode = true;
		Scenes.AIRange();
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
		foreach (string e in Debug.errors) System.Console.WriteLine(e);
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
		foreach (string e in Debug.errors) System.Console.WriteLine(e);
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
		Host.Run(12f);
		Assert.Equal(AIPlane.AIMode.Attacking, plane.aiMode);
		Assert.True(plane.tallyTarget);
		ActionTrackTarget attack = plane.actionAttack;
		Assert.True(attack.gameObject.activeSelf);
		Assert.Same(bandit.transform, attack.myTarget);
		Assert.Same(attack.myTarget.gameObject, ai.GetComponent<AITeamWork>().targetEngaging);
		Assert.True(ai.transform.Find("Weapons/MuzzleFlash").gameObject.activeSelf);
		SimHeatSeekMissile missile = Object.FindObjectOfType<SimHeatSeekMissile>();
		Assert.Same(bandit.transform, missile.myTarget);
		Assert.Null(missile.transform.parent);
		Assert.True(missile.rigidbody.velocity.z > 200f);

		// The bandit is gone: the track ends and the plane goes back to its route and its radar watch.
		Object.Destroy(bandit);
		Host.Run(2f);
		Assert.False(attack.gameObject.activeSelf);
		Assert.Equal(AIPlane.AIMode.Enrouting, plane.aiMode);
		Assert.True(plane.actionEnrouteWaypoint.gameObject.activeSelf);
		foreach (string e in Debug.errors) System.Console.WriteLine(e);
		Assert.Empty(Debug.errors);
	}
}
