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
}
