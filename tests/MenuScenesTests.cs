using UnityEngine;
using Xunit;

// J4-J7, J9: the menu scenes after the main menu, built by Scenes and run through the game's own components.
public class MenuScenesTests
{
	// Boots, waits for the intro and leaves the splash for the main menu, with the mouse as the touch device.
	static void MainMenu()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.ClickButton("backGround");
	}

	static GameObject Widget(string page, string name)
	{
		return GameObject.Find(page).transform.Find(name).gameObject;
	}

	static Vector2 OnScreen(GameObject go)
	{
		Host.Run(0.1f);
		Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector2(screen.x, screen.y);
	}

	static void Tap(GameObject go) { Host.Click(OnScreen(go)); }

	// Presses the knob, moves the mouse by dx pixels, holds there, releases.
	static void Drag(GameObject knob, float dx)
	{
		Vector2 from = OnScreen(knob);
		Host.MouseMove(from);
		Host.MouseButton(0, true); Host.Frames(2);
		Host.MouseMove(from + new Vector2(dx, 0f)); Host.Frames(3);
		Host.MouseButton(0, false); Host.Frames(2);
	}

	[Fact]
	public void ControlSettingsSlideAndInvertAreStoredUnderGlobalInputKeysAndShownOnReopen()
	{
		MainMenu();
		Scenes.ClickButton("tapInputSettings");
		Assert.Equal(5, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Host.Run(1f);
		TouchSlideBar roll = Widget("ControlSettings", "slideRoll").GetComponent<TouchSlideBar>();
		Assert.Equal(0.8f, roll.val, 3);
		Drag(roll.gameObject, -40f);
		Tap(Widget("ControlSettings", "checkPitch"));
		float shown = roll.val;
		Assert.InRange(shown, 0.5f, 0.7f);
		Tap(Widget("ControlSettings", "tapBack"));
		Assert.Equal(1, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Assert.Equal(shown * 1.25f, PlayerPrefs.GetFloat("inputAilSense"), 4);
		Assert.Equal(-1.25f, PlayerPrefs.GetFloat("inputEleSense" + GlobalInput.version), 4);

		// A new run of the game: the statics start at their defaults and the intro reopens.
		GlobalInput.inputAilSense = 1f;
		GlobalInput.inputEleSense = 1f;
		Application.LoadLevel("intro");
		Host.Run(1.2f);
		Assert.Equal(shown * 1.25f, GlobalInput.inputAilSense, 4);
		Assert.Equal(-1.25f, GlobalInput.inputEleSense, 4);
		Assert.Equal(shown, Widget("ControlSettings", "slideRoll").GetComponent<TouchSlideBar>().val, 4);
		Assert.True(Widget("ControlSettings", "checkPitch").GetComponent<TouchCheckBox>().state);
		Assert.False(Widget("ControlSettings", "checkRoll").GetComponent<TouchCheckBox>().state);
	}

	[Fact]
	public void HeadLookSavedOnMorePageIsWhatTheFlightHeadMountReads()
	{
		MainMenu();
		Scenes.ClickButton("tapInputSettings");
		Host.Run(1f);
		Tap(Widget("ControlSettings", "tapMoreSettings"));
		Assert.Equal(6, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		TouchSlideBar pitch = Widget("ControlSettingsMore", "slideLookPitch").GetComponent<TouchSlideBar>();
		Assert.Equal(1f, pitch.val, 3);
		Drag(pitch.gameObject, -60f);
		Tap(Widget("ControlSettingsMore", "checkLookPitch"));
		float saved = pitch.val;
		Tap(Widget("ControlSettingsMore", "tapBack"));
		Assert.Equal(5, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Assert.Equal(saved, PlayerPrefs.GetFloat(UtilsForControlSettings.keyLookPitchSens), 4);

		// The flight's head mount: one physics step of full look-pitch input turns the head by
		// pan sense (-5, set at boot) times the saved, inverted sensitivity.
		GameObject pad = new GameObject("ZoomPanPad");
		pad.tag = "uiZoomPanPad";
		TouchReceiverZoomPanExtension ext = pad.AddComponent<TouchReceiverZoomPanExtension>();
		ext.touchPanel = pad.AddComponent<TouchReceiver>();
		ext.touchInput = Camera.main.GetComponent<TouchInput>();
		CameraMountZoomPan mount = new GameObject("HeadMount").AddComponent<CameraMountZoomPan>();
		Host.Frame();
		float before = mount.x;
		Host.Axis("Look Pitch", 1f);
		for (int i = 0; i < 3 && mount.x == before; i++) Host.Frame();
		Assert.Equal(-5f * -saved, mount.x - before, 3);
	}
}
