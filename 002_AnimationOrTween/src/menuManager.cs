/*
 * Runs the main menu. TouchTap routes each tap to a scene load, a camera position or an external
 * page. Start loads the pilot profile, hides the unlock button, deletes any saved mission index
 * and, for the AMA distribution, hides replays. The Everyplay recording event is subscribed in
 * Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class menuManager : MonoBehaviour {
	public Font 		lowResFont;
	public Font			hiResFont;
	public CameraMover	camMover;
	public GameObject	btnQuitGame;
	public GameObject	btnRateMe1;
	public GameObject	btnRateMe2;
	public GameObject	btnUnlockProduct;
	public GameObject	btnReplays;
	
	public string		m_player_name = "Guest";


	void Awake(){
		Everyplay.ReadyForRecording += ReadyForRecording;
	}
	
	/// <summary>
	/// Empty handler; removing it in OnDestroy keeps the static event from holding a destroyed
	/// menu.
	/// </summary>
	void ReadyForRecording(bool enabled){
	}
	
	// Use this for initialization
	void Start () {
		GlobalPilotProfile.LoadSettings();
		
		btnUnlockProduct.SetActive(false);
		
		
		//--- Mission/Online Mission clean up.
		//--- Sometimes players return from main to the missions/online menu
		//--- which can activate the previous mission, e.g. mission 2 selected from mission 1
		if(PlayerPrefs.HasKey(Utils.keyMissionIndex))
			PlayerPrefs.DeleteKey(Utils.keyMissionIndex);
		
		if(GlobalDist.platDist == GlobalDist.PlatformDistribution.AMA)
		{
			btnReplays.SetActive(false);
		}
	}
	
	void OnDestroy()
	{
		Everyplay.ReadyForRecording -= ReadyForRecording;
		Global.PreviousSceneName = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	private void TouchTap(string source)
	{
		
		switch(source)
		{
		case "tapUnlockProduct":
			Application.LoadLevel("purchase");
			
			break;
			
		case "tapInputSettings":
			camMover.SetCurrentPos(5);
			break;
			
		case "tapQuitGame":
			Application.Quit();
			break;
			
		case "tapWebsite":
			Utils.OpenWebSite();
			break;
			
		case "tapHelp":
			Utils.OpenCustomerSupport();
			break;
			
		case "tapFacebook":
			Utils.OpenFacebookPage();
			break;
			
		case "tapRateMe":
			Utils.OpenAppStoreURL();
			break;
			
		case "tapReadme":
			camMover.SetCurrentPos(2);
			break;
			
		// The KOREA title goes straight to the single_player scene; other titles move the camera
		// to position 7 on this menu.
		case "tapSinglePlayer":
			
			Global.playOnlineMode = false;
			
			if(Global.gameTitle == GlobalDist.GameTitle.KOREA)
				Application.LoadLevel("single_player");
			else {
				camMover.SetCurrentPos(7);
			}
			break;
			
		case "tapMultiPlayer":
			camMover.SetCurrentPos(4);
			// Set before the scene load so network_settings starts in online mode.
			Global.playOnlineMode = true;
			Application.LoadLevel("network_settings");
			break;
		
		case "tapPilotProfile":
			camMover.SetCurrentPos(4);
			Application.LoadLevel("pilot_profile");
			break;
			
		case "tapReplays":
			// The replay scene opens only when Everyplay supports recording; otherwise a web page
			// opens instead.
			if (Everyplay.IsSupported() && Everyplay.IsRecordingSupported ())
			{
				camMover.SetCurrentPos(4);
				Application.LoadLevel("view_replay");
			}
			else
			{
				Application.OpenURL("https://replays.example/game");
			}
			break;
		}
		
		
	}
	
	/// <summary>
	/// Waits one second, then loads "missions"; runs only when started as a coroutine.
	/// </summary>
	IEnumerator LoadMissionSelect(){
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("missions");
		
	}
	
	IEnumerator LoadOnlineMissionSelect(){
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("online");
		
	}
}
