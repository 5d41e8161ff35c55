/*
 * Runs the in-flight pause menu. TouchTap moves the camera, waits 0.25 s, then shows the menu,
 * fills the aircraft and location pickers, pauses audio and broadcasts GamePause. In offline
 * Photon mode it also freezes time. The resume, restart, spectator and end buttons each hide the
 * menu, restore time scale 1 and unpause audio before broadcasting their own event.
 * activatteByTapMenu records how the menu was opened, so resume can choose the camera position.
 */
using UnityEngine;
using System.Collections;

public class PausePanelScript : MonoBehaviour
{
	public UIRoot uiPauseMenu;
    public GameObject Spectator_CameraPivot_prefab;
    public UIPopupList popLocationList;
    public UIPopupList popAircraftList;
    public UILabel lblPromptText;
    public UIButton buttonRestart;
    public GameObject FlightEnvironmentObject;
    public CameraManager cameraManager;
    public CameraMover cameraMover;

    public bool activatteByTapMenu;

    void btnResume()
	{
		uiPauseMenu.gameObject.SetActive(false);
		Time.timeScale = 1f;          
		AudioListener.pause = false;
		FlightEnvironmentObject.BroadcastMessage("GameResume");

        // A menu opened through tapMenu returns the camera to position 4; one opened through
        // tapPause returns it to position 1.
        if (activatteByTapMenu)
        {
            cameraMover.SetCurrentPos(4);
        }
        else
        {
            cameraMover.SetCurrentPos(1);
        }
        activatteByTapMenu = false;
	}

	void btnRestart()
	{
        activatteByTapMenu = false;

        string tempName = GlobalDB.GetAircraftPlayerPrefabName(this.popAircraftList.value);
        // When the picked name has no prefab, the previous aircraft stays selected.
        if (tempName != null)
        {
            string aircraftType = GlobalDB.GetAircraftType(tempName);
            if (aircraftType != null)
            {
                Global.PlayerAircraftType = aircraftType;
            }
            Global.PlayerAircraftName = tempName;
        }

        // reset loadout
        Global.loadoutConfigID = PlayerPrefs.GetInt(Global.PlayerAircraftName + "_loadout_selected");
        
        // available_location_list must not be null. When it is empty, TakeoffLocation keeps its
        // old value.
        if (Global.available_location_list.Length > 0)
        {
            string tempBase = this.popLocationList.value;
            // A location the chosen aircraft type cannot use falls back to the first available
            // location.
            if (GlobalDB.verifyLocation(tempBase, Global.PlayerAircraftType))
            {
                Debug.Log("Restart At Location: " + tempBase);
                Global.TakeoffLocation = tempBase;
            }
            else
            {
                Global.TakeoffLocation = Global.available_location_list[0];
            }
        }

        uiPauseMenu.gameObject.SetActive(false);
        Time.timeScale = 1f;
        AudioListener.pause = false;

        cameraMover.SetCurrentPos(3);

        // Time and audio are restored before GameRestart, so receivers run at normal speed.
        FlightEnvironmentObject.BroadcastMessage("GameRestart");
    }

    IEnumerator btnSpectator()
    {
        uiPauseMenu.gameObject.SetActive(false);
        Time.timeScale = 1f;
        AudioListener.pause = false;

        cameraMover.SetCurrentPos(4);
        activatteByTapMenu = false;

        GameObject cam1 = null;
        GameObject cam2 = null;
        GameObject cam3 = null;

        Vector3 defPos = Vector3.zero;
        Quaternion defRot = Quaternion.identity;

        // All three tagged pivots and the player are destroyed. Only CamPivot2's pose is kept, and
        // it becomes the spectator spawn point; without it, the spawn is the origin with no
        // rotation.
        cam1 = GameObject.FindGameObjectWithTag("CamPivot1");
        if (cam1)
        {
            Destroy(cam1);
        }

        cam2 = GameObject.FindGameObjectWithTag("CamPivot2");
        if (cam2)
        {
            defPos = cam2.transform.position;
            defRot = cam2.transform.rotation;

            Destroy(cam2);
        }

        cam3 = GameObject.FindGameObjectWithTag("CamPivot3");
        if (cam3)
        {
            Destroy(cam3);
        }

        GameObject plr = GameObject.FindGameObjectWithTag("Player");
        if (plr)
        {
            Destroy(plr);
        }

        // An object tagged CamManager that carries a CameraManager must exist, or this line
        // throws.
        GameObject.FindGameObjectWithTag("CamManager").GetComponent<CameraManager>().ActiveCamera(2);

        // Time scale was set to 1 above, so this wait lasts one real second before the spectator
        // pivot appears.
        yield return new WaitForSeconds(1.0f);

        Instantiate(Spectator_CameraPivot_prefab, defPos, defRot);
        FlightEnvironmentObject.BroadcastMessage("OnSpectatorMode", SendMessageOptions.DontRequireReceiver);
    }
	

	void btnEndGame() 
    {
        uiPauseMenu.gameObject.SetActive(false);
		Time.timeScale = 1f;
		AudioListener.pause = false;

        FlightEnvironmentObject.BroadcastMessage("GameStop");
	}

    public IEnumerator TouchTap(string source)
    {
        // Sources other than tapPause and tapMenu only reach the final wait and change nothing.
        if (source == "tapMenu")
        {
            activatteByTapMenu = true;
        }

        if (source == "tapPause" || source == "tapMenu")
        {
            cameraMover.SetCurrentPos(2);

            yield return new WaitForSeconds(0.25f);

            // Time is frozen only in Photon offline mode; online, the simulation keeps running
            // behind the menu.
            if (PhotonNetwork.offlineMode)
            {
                Time.timeScale = 0f;
            }

            uiPauseMenu.gameObject.SetActive(true);

            // Online, the aircraft picker is rebuilt to list only aircraft whose player prefab is
            // owned.
            if (Global.onlineMode != Global.OnlineMode.OFFLINE)
            {
                popAircraftList.items.Clear();
                
				if (Global.available_aircraft_list != null) 
                {
	                for (int i = 0; i < Global.available_aircraft_list.Length; i++)
	                {
	                    string aircraftBuiltInName = GlobalDB.GetAircraftName(Global.available_aircraft_list[i]);
	                    string prefab_name = GlobalDB.GetAircraftPlayerPrefabName(aircraftBuiltInName);
	                    if (AircraftProfile.isOwned(prefab_name))
	                    {
	                        popAircraftList.items.Add(aircraftBuiltInName);
	                    }
	                }
				}
            }
            else
            {
                popAircraftList.gameObject.SetActive(false);

                // In the offline branch, the aircraft picker, restart button and prompt are
                // hidden.
                if (Global.onlineMode == Global.OnlineMode.OFFLINE)
                {
                    // Restart not support for single player mode now
                    buttonRestart.gameObject.SetActive(false);
                    lblPromptText.gameObject.SetActive(false);
                }
            }

            if (Global.available_location_list.Length > 0)
            {
                popLocationList.items.Clear();
                for (int i = 0; i < Global.available_location_list.Length; i++)
                {
                    popLocationList.items.Add(Global.available_location_list[i]);
                }
            }
            else
            {
                popLocationList.gameObject.SetActive(false);
            }

            // Pause Music
            AudioListener.pause = true;
            FlightEnvironmentObject.BroadcastMessage("GamePause");
            
        }

        yield return new WaitForSeconds(0.0f);
    }
}
