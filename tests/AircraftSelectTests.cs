using UnityEngine;
using Xunit;

// J8 aircraft select and J14 ownership and the store, run through the aircrafts scene that example/Scenes.cs builds.
public class AircraftSelectTests
{
	// From the boot to the aircrafts scene with the aircraft list that the mission's filter gives.
	static AircraftSelectManager OpenAircrafts(Global.GameMode mode, bool online)
	{
		PhotonNetwork.HostReset();
		Scenes.Start();
		Host.Run(3.1f);
		Application.platform = RuntimePlatform.OSXPlayer;
		Global.gameMode = mode;
		Global.playOnlineMode = online;
		Global.onlineMode = Global.OnlineMode.Unlimited;
		Global.ViewingAircraftIndex = 0;
		Scenes.MissionAircraftFilters(null);
		Application.LoadLevel("aircrafts");
		Host.Frames(2);
		return Object.FindObjectOfType<AircraftSelectManager>();
	}

	static string Shown(AircraftSelectManager m) { return m.txtTitle.text; }

	[Fact]
	public void BrowseChooseLoadoutAndTakeOff()
	{
		AircraftSelectManager m = OpenAircrafts(Global.GameMode.FULL, false);
		Assert.Equal("H-19 Chickasaw", Shown(m));
		Assert.True(m.btnTakeOff.activeSelf);
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.True(m.btnTakeOff.activeSelf);
		Scenes.ClickButton("btnLoadOut");
		Scenes.ClickButton("btnLoadOut");
		Assert.Equal("4x M39, 4x Mk.82", m.txtArmament.text);
		Scenes.ClickButton("btnPrev");
		Scenes.ClickButton("btnPrev");
		Assert.Equal("Mig-15Bis Fagot", Shown(m));
		Scenes.ClickButton("btnNext");
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.Equal("4x M39, 4x Mk.82", m.txtArmament.text);
		Scenes.ClickButton("btnTakeOff");
		Host.Run(1.1f);
		Assert.Equal("main", Application.loadedLevelName);
		Assert.Equal("jet_F100D_player", Global.PlayerAircraftName);
		Assert.Equal("fighter", Global.PlayerAircraftType);
		Assert.Equal(2, Global.loadoutConfigID);
		Assert.Equal(1, Global.playerSide);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void OwnershipServerRefusesAndOnlyACompletedPurchaseUnlocks()
	{
		AircraftSelectManager m = OpenAircrafts(Global.GameMode.FREE, false);
		// The device-register server's five answers (the request fails: nothing answers) unlock nothing.
		for (int i = 0; i < 500 && Debug.log.FindAll(l => l == "Log: WWW response: ").Count < 5; i++)
		{
			System.Threading.Thread.Sleep(10);
			Host.Frame();
		}
		Assert.Equal(5, Debug.log.FindAll(l => l == "Log: WWW response: ").Count);
		Assert.False(AircraftProfile.isOwned("jet_F100D_player"));
		Assert.False(AircraftProfile.isOwned("heli_AH-1G_player"));
		Scenes.ClickButton("btnNext");
		Assert.Equal("F-100D Super Sabre", Shown(m));
		Assert.False(m.btnTakeOff.activeSelf);
		Assert.True(m.btnRestorePurchase.activeSelf);
		Scenes.ClickButton("btnBuy");
		Scenes.ClickButton("btnRestorePurchase");
		Host.Run(1f);
		Assert.False(m.btnTakeOff.activeSelf);
		Assert.True(m.btnBuy.activeSelf);

		StoreStandIn store = m.GetComponent<StoreStandIn>();
		store.AnswerPriceForTest("$1.99");
		Assert.Equal("$1.99", m.txtPrice.text);
		store.CompletePurchaseForTest("F100D");
		Assert.True(m.btnTakeOff.activeSelf);
		Assert.False(m.btnBuy.activeSelf);
		Assert.True(AircraftProfile.isOwned("jet_F100D_player"));
		Assert.False(PlayerPrefs.HasKey("jet_F100D_player_IAP_Purchased"));
		Assert.True(PlayerPrefs.HasKey(GlobalSecurity.StringEnc("jet_F100D_player_IAP_Purchased")));
		Assert.Empty(Debug.errors);
	}
}
