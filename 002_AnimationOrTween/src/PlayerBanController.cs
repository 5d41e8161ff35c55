/*
 * Filters each chat line before it is sent. The line is first checked for the ban command, then
 * for prohibited words or excess length, then for the clear and list commands. Whatever is still
 * non-empty is broadcast as SendChatForReal. Bans travel through RPC_Ban; on the banned client, it
 * stores the room name and a message in PlayerPrefs and broadcasts GameStop.
 */
using UnityEngine;

public class PlayerBanController : Photon.MonoBehaviour {


    public GameObject FlightEnvironment;

    bool firstTime = true;
    bool firstBanRequest = true;

    void ChatMessageEntered(string chatText)
    {
        // If the ban command finds no valid target, the text falls through and is then checked and
        // sent as ordinary chat.
        chatText = ban_player_command(chatText);
        chatText = bad_word_monitor(chatText);
        chatText = convenienceCommandMonitor(chatText);

        if(chatText == string.Empty || chatText == null)
            return;

        BroadcastMessage("SendChatForReal", chatText);
    }

    string convenienceCommandMonitor(string chatText)
    {
        // reduce some network traffic
        // clear 
        if (chatText.ToLower().Contains("clr"))
        {
            BroadcastMessage("ClearChat");
            return string.Empty;
        }
        // list all player in room
        else if (chatText.ToLower().Contains("lsplayers"))
        {
            // Players are listed three per line as "name(ID) | "; for example, 7 players give
            // lines of 3, 3 and 1.
            for (int i = 0; i < PhotonNetwork.playerList.Length; i += 3)
            {
                string tempStr = string.Empty;
                tempStr += PhotonNetwork.playerList[i].name + "(" + PhotonNetwork.playerList[i].ID.ToString() + ") | ";
                if (i + 1 < PhotonNetwork.playerList.Length)
                    tempStr += PhotonNetwork.playerList[i + 1].name + "(" + PhotonNetwork.playerList[i + 1].ID.ToString() + ") | ";
                if (i + 2 < PhotonNetwork.playerList.Length)
                    tempStr += PhotonNetwork.playerList[i + 2].name + "(" + PhotonNetwork.playerList[i + 2].ID.ToString() + ") | ";

                BroadcastMessage("AddMessage", tempStr);
            }
            return string.Empty;
        }

        return chatText;
    }

    string bad_word_monitor(string chatText)
    {
        // A line matches on a lowercase substring from the list, or on length over 135 characters;
        // a 136-character line counts.
        if (chatText.ToLower().Contains("fuck") ||
            chatText.ToLower().Contains("fuk") ||
            chatText.ToLower().Contains("bitch") ||
            chatText.ToLower().Contains("cunt") ||
            chatText.ToLower().Contains("shit") ||
            chatText.ToLower().Contains("pussy") ||
            chatText.ToLower().Contains("dick") ||
            chatText.ToLower().Contains("ass hole") ||
            chatText.ToLower().Contains("asshole") ||
            chatText.Length > 135)
        {
            // firstTime is never reset, so only the first offence in this object's life gets a
            // warning.
            if (firstTime)
            {
                firstTime = false;
                BroadcastMessage("AddMessage", "You have entered a prohibited word.");
                BroadcastMessage("AddMessage", "You will be banned immediately if this action is repeated.");
                return string.Empty;
            }
            // The ban targets the sender's own ID and goes to every client. The returned
            // announcement is then sent as chat.
            photonView.RPC("RPC_Ban", PhotonTargets.All, new object[] { PhotonNetwork.player.ID });
            return PhotonNetwork.player.name + " is automatically banned from this room.";
        }

        return chatText;
    }

    string ban_player_command(string chatText)
    {
        if (chatText.ToLower().Contains("admin_ban_command_placeholder"))
        {
            string tempActualPlayerString = null;

            // get target player ID
            try
            {
                // The target ID is the second space-separated token; a missing token throws and is
                // caught as null.
                tempActualPlayerString = chatText.Split(' ')[1].ToString();
            }
            catch
            {
                tempActualPlayerString = null;
            }

            if (tempActualPlayerString != null && tempActualPlayerString != string.Empty)
            {
                try
                {
                    // Non-numeric or negative IDs, and IDs not in the room, all end at the "Cannot
                    // find" message below.
                    int tar_player_id = int.Parse(tempActualPlayerString);
                    if (tar_player_id >= 0)
                    {
                        if (tar_player_id == PhotonNetwork.player.ID)
                        {
                            BroadcastMessage("AddMessage", "You cannot ban yourself.");
                            return string.Empty;
                        }

                        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
                        {
                            if (PhotonNetwork.playerList[i].ID == tar_player_id)
                            {
                                // The two-step confirmation flag is shared across targets, so a
                                // second request for any listed ID executes at once.
                                if (firstBanRequest)
                                {
                                    firstBanRequest = false;
                                    BroadcastMessage("AddMessage", "You're about to ban " + PhotonNetwork.playerList[i].name);
                                    BroadcastMessage("AddMessage", "Type your request one more time to confirm.");
                                }
                                else
                                {
                                    BroadcastMessage("AddMessage", "Ban " + PhotonNetwork.playerList[i].name + " order executed!");
                                    // Sent only to others. The target acts on it only when the
                                    // sender is the master client, so a ban from another client
                                    // reports success here but has no effect.
                                    photonView.RPC("RPC_Ban", PhotonTargets.Others, new object[] { tar_player_id });
                                    firstBanRequest = true;
                                }
                                return string.Empty;
                            }
                        }
                    }
                }
                catch { }
            }

            BroadcastMessage("AddMessage", "Cannot find Player ID: " + tempActualPlayerString);
        }

        return chatText;
    }

    [RPC]
    void RPC_Ban(int ban_player_id, PhotonMessageInfo info)
    {
        // Only the master client may ban another player; anyone may ban himself.
        if (PhotonNetwork.player.ID == ban_player_id && (info.sender == PhotonNetwork.masterClient || info.sender.isLocal))
        {
            // Stored before GameStop, so the room name and message persist after the session ends.
            PlayerPrefs.SetString(Utils.keyBanFromRoomName, PhotonNetwork.room.name);
            PlayerPrefs.SetString(Utils.keyReturnMessage, "You are banned from the room.");

            FlightEnvironment.BroadcastMessage("GameStop");
        }

    }
}
