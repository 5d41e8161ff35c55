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

	public static void Finger(Vector3 screen, TouchPhase phase)
	{
		Host.Touches(new Touch { fingerId = 0, position = screen, phase = phase });
		Host.Frame();
	}
}
