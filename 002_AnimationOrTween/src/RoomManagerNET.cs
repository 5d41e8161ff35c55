/*
 * Turns local game events into Photon RPCs and relays each received RPC to this object and its
 * children as a Unity message. The private event methods send to PhotonTargets.All, so the
 * sender's own handler runs too. Several of them handle offline mode in their own way: some
 * broadcast the "remote..." message directly, some call the RPC handler as a plain method, and
 * some do nothing. The handlers show status text, filter messages by Global.playerSide, and keep
 * kill counters in GlobalGameSession and GlobalPilotProfile.
 */
using UnityEngine;

public class RoomManagerNET : Photon.MonoBehaviour
{
	/// <summary>
	/// Photon calls this when someone joins the room. The player object is also forwarded with
	/// DontRequireReceiver, so no error is logged if no child handles PhotonPlayerConnected.
	/// </summary>
	private void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		Debug.Log("OnPhotonPlayerConnected");

		BroadcastMessage("showText", newPlayer.name + " has joined.");

		BroadcastMessage("PhotonPlayerConnected", newPlayer, SendMessageOptions.DontRequireReceiver);
	}


	private void OnPhotonPlayerDisconnected(PhotonPlayer leftPlayer)
	{
		Debug.Log("OnPhotonPlayerDisconnected");

		BroadcastMessage("showText", leftPlayer.name + " has left.");
	}


	/// <summary>
	/// Ejection, landing and crash reports are only sent online; in offline mode no text is shown
	/// for them.
	/// </summary>
	private void PlayerEjected()
	{
		if (!PhotonNetwork.offlineMode)  photonView.RPC("RPC_PlayerEjected", PhotonTargets.All, PhotonNetwork.player);
	}


	private void PlayerParachuteLanded()
	{
		// The sender's side travels with the RPC so each receiver can decide whether the landing
		// concerns its own team.
		if (!PhotonNetwork.offlineMode)  photonView.RPC("RPC_PlayerParachuteLanded", PhotonTargets.All, PhotonNetwork.player, Global.playerSide);
	}

	/// <summary>
	/// The pilot object is destroyed locally first. The offline branch calls the handler directly,
	/// so its same-side check still applies.
	/// </summary>
	private void PilotRescued(GameObject goPilot)
	{
		Destroy(goPilot);

		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_PilotRescued", PhotonTargets.All, Global.playerSide);
		else
			RPC_PilotRescued(Global.playerSide);
	}

	private void PlayerCrashedReport()
	{
		if (!PhotonNetwork.offlineMode)  photonView.RPC("RPC_ReportText", PhotonTargets.All, PhotonNetwork.player.name + " crashed !");
	}

	/// <summary>
	/// The unitType codes are -1 friendly, 1 air, 2 ground and 3 naval, and RPC_ReportKillCreditTo
	/// decodes them. Offline, both arguments are the local player, so the credit branch runs and
	/// the "killed by" feed line is skipped.
	/// </summary>
	private void FRIENDLY_kill_report(PhotonPlayer creditToPlayer)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_ReportKillCreditTo", PhotonTargets.All, PhotonNetwork.player, creditToPlayer, -1);
		else
			RPC_ReportKillCreditTo(PhotonNetwork.player, PhotonNetwork.player, -1);
	}

	private void AIR_kill_report(PhotonPlayer creditToPlayer)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_ReportKillCreditTo", PhotonTargets.All, PhotonNetwork.player, creditToPlayer, 1);
		else
			RPC_ReportKillCreditTo(PhotonNetwork.player, PhotonNetwork.player, 1);
	}

	private void GND_kill_report(PhotonPlayer creditToPlayer)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_ReportKillCreditTo", PhotonTargets.All, PhotonNetwork.player, creditToPlayer, 2);
		else
			RPC_ReportKillCreditTo(PhotonNetwork.player, PhotonNetwork.player, 2);
	}

	private void NAV_kill_report(PhotonPlayer creditToPlayer)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_ReportKillCreditTo", PhotonTargets.All, PhotonNetwork.player, creditToPlayer, 3);
		else
			RPC_ReportKillCreditTo(PhotonNetwork.player, PhotonNetwork.player, 3);
	}

	/// <summary>
	/// Sent only to Others, since the sender already has this wave time; there is no offline
	/// branch.
	/// </summary>
	private void SyncWaveNow(float waveTime)
	{
		if (!PhotonNetwork.offlineMode) photonView.RPC("RPC_SyncWaveNow", PhotonTargets.Others, waveTime);

	}

	/// <summary>
	/// The offline branch broadcasts the same message the RPC handler would, so local receivers see
	/// one path in both modes.
	/// </summary>
	private void CatapultBlastDoor_Raise(int cat_id)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_CatapultBlastDoor_Raise", PhotonTargets.All, cat_id);
		else
			BroadcastMessage("remoteCatapultBlastDoor_Raise", cat_id);
	}

	private void CatapultBlastDoor_Lower(int cat_id)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_CatapultBlastDoor_Lower", PhotonTargets.All, cat_id);
		else
			BroadcastMessage("remoteCatapultBlastDoor_Lower", cat_id);
	}

	private void CatapultLaunchSoundPlay(int cat_id)
	{
		if (!PhotonNetwork.offlineMode)
			photonView.RPC("RPC_CatapultLaunchSoundPlay", PhotonTargets.All, cat_id);
		else
			BroadcastMessage("remoteCatapultLaunchSoundPlay", cat_id);
	}

	/// <summary>
	/// Returns before either branch whenever PhotonNetwork.connected is false.
	/// </summary>
	private void PlayAniIdle(int id)
	{
		if (!PhotonNetwork.connected) return;

		if (PhotonNetwork.offlineMode)
			BroadcastMessage("remotePlayAniIdle", id);
		else
			photonView.RPC("RPC_PlayAniIdle", PhotonTargets.All, id);
	}

	private void PlayAniForward(int id)
	{
		if (PhotonNetwork.offlineMode)
			BroadcastMessage("remotePlayAniForward", id);
		else
			photonView.RPC("RPC_PlayAniForward", PhotonTargets.All, id);
	}

	private void PlayAniStop(int id)
	{
		if (PhotonNetwork.offlineMode)
			BroadcastMessage("remotePlayAniStop", id);
		else
			photonView.RPC("RPC_PlayAniStop", PhotonTargets.All, id);
	}

	private void PlayAniMax(int id)
	{
		if (PhotonNetwork.offlineMode)
			BroadcastMessage("remotePlayAniMax", id);
		else
			photonView.RPC("RPC_PlayAniMax", PhotonTargets.All, id);
	}

	private void PlayAniLaunch(int id)
	{
		if (PhotonNetwork.offlineMode)
			BroadcastMessage("remotePlayAniLaunch", id);
		else
			photonView.RPC("RPC_PlayAniLaunch", PhotonTargets.All, id);
	}

	/// <summary>
	/// Each RPC handler only rebroadcasts a matching "remote..." message down the hierarchy with
	/// the same argument, on every client the RPC reached.
	/// </summary>
	[RPC]
	private void RPC_PlayAniIdle(int id)
	{
		BroadcastMessage("remotePlayAniIdle", id);
	}

	[RPC]
	private void RPC_PlayAniForward(int id)
	{
		BroadcastMessage("remotePlayAniForward", id);
	}

	[RPC]
	private void RPC_PlayAniStop(int id)
	{
		BroadcastMessage("remotePlayAniStop", id);
	}

	[RPC]
	private void RPC_PlayAniMax(int id)
	{
		BroadcastMessage("remotePlayAniMax", id);
	}

	[RPC]
	private void RPC_PlayAniLaunch(int id)
	{
		BroadcastMessage("remotePlayAniLaunch", id);
	}

	[RPC]
	private void RPC_CatapultBlastDoor_Raise(int cat_id)
	{
		BroadcastMessage("remoteCatapultBlastDoor_Raise", cat_id);
	}

	[RPC]
	private void RPC_CatapultBlastDoor_Lower(int cat_id)
	{
		BroadcastMessage("remoteCatapultBlastDoor_Lower", cat_id);
	}

	[RPC]
	private void RPC_CatapultLaunchSoundPlay(int cat_id)
	{
		BroadcastMessage("remoteCatapultLaunchSoundPlay", cat_id);
	}

	[RPC]
	private void RPC_SyncWaveNow(float waveTime)
	{
		BroadcastMessage("remoteSyncWaveNow", waveTime);
	}

	[RPC]
	private void RPC_ReportText(string text)
	{
		BroadcastMessage("showText", text);
	}

	/// <summary>
	/// Example: A is downed by B and calls AIR_kill_report(B). Every client then runs this handler
	/// with (A, B, 1). Only B increments my_Air_kills and its AA kill profile counter, and every
	/// client shows "A killed by B".
	/// </summary>
	[RPC]
	private void RPC_ReportKillCreditTo(PhotonPlayer victim_player, PhotonPlayer creditPlayer, int unitType)
	{
		// Only the client whose player ID equals the credited player updates session and profile
		// counters; an unknown unitType changes nothing.
		if(creditPlayer.ID == PhotonNetwork.player.ID)
		{
			switch(unitType)
			{
			case -1:	//Friendly kill credit
				BroadcastMessage("showText", "Friendly kill reported!                       " );
				GlobalGameSession.my_FriendlyKills++;
				if(PhotonNetwork.offlineMode) GlobalPilotProfile.offline_profile_Friendly_Kills ++;
				else							 GlobalPilotProfile.online_profile_Friendly_Kills ++;
				break;
			case 1:		//Air kill credit
				BroadcastMessage("showText", "Air target kill credit +1                       " );
				GlobalGameSession.my_Air_kills++;
				if(PhotonNetwork.offlineMode) GlobalPilotProfile.offline_profile_AA_Kills ++;
				else							 GlobalPilotProfile.online_profile_AA_Kills ++;
				break;
			case 2:		//Ground kill credit
				BroadcastMessage("showText", "Ground target kill credit +1                       " );
				GlobalGameSession.my_Ground_kills++;
				if(PhotonNetwork.offlineMode) GlobalPilotProfile.offline_profile_AG_Kills ++;
				else							 GlobalPilotProfile.online_profile_AG_Kills ++;
				break;
			case 3:		//Naval kill credit
				BroadcastMessage("showText", "Naval target kill credit +1                       " );
				GlobalGameSession.my_Naval_kills++;
				if(PhotonNetwork.offlineMode) GlobalPilotProfile.offline_profile_NVAL_Kills ++;
				else							 GlobalPilotProfile.online_profile_NVAL_Kills ++;
				break;
			}
		}

		// This save runs on every receiving client, whether or not a counter changed.
		GlobalPilotProfile.SaveSettings();

		// When the victim and the credited player are the same, no kill-feed line is added.
		if(victim_player.ID != creditPlayer.ID)
		{
			BroadcastMessage("AddMessage", victim_player.name + " killed by " + creditPlayer.name);
		}
	}

	[RPC]
	private void RPC_PlayerEjected(PhotonPlayer player)
	{
		BroadcastMessage("showText", player.name + " ejected!");
	}

	[RPC]
	private void RPC_PlayerParachuteLanded(PhotonPlayer player, int playerSide)
	{
		// Clients on another side ignore the landing.
		if (playerSide != Global.playerSide)  return;

		// The two lines are passed together as one string array to showTexts.
		string[] msgs = new string[2];
		msgs[0] = player.name + "'s chute safely landed.";
		msgs[1] = "Request for rescue!";
		BroadcastMessage("showTexts", msgs);
	}

	[RPC]
	private void RPC_PilotRescued(int playerSide)
	{
		if (playerSide != Global.playerSide)  return;

		BroadcastMessage("showText", "Pilot is rescued!");
	}

}
