// The start: boots the game on the engine stand-in, waits for the intro, leaves the splash and picks single
// player from the main menu, a difficulty, a mission in the mission select and a jet in the aircraft select, whose
// take-off loads the flight scene `main`; there it starts, takes off, flies some seconds, pauses and ends back at
// the session result, printing what the game did.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Start();
		PlayerPrefs.SetString(Utils.keyReturnMessage, "Welcome back, pilot.");
		Console.WriteLine("level: " + Application.loadedLevelName + ", edition " + Global.gameTitle + " " + Global.gameVersion);
		Host.Run(3.1f);
		Console.WriteLine("level: " + Application.loadedLevelName);
		Host.Frame();
		Console.WriteLine("message: " + GameObject.Find("ReturnMessage").GetComponent<TextMesh>().text);
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.ClickButton("backGround");
		Host.Frame();
		Console.WriteLine("camera at place " + Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Scenes.ClickButton("tapSinglePlayer");
		Console.WriteLine("single player: camera at place " + Camera.main.GetComponent<CameraMover>().GetCurrentPos() + ", online: " + Global.playOnlineMode);

		// The difficulty page: hard (the full flight model) leads to the mission select.
		Scenes.ClickButton("tapHard");
		Host.Frames(2);
		Console.WriteLine("level: " + Application.loadedLevelName + ", easy flight model: " + GlobalInput.easyFlightModel);
		// The online scene's mission select: the first mission, continued by the mouse.
		Console.WriteLine("mission: " + GameObject.Find("MissionSelection").GetComponent<MissionSelectionManager>().txtTitle.text);
		Scenes.ClickButton("btnContinue");
		Host.Run(1.1f);
		Host.Frame();
		Console.WriteLine("level: " + Application.loadedLevelName + ", mission " + Global.SelectedMissionPrefabName + ", terrain " + Global.TerrainPrefabName + ", take-off at " + Global.TakeoffLocation + ", mode " + Global.onlineMode);
		// The aircraft select: from the first aircraft (a helicopter) on to the next, a jet, and take off.
		AircraftSelectManager aircrafts = UnityEngine.Object.FindObjectOfType<AircraftSelectManager>();
		Console.WriteLine("aircraft: " + aircrafts.txtTitle.text);
		Scenes.ClickButton("btnNext");
		Console.WriteLine("aircraft: " + aircrafts.txtTitle.text + ", " + aircrafts.txtArmament.text);
		Scenes.ClickButton("btnTakeOff");
		Host.Run(1.1f);
		Host.Frame();
		Host.Run(5f);
		GameObject jet = GameObject.FindGameObjectWithTag("Player");
		SimAircraft aircraft = jet.GetComponent<SimAircraft>();
		Console.WriteLine("level: " + Application.loadedLevelName + ", " + jet.name + " at " + jet.transform.position);
		Click("tapStart", Vector2.zero);
		// The UI camera moves to the in-flight panel; the throttle bar pushed to the top.
		Host.Frame();
		Click("throttle", new Vector2(0f, 4f));
		Console.WriteLine("throttle: " + GameObject.FindGameObjectWithTag("uiDisplayThrottle").GetComponent<TextMesh>().text);
		for (int i = 0; i < 8; i++)
		{
			// Offline play sends the jet off its spot at 250 m/s (SnapOnTerrain); past 80 m/s and low the pilot
			// tilts the device back to pull up, then holds it level.
			bool rotate = aircraft.fwdAirspeed > 80f && aircraft.altitudeAGL < 20f;
			Host.Acceleration(new Vector3(0f, rotate ? -0.2f : 0f, -1f));
			Host.Run(2f);
			Console.WriteLine(string.Format("t {0,4:0}s  altitude {1,6:0.0} m  speed {2,5:0.0} m/s  climb {3,5:0.0} m/s", Time.time, aircraft.altitude, aircraft.fwdAirspeed, aircraft.verticalSpeed));
		}
		Click("tapPause", Vector2.zero);
		Host.Run(0.3f);
		Console.WriteLine("paused: time scale " + Time.timeScale + ", sound paused " + AudioListener.pause + ", pause menu " + GameObject.Find("PauseMenu").activeSelf);
		// The pause menu's End button.
		GameObject.Find("InFlightPanel").SendMessage("btnEndGame");
		Host.Frame();
		Console.WriteLine("level: " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		foreach (string e in Debug.errors) Console.WriteLine(e);
	}

	// A press on the flight UI through the mouse: down on the named control, moved by `move` (world units of the
	// UI camera), released.
	static void Click(string name, Vector2 move)
	{
		Camera ui = GameObject.FindGameObjectWithTag("UICamera").camera;
		Vector3 at = GameObject.Find(name).transform.position;
		Host.MouseMove(ui.WorldToScreenPoint(at));
		Host.MouseButton(0, true);
		Host.Frame();
		Host.MouseMove(ui.WorldToScreenPoint(at + (Vector3)move));
		Host.Frames(2);
		Host.MouseButton(0, false);
		Host.Frame();
	}
}
