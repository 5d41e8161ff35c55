using UnityEngine;
using Xunit;

// J23-J25: guns, missiles, rockets, bombs and pods, radar and RWR, run through the game's own components on
// the armed jet of the flight scene `main`.
public class WeaponsTests
{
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

	// The flight up to the start tap, with the aircraft on its spawn spot on the runway facing +z.
	static GameObject Spawn(string aircraft)
	{
		Scenes.StartFlight(aircraft);
		Host.Run(5f);
		Tap("tapStart");
		return GameObject.FindGameObjectWithTag("Player");
	}

	[Fact]
	public void GunFireSpendsRoundsAndBulletsHitTheTargetAhead()
	{
		GameObject jet = Spawn(Scenes.armedJetName);
		GameObject truck = Scenes.Target("Truck", jet.transform.position + new Vector3(0f, 3f, 300f), new Vector3(10f, 10f, 12f), -1f, Vector3.zero, false);
		SimDamagablePart part = truck.GetComponent<SimDamagablePart>();
		TextMesh weapon = GameObject.Find("uiDisplayWeapon").GetComponent<TextMesh>();
		Host.Run(Global.spawnGraceDamageTime);
		for (int i = 0; i < 3; i++) Tap("tapFire");
		Host.Run(1f);
		Assert.Equal("M61 x 197", weapon.text);
		Assert.Equal(197, jet.GetComponentInChildren<MultipleGunShootManager>().count);
		Assert.Equal(100f - 3 * 7f, part.health);
		Assert.Empty(Debug.errors);
	}
}
