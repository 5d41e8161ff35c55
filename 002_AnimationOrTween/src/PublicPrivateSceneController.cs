/*
 * Chooses between public and private online play and edits the callsign, saving both on either
 * button before the scene changes to the online scene or back to the intro.
 */
using UnityEngine;

public class PublicPrivateSceneController : MonoBehaviour 
{
	public UIInput txtCallSign;
	
	public UIToggle chkPublic;
	public UIToggle chkPrivate;
	public GameObject pnlLoading;
		
	void Awake()
	{
		GlobalNetwork.LoadSettings();
	}
		
	void SaveSettings()
	{
		GlobalNetwork.isPublicSelected = chkPublic.value;
		GlobalNetwork.SaveSettings();
		
		// Keeps at most the first 10 characters, so a 12-character callsign is stored as 10.
		GlobalPilotProfile.profileCallsign = txtCallSign.value.Substring(0, Mathf.Min(txtCallSign.value.Length, 10));
		GlobalPilotProfile.SaveSettings();
	}
	
	void Start()
	{
		chkPublic.value = GlobalNetwork.isPublicSelected;
		chkPrivate.value = !GlobalNetwork.isPublicSelected;
		txtCallSign.value = GlobalPilotProfile.profileCallsign.Substring(0, Mathf.Min(GlobalPilotProfile.profileCallsign.Length, 10));
	}
	
	void btnContinue()
	{
		SaveSettings();
		
		pnlLoading.SetActive(true);
		Global.playOnlineMode   = true;
		if (chkPublic.value == true)
		{
			GlobalNetwork.NetworkCode   = "plc";
			GlobalNetwork.isPrivateGame = false;
		}
		else
		{
			// A private game keeps the network code already stored.
			GlobalNetwork.isPrivateGame = true;	
		}
		
		
		Application.LoadLevel("online");
	}
	
	void btnBack()
	{
		SaveSettings();
		
		pnlLoading.SetActive(true);
		
		PlayerPrefs.SetInt(Utils.keySkipSplash , 1);
		Application.LoadLevel("intro");
	}
}
