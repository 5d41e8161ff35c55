/*
 * Drives the boot scene, the intro's splash and the main menu through their own components,
 * advancing engine time with Host.Run and Host.Frame and pressing buttons with Scenes.ClickButton.
 * State carries over between facts in static globals and PlayerPrefs, so each fact begins from
 * Scenes.Start or Host.Reset, and the assembly attribute keeps the facts from running side by
 * side. The checks read results where the code leaves them: Global fields, stored preferences, the
 * loaded level name, the opened URL and the CameraMover's position index.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// J1-J3: boot, the intro's splash and the main menu, run through the game's own components on the engine stand-in.
public class MenuTests
{
	[Fact]
	public void BootSetsEditionAndGraphicsThenLoadsIntroAfterThreeSeconds()
	{
		// The version, game mode, far distance, frame rate and sun shadows are checked before any
		// engine time passes, so they come from the boot's start-up itself.
		Scenes.Start();
		Assert.Equal("3.3.0", Global.gameVersion);
		Assert.Equal(Global.GameMode.FULL, Global.gameMode);
		Assert.Equal(7500f, PlayerPrefs.GetFloat(Utils.keyFarMaxDistance));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(LightShadows.None, GameObject.Find("Sun").GetComponent<Light>().shadows);
		// The intro loads between 2.9 s and 3.1 s: after 2.9 s the level is still boot, and 0.2 s
		// more brings the intro.
		Host.Run(2.9f);
		Assert.Equal("boot", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Null(GameObject.Find("PlatformSettings"));
	}

	[Fact]
	public void IntroShowsStoredReturnMessageOnceForFiveSeconds()
	{
		Host.Reset();
		PlayerPrefs.SetString(Utils.keyReturnMessage, "Mission aborted");
		Scenes.Intro();
		// One frame lets the intro read the stored message and delete its key, so a later visit
		// shows nothing.
		Host.Frame();
		TextMesh message = GameObject.Find("ReturnMessage").GetComponent<TextMesh>();
		Assert.Equal("Mission aborted", message.text);
		Assert.False(PlayerPrefs.HasKey(Utils.keyReturnMessage));
		// 5.1 s runs past the five-second display, after which the text is emptied and its object
		// deactivated.
		Host.Run(5.1f);
		Assert.Equal("", message.text);
		Assert.False(message.gameObject.activeSelf);
		Assert.Empty(Debug.errors);

		// The other scenes' ReturnMessageManager does the same with its own text.
		Host.Reset();
		PlayerPrefs.SetString(Utils.keyReturnMessage, "Connection lost");
		GameObject manager = new GameObject("ReturnMessageManager");
		// The object is kept inactive while returnMessage is assigned, so the component's start-up
		// finds the text already set when the object is activated.
		manager.SetActive(false);
		ReturnMessageManager returns = manager.AddComponent<ReturnMessageManager>();
		returns.returnMessage = new GameObject("Text").AddComponent<TextMesh>();
		manager.SetActive(true);
		Host.Frame();
		Assert.Equal("Connection lost", returns.returnMessage.text);
		Assert.False(PlayerPrefs.HasKey(Utils.keyReturnMessage));
		Host.Run(5.1f);
		Assert.False(returns.returnMessage.gameObject.activeSelf);
	}

	[Fact]
	public void SplashSkipFlagIsOneShotAndBackgroundTapMovesCameraToMenu()
	{
		Host.Reset();
		// With the skip flag stored, the intro opens at camera position 1 (x = 20), and reading
		// the flag removes it.
		PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
		Scenes.Intro();
		Host.Run(0.1f);
		CameraMover mover = Camera.main.GetComponent<CameraMover>();
		Assert.Equal(1, mover.GetCurrentPos());
		Assert.Equal(20f, mover.transform.position.x, 3);
		Assert.False(PlayerPrefs.HasKey(Utils.keySkipSplash));

		Host.Reset();
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.Intro();
		Host.Run(0.1f);
		// Without the flag the camera waits at position 0 until the background tap moves it to x =
		// 20.
		Assert.Equal(0, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Scenes.ClickButton("backGround");
		Host.Run(0.1f);
		Assert.Equal(20f, Camera.main.transform.position.x, 3);
	}

	[Fact]
	public void MenuTapThroughTouchInputLoadsNetworkSettingsInOnlineMode()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.ClickButton("backGround");
		// Cleared first, so the true after the tap can only come from the multiplayer tap.
		Global.playOnlineMode = false;
		Scenes.ClickButton("tapMultiPlayer");
		Assert.True(Global.playOnlineMode);
		Assert.Equal("network_settings", Application.loadedLevelName);
		Assert.Equal("intro", Global.PreviousSceneName);
	}

	[Fact]
	public void MenuTapsOpenPagesAndReadmeAndSinglePlayerStaysOffline()
	{
		Scenes.Start();
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		Scenes.ClickButton("backGround");
		Scenes.ClickButton("tapWebsite");
		Assert.Equal(GlobalDist.WebsiteURL, Application.openedURL);
		Scenes.ClickButton("tapRateMe");
		Assert.Equal(GlobalDist.AppStore_URL, Application.openedURL);
		Scenes.ClickButton("tapReplays");
		Assert.Equal("https://replays.example/game", Application.openedURL);
		Scenes.ClickButton("tapReadme");
		// Readme moves the camera to position 2, and Back returns it to the menu's position 1.
		Assert.Equal(2, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Scenes.ClickButton("tapBack");
		Assert.Equal(1, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		// Set true first, so the false afterwards comes from the single-player tap, which also
		// moves the camera to position 7.
		Global.playOnlineMode = true;
		Scenes.ClickButton("tapSinglePlayer");
		Assert.False(Global.playOnlineMode);
		Assert.Equal(7, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
	}
}
