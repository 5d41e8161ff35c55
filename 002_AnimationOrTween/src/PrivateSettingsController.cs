/*
 * Edits the rules and room settings of a private online game. Awake loads GlobalNetwork's stored
 * settings before Start copies them into the toggles, code field and player-count label. The plus
 * and minus buttons change MaxPlayersPerRoom directly. OnDestroy copies the controls back and
 * saves them only in Unlimited mode.
 */
using UnityEngine;

public class PrivateSettingsController : MonoBehaviour 
{
	public UIToggle chkPlayerCollision;
	public UIToggle chkFriendlyFires;
	public UIToggle chkUnlimitedFuel;
	public UIToggle chkUnlimitedAmmo;
	public UIToggle chkUnlimitedCannon;
	public UIToggle chkNoHUD;
	public UIToggle chkNoDamage;
	
	public UIInput txtNetworkCode;
	public UILabel lblMaxPlayer;
	
	public GameObject pnlLoading;
	
	void Awake()
	{
		GlobalNetwork.LoadSettings();
	}
	
	void Start()
	{
		lblMaxPlayer.text = GlobalNetwork.MaxPlayersPerRoom.ToString();
		txtNetworkCode.value = GlobalNetwork.NetworkCode;
		
		// NoFriendlyFire forces collisions and friendly fire on and damage off, and disables those
		// three toggle components; the forced values are set before the toggles are filled below.
		if (Global.onlineMode == Global.OnlineMode.NoFriendlyFire)
		{
			// overrides inputs
			GlobalNetwork.isAllowCollisions  	= true;
			GlobalNetwork.isAllowFriendlyFires 	= true;
			GlobalNetwork.isNoDamage   		   	= false;

			chkPlayerCollision.enabled    = false;
			chkFriendlyFires.enabled  = false;
			chkNoDamage.enabled   = false;
		}
		chkPlayerCollision.value    = GlobalNetwork.isAllowCollisions;
		chkFriendlyFires.value  = GlobalNetwork.isAllowFriendlyFires;
		chkUnlimitedFuel.value  = GlobalNetwork.isUnlimitedFuel;
		chkUnlimitedAmmo.value  = GlobalNetwork.isUnlimitedAmmo;
		chkNoHUD.value          = GlobalNetwork.isNoHUD;
		chkNoDamage.value 		= GlobalNetwork.isNoDamage;
		chkUnlimitedCannon.value = GlobalNetwork.isUnlimitedCannon;
	}
	
	void btnContinue()
	{
		pnlLoading.SetActive(true);
		
		Application.LoadLevel("aircrafts");
	}
	
	void btnBack()
	{
		pnlLoading.SetActive(true);
		
		Application.LoadLevel("online");
	}
	
	void OnDestroy()
	{
		// Runs when the scene unloads, so any exit copies the controls back; the player count is
		// already in GlobalNetwork.
		GlobalNetwork.NetworkCode   	= txtNetworkCode.value;		
		
		GlobalNetwork.isAllowCollisions  	= chkPlayerCollision.value;
		GlobalNetwork.isAllowFriendlyFires 	= chkFriendlyFires.value;
		GlobalNetwork.isUnlimitedFuel    	= chkUnlimitedFuel.value;
    	GlobalNetwork.isUnlimitedAmmo    	= chkUnlimitedAmmo.value;
		GlobalNetwork.isNoHUD			 	= chkNoHUD.value;
		GlobalNetwork.isNoDamage   		 	= chkNoDamage.value;
		GlobalNetwork.isUnlimitedCannon	 	= chkUnlimitedCannon.value;
		
		if (Global.onlineMode == Global.OnlineMode.Unlimited)
		{
			GlobalNetwork.SaveSettings();	
		}
	}
	
	void btnPlus()
	{
		GlobalNetwork.MaxPlayersPerRoom++;
		// Clamped to the high limit: with a limit of 8, another plus keeps 8.
		if (GlobalNetwork.MaxPlayersPerRoom > GlobalNetwork.MaxPlayersPerRoom_high_limit)
		{
			GlobalNetwork.MaxPlayersPerRoom = GlobalNetwork.MaxPlayersPerRoom_high_limit;
		}
		
		lblMaxPlayer.text = GlobalNetwork.MaxPlayersPerRoom.ToString();
	}
	
	void btnMinus()
	{
		GlobalNetwork.MaxPlayersPerRoom--;
		if (GlobalNetwork.MaxPlayersPerRoom < GlobalNetwork.MaxPlayersPerRoom_low_limit)
		{
			GlobalNetwork.MaxPlayersPerRoom = GlobalNetwork.MaxPlayersPerRoom_low_limit;
		}
		
		lblMaxPlayer.text = GlobalNetwork.MaxPlayersPerRoom.ToString();
	}
}
