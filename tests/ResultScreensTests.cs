using UnityEngine;
using Xunit;

// J13: the session result, the replay settings, the recorder controls, the purchase scene's promotion page and
// the version, run through the game's own components on the engine stand-in (the Everyplay stand-in reports no
// video service; the store answers unpaid).
public class ResultScreensTests
{
	// Boots to the intro (whose menu loads the pilot profile), then loads the result scene with this session.
	static MissionResultController Result(int air, int ground, int rescues, int deaths, int friendly, int victories, float gGain, bool online = false)
	{
		Scenes.Start();
		Host.Run(3.1f);
		Global.playOnlineMode = online;
		GlobalGameSession.reset();
		GlobalGameSession.my_Air_kills = air;
		GlobalGameSession.my_Ground_kills = ground;
		GlobalGameSession.my_Rescue = rescues;
		GlobalGameSession.my_Death = deaths;
		GlobalGameSession.my_FriendlyKills = friendly;
		GlobalGameSession.my_victories = victories;
		GlobalGameSession.gGain = gGain;
		Application.LoadLevel("session_result");
		Host.Frames(2);
		return Object.FindObjectOfType<MissionResultController>();
	}

	[Fact]
	public void SessionResultShowsScoreAddsItToOfflineProfileAndOkLoadsAircrafts()
	{
		Global.playOnlineMode = false;
		MissionResultController result = Result(3, 1, 0, 1, 0, 1, 2.5f);
		Assert.Equal("session_result", Application.loadedLevelName);
		Assert.Equal("6", result.txtTotal.text);
		Assert.Equal("3", result.txtAirKill.text);
		Assert.Equal("1", result.txtDeaths.text);
		Assert.Equal("2.5", result.txtGgain.text);
		Assert.Equal(6, PlayerPrefs.GetInt("offline_profile_total_points"));
		Assert.Equal(0, PlayerPrefs.GetInt("online_profile_total_points"));
		Assert.Equal(4.5f + 2.5f, PlayerPrefs.GetFloat("profileMaxG"));
		result.btnOK();
		Host.Frame();
		Assert.Equal("aircrafts", Application.loadedLevelName);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ResultClampsNegativeScoreCountsOnlineAndKoreaOfflineReturnsToSinglePlayer()
	{
		MissionResultController result = Result(1, 0, 0, 0, 1, 0, 20f, true);
		Assert.Equal("0", result.txtTotal.text);
		Assert.Equal(12f, PlayerPrefs.GetFloat("profileMaxG"));

		result = Result(2, 0, 1, 0, 0, 0, 0f, true);
		Assert.Equal(3, PlayerPrefs.GetInt("online_profile_total_points"));
		Global.gameTitle = GlobalDist.GameTitle.KOREA;
		result.btnOK();
		Host.Frame();
		Assert.Equal("aircrafts", Application.loadedLevelName);

		result = Result(0, 0, 0, 0, 0, 0, 0f);
		Global.gameTitle = GlobalDist.GameTitle.KOREA;
		result.btnOK();
		Host.Frame();
		Assert.Equal("single_player", Application.loadedLevelName);
		Global.gameTitle = GlobalDist.GameTitle.VIETNAM;
	}

	// Boots, stores these replay settings (a negative value stays unstored), then loads the replay scene.
	static ViewReplaySceneController Replay(int dontRecordHUD, int autoStartRecorder, int autoStartFacecam)
	{
		Scenes.Start();
		if (dontRecordHUD >= 0) PlayerPrefs.SetInt("isDontRecordHUD", dontRecordHUD);
		PlayerPrefs.SetInt("isAutoStartRecorder", autoStartRecorder);
		PlayerPrefs.SetInt("isAutoStartFacecam", autoStartFacecam);
		Application.LoadLevel("view_replay");
		Host.Frames(2);
		return Object.FindObjectOfType<ViewReplaySceneController>();
	}

	[Fact]
	public void ReplaySettingsFillTogglesAndBackSavesThemAndSkipsTheSplash()
	{
		ViewReplaySceneController replay = Replay(1, 0, 1);
		Assert.True(replay.chkDontRecordHUD.value);
		Assert.False(replay.chkAutoStartRecorder.value);
		Assert.True(replay.chkAutoStartFaceCam.value);

		// No video service: its screens show nothing and nothing fails.
		replay.btnOpenEveryplay();
		replay.btnEditVideo();
		replay.btnShareVideo();
		replay.chkAutoStartRecorder.value = true;
		replay.chkDontRecordHUD.value = false;
		replay.btnBack();
		Assert.True(replay.pnlLoading.activeSelf);
		Host.Frames(2);
		Assert.Equal("intro", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("isDontRecordHUD"));
		Assert.Equal(1, PlayerPrefs.GetInt("isAutoStartRecorder"));
		Assert.Equal(1, PlayerPrefs.GetInt("isAutoStartFacecam"));
		Assert.Equal(1, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void ReplaySettingsWithoutTheFirstKeyLoadDefaults()
	{
		ViewReplaySceneController replay = Replay(-1, 1, 1);
		Assert.False(replay.chkAutoStartRecorder.value);
		Assert.False(replay.chkAutoStartFaceCam.value);
		Assert.Equal(0, GlobalEveryplay.isAutoStartRecorder);
	}

	[Fact]
	public void RecorderControlsHideWithoutServiceAndManualRecordingPausesByTap()
	{
		Scenes.Start();
		PlayerPrefs.SetInt("isDontRecordHUD", 0);
		PlayerPrefs.SetInt("isAutoStartRecorder", 1);
		PlayerPrefs.SetInt("isAutoStartFacecam", 1);
		GameObject env = OnlineTests.EnterFlight(2);
		EveryPlayController controls = env.GetComponentInChildren<EveryPlayController>();
		Assert.False(controls.tapPauseResumeRecorder.activeSelf);
		Assert.Equal("start\nrecord\nvideo", controls.lblStartStopRecordVideo.text);

		// Creating a room from the empty room list: once it settles the buttons hide, and auto-start does not record.
		OnlineTests.AwaitGameStart();
		Host.Run(1.2f);
		OnlineTests.Lobby(env).SendMessage("btnNewRoom");
		Host.Run(5.5f);
		Assert.False(controls.btnStartStopRecordVideo.activeSelf);
		Assert.False(controls.btnFaceCamOnOff.activeSelf);
		Assert.False(Everyplay.IsRecording());

		// In flight, in the pause menu: its record button resumes the game and records two seconds later; the
		// in-flight panel's tap pauses and resumes the recording; the button again stops it.
		FlightUI.Touch("tapStart", Vector2.zero);
		Host.Run(1f);
		FlightUI.Touch("tapPause", Vector2.zero);
		Host.Run(0.3f);
		Assert.True(controls.pausePanel.uiPauseMenu.gameObject.activeSelf);
		controls.btnStartStopRecordVideo_Click();
		Assert.False(controls.pausePanel.uiPauseMenu.gameObject.activeSelf);
		Host.Run(2.1f);
		Assert.True(Everyplay.IsRecording());
		FlightUI.Touch("tapPauseResumeRecorder", Vector2.zero);
		Assert.True(Everyplay.IsPaused());
		Assert.Same(controls.material_Resume, controls.tapPauseResumeRecorder.renderer.sharedMaterial);
		FlightUI.Touch("tapPauseResumeRecorder", Vector2.zero);
		Assert.False(Everyplay.IsPaused());
		Assert.Same(controls.material_Pause, controls.tapPauseResumeRecorder.renderer.sharedMaterial);
		controls.btnStartStopRecordVideo_Click();
		Assert.False(Everyplay.IsRecording());
		Assert.False(controls.tapPauseResumeRecorder.activeSelf);

		// No face camera: the permission is refused and no session starts.
		controls.btnFaceCamOnOff_Click();
		Assert.False(Everyplay.FaceCamIsSessionRunning());
		Assert.Equal("face cam \noff", controls.lblFaceCamOnOff.text);

		// Recording when the game ends: leaving `main` stops it.
		controls.btnStartStopRecordVideo_Click();
		Host.Run(2.1f);
		env.GetComponent<GameManager>().UIInFlightPanel.SendMessage("btnEndGame");
		Host.Frames(2);
		Assert.Equal("session_result", Application.loadedLevelName);
		Assert.False(Everyplay.IsRecording());
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void PurchaseSceneShowsVersionOpensStoreAndGoesBack()
	{
		Scenes.Start();
		Application.platform = RuntimePlatform.OSXPlayer;
		Application.LoadLevel("purchase");
		Host.Frames(2);
		Assert.False(Object.FindObjectOfType<purchaseManager>().blackCover.activeSelf);
		Assert.Equal(Global.gameVersion, GUI.lastLabel);
		Scenes.ClickButton("tapDownloadFullVersion");
		Assert.Equal("https://store.example/app/full-version", Application.openedURL);
		Scenes.ClickButton("tapBack");
		Assert.Equal(1, Camera.main.GetComponent<CameraMover>().GetCurrentPos());
		Application.LoadLevel("intro");
		Host.Frame();
		Assert.Equal("purchase", Global.PreviousSceneName);
		Assert.Empty(Debug.errors);
	}
}
