using UnityEngine;
using Xunit;

// J10-J12: the online setup scenes, the lobby and the survival match, run through the game's own components on
// the engine stand-in and the Photon stand-in's in-process cloud.
public class OnlineTests
{
	/// <summary>Boots into the intro (which loads the pilot profile) and opens network_settings.</summary>
	static PublicPrivateSceneController OpenNetworkSettings()
	{
		Application.LoadLevel("network_settings");
		Host.Frames(2);
		return Object.FindObjectOfType(typeof(PublicPrivateSceneController)) as PublicPrivateSceneController;
	}

	static GameObject Selection() { return GameObject.Find("MissionSelection"); }

	[Fact]
	public void PublicSetupPicksDifficultyAndTheReopenedSceneComposesTheSameRoomVersion()
	{
		Scenes.Start();
		PhotonNetwork.HostReset();
		Host.Run(3.1f);
		PublicPrivateSceneController settings = OpenNetworkSettings();
		settings.txtCallSign.value = "Maverick-One-Two";
		settings.chkPublic.value = true;
		settings.chkPrivate.value = false;
		settings.SendMessage("btnContinue");
		Host.Frames(2);
		Assert.Equal("online", Application.loadedLevelName);
		Assert.Equal("Maverick-O", GlobalPilotProfile.profileCallsign);
		Assert.Equal("plc", GlobalNetwork.NetworkCode);

		// The dogfight mission (Unlimited), played iron man in rooms of 4.
		Selection().SendMessage("TouchTap", "btnNext");
		Host.Frame();
		OnlineGameRoomController room = Selection().GetComponent<OnlineGameRoomController>();
		room.popGameDifficultySelector.value = "iron man";
		room.popRoomSizeSelector.value = "4 players";
		room.OnOptionChanged();
		Assert.Equal(Global.OnlineMode.Unlimited, Global.onlineMode);
		Assert.Equal(4, GlobalNetwork.MaxPlayersPerRoom);
		Assert.True(GlobalNetwork.isNoHUD);
		string version = Global.composeGameVersion();
		Assert.Equal("VIETNAM_3.3_3_plc_Unlimited_iron_man", version);
		Host.Run(1.1f);
		Assert.True(PhotonNetwork.connected);

		// Opening both scenes again reads everything back.
		settings = OpenNetworkSettings();
		Host.Frame();
		Assert.True(settings.chkPublic.value);
		Assert.Equal("Maverick-O", settings.txtCallSign.value);
		settings.SendMessage("btnContinue");
		Host.Frames(2);
		room = Selection().GetComponent<OnlineGameRoomController>();
		Assert.Equal("iron man", room.popGameDifficultySelector.value);
		Assert.Equal("4 players", room.popRoomSizeSelector.value);
		Assert.Equal(version, Global.composeGameVersion());
		Assert.Empty(Debug.errors);
	}
}
