/*
 * Keeps multiplayer room options and match-rule flags as statics shared by the whole game, and
 * stores some of them in PlayerPrefs. Booleans are written as the integers 1 or 0 and read back as
 * true only when the stored value is exactly 1, so a missing key gives false. LoadSettings treats
 * the MaxPlayersPerRoom key as the sign of a saved set; otherwise it calls LoadDefault, which
 * changes memory only.
 */
using UnityEngine;

public class GlobalNetwork : MonoBehaviour
{
	public static bool isPrivateGame;
	public static int sendRate=10;
    public static int sendRateOnSerialize=5;
	/// <summary>
	/// Nothing in this class clamps MaxPlayersPerRoom to these limits, so a stored room size is
	/// read back as it was written.
	/// </summary>
	public static int MaxPlayersPerRoom_high_limit=10;
	public static int MaxPlayersPerRoom_low_limit=2;		//affect survival, since it could make it unplayable
	public static int MaxPlayersPerRoom=6;
	public static int MaxPlayersPerRoom_survival=6;
	public static int MinPlayersPerRoom_survival = 2;
	public static int SURVIVAL_room_waiting_time = 30;
	public static string NetworkCode = "private";
    public static bool isPublicSelected=true;
	public static bool isAllowCollisions;
	public static bool isAllowFriendlyFires;
	public static bool isUnlimitedFuel;
	public static bool isUnlimitedAmmo;
	public static bool isUnlimitedCannon;
	public static bool isNoDamage;
	public static bool isNoHUD;
	public static bool isNoBlackOut;
	public static bool isNoTargetView;
	public static bool isNoOutsideView;
	public static bool isNoDamageIndicator;
	public static bool isNoFuelDisplay;
	
	/// <summary>
	/// Persists room size, network code and eight flags. isNoBlackOut, isNoTargetView,
	/// isNoOutsideView, isNoDamageIndicator and isNoFuelDisplay are not written, so they keep their
	/// values only for the session.
	/// </summary>
	public static void SaveSettings()
	{
		PlayerPrefs.SetInt("MaxPlayersPerRoom",MaxPlayersPerRoom);
		PlayerPrefs.SetString("NetworkCode",NetworkCode);
		
		if(isAllowCollisions)
			PlayerPrefs.SetInt("isAllowCollisions",1);
		else
			PlayerPrefs.SetInt("isAllowCollisions",0);
		
		if(isAllowFriendlyFires)
			PlayerPrefs.SetInt("isAllowFriendlyFires",1);
		else
			PlayerPrefs.SetInt("isAllowFriendlyFires",0);
		
		if(isUnlimitedFuel)
			PlayerPrefs.SetInt("isUnlimitedFuel",1);
		else
			PlayerPrefs.SetInt("isUnlimitedFuel",0);
		
		if(isUnlimitedAmmo)
			PlayerPrefs.SetInt("isUnlimitedAmmo",1);
		else
			PlayerPrefs.SetInt("isUnlimitedAmmo",0);
		
		if(isUnlimitedCannon)
			PlayerPrefs.SetInt("isUnlimitedCannon",1);
		else
			PlayerPrefs.SetInt("isUnlimitedCannon",0);
		
		if(isNoDamage)
			PlayerPrefs.SetInt("isNoDamage",1);
		else
			PlayerPrefs.SetInt("isNoDamage",0);
		
		if(isNoHUD)
			PlayerPrefs.SetInt("isNoHUD",1);
		else
			PlayerPrefs.SetInt("isNoHUD",0);
		
		if(isPublicSelected)
			PlayerPrefs.SetInt("isPublicSelected",1);
		else
			PlayerPrefs.SetInt("isPublicSelected",0);
		
	}
	/// <summary>
	/// Every field is read under this single key check, so if another key is absent it reads as 0
	/// or an empty string instead of its default.
	/// </summary>
	public static void LoadSettings()
	{
		if(PlayerPrefs.HasKey("MaxPlayersPerRoom"))
		{
		NetworkCode = PlayerPrefs.GetString("NetworkCode");
		MaxPlayersPerRoom = PlayerPrefs.GetInt("MaxPlayersPerRoom");
		
		if(PlayerPrefs.GetInt("isAllowCollisions")==1)
			isAllowCollisions=true;
		else
			isAllowCollisions=false;
		if(PlayerPrefs.GetInt("isAllowFriendlyFires")==1)
			isAllowFriendlyFires=true;
		else
			isAllowFriendlyFires=false;
	
		if(PlayerPrefs.GetInt("isUnlimitedFuel")==1)
			isUnlimitedFuel=true;
		else
			isUnlimitedFuel=false;
		if(PlayerPrefs.GetInt("isUnlimitedAmmo")==1)
			isUnlimitedAmmo=true;
		else
			isUnlimitedAmmo=false;
		if(PlayerPrefs.GetInt("isUnlimitedCannon")==1)
			isUnlimitedCannon=true;
		else
			isUnlimitedCannon=false;
		if(PlayerPrefs.GetInt("isNoDamage")==1)
			isNoDamage=true;
		else
			isNoDamage=false;
		if(PlayerPrefs.GetInt("isNoHUD")==1)
			isNoHUD=true;
		else
			isNoHUD=false;
		
		if(PlayerPrefs.GetInt("isPublicSelected")==1)
			isPublicSelected=true;
		else
			isPublicSelected=false;
		}
		else
		{
			LoadDefault();
		}
	}
	/// <summary>
	/// Sets the room size to 5, while the field initializer gives 6, so the value before any load
	/// differs from the default loaded here.
	/// </summary>
	public static void LoadDefault()
	{
		MaxPlayersPerRoom=5;
		NetworkCode = "private";
		
		isAllowCollisions=true;
		isAllowFriendlyFires=true;
		isUnlimitedFuel=false;
		isUnlimitedAmmo=false;
		isUnlimitedCannon=false;
		isNoDamage=false;
		isNoHUD=false;
		
		isPublicSelected=true;
	}
	
	

}
