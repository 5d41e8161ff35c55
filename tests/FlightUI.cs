using UnityEngine;

// The flight UI under a finger, as the flight tests touch it.
public static class FlightUI
{
	// A finger on the flight UI, through TouchInput: down on the named control, moved by `move` (world
	// units of the UI camera) in two steps, then lifted. The device reports each touch for one frame.
	public static void Touch(string name, Vector2 move)
	{
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 at = GameObject.Find(name).transform.position;
		Finger(ui.WorldToScreenPoint(at), TouchPhase.Began);
		Host.Frame();
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Moved);
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Moved);
		Finger(ui.WorldToScreenPoint(at + (Vector3)move), TouchPhase.Ended);
	}

	// The start panel's tap, once terrain and mission are in: the player's aircraft on its spawn spot.
	public static GameObject TapStart()
	{
		Host.Run(5f);
		Touch("tapStart", Vector2.zero);
		return GameObject.FindGameObjectWithTag("Player");
	}

	// The text that a NaviText shows now.
	public static string Shown(NaviText navi)
	{
		return (string)typeof(NaviText).GetField("textToDisplay", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(navi);
	}

	// The floating origin moves the whole world under the camera: places are taken from the sea level, or from a spawn
	// spot.
	public static Vector3 SeaLevel() { return GameObject.FindWithTag("SeaLevel").transform.position; }

	// Where the aircraft stands from a spawn spot.
	public static Vector3 FromSpot(GameObject aircraft, string spot = "spawnSpot_Danang_fighter_1")
	{
		return aircraft.transform.position - OnlineTests.Spot(spot);
	}

	public static void Finger(Vector3 screen, TouchPhase phase)
	{
		Host.Touches(new Touch { fingerId = 0, position = screen, phase = phase });
		Host.Frame();
	}
}
