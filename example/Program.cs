// The start: boots the game on the engine stand-in, waits for the intro, leaves the splash and picks
// multiplayer from the main menu, printing what the game did.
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
		Scenes.ClickButton("tapMultiPlayer");
		Console.WriteLine("level: " + Application.loadedLevelName + ", online: " + Global.playOnlineMode);
		foreach (string e in Debug.errors) Console.WriteLine(e);
	}
}
