/*
 * Registers or checks purchased content for this device through a web service and unlocks aircraft
 * to match. In FREE mode Start broadcasts an ownership check for each of five products; otherwise
 * it broadcasts a registration for the current distribution. A check unlocks a product only when
 * the response contains the device- and product-specific token from CryptedYes; UnlockProduct then
 * marks that product's aircraft as owned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;			// Reference RestClient dll

public class OwnershipManager : MonoBehaviour {
	
	string DB_url="http://deviceregister.example/";
	
	static	Dictionary<string, int>   er;
	
	void Start()
	{
		if(Global.gameMode==Global.GameMode.FREE)
		{
			BroadcastMessage("checkOwnerShip",GlobalDist.GameDistribution.KOREA.ToString());
			BroadcastMessage("checkOwnerShip",GlobalDist.GameDistribution.STRIKE.ToString());
			BroadcastMessage("checkOwnerShip",GlobalDist.GameDistribution.USAF.ToString());
			BroadcastMessage("checkOwnerShip",GlobalDist.GameDistribution.USN.ToString());
			BroadcastMessage("checkOwnerShip",GlobalDist.GameDistribution.VPAF.ToString());
		}
		else
		{
			BroadcastMessage("registerDevice",GlobalDist.gameDist.ToString());
		}
		
	}
	
	/// <summary>
	/// Unknown product names fall through the switch and unlock nothing.
	/// </summary>
	void UnlockProduct(string product)
	{
		switch(product)
		{
		case "USAF":
			AircraftProfile.MarkItemAsOwned("jet_F100D_player");
			AircraftProfile.MarkItemAsOwned("jet_F-4D_USAF_player");
			
			AircraftProfile.MarkItemAsOwned("heli_UH-1B_player");
			AircraftProfile.MarkItemAsOwned("heli_AH-1G_player");
			break;
		
		case "VPAF":
			AircraftProfile.MarkItemAsOwned("jet_MIG21_player");
			AircraftProfile.MarkItemAsOwned("jet_MIG21M_player");
			break;
		
		case "USN":
			AircraftProfile.MarkItemAsOwned("jet_A4E_NAVY_player");
			AircraftProfile.MarkItemAsOwned("jet_F-4B_NAVY_player");
			break;
		
		case "STRIKE":
			AircraftProfile.MarkItemAsOwned("bomber_F-105D_player");
			AircraftProfile.MarkItemAsOwned("jet_F5E_player");
			AircraftProfile.MarkItemAsOwned("bomber_F-111A_player");
			break;
		
		case "KOREA":
			AircraftProfile.MarkItemAsOwned("jet_F-86F_player");
			AircraftProfile.MarkItemAsOwned("jet_Mig-15bis_player");
			break;
		}
		
	}
	
	
	
	IEnumerator registerDevice(string product)
	{
		
	
		// The device ID and the active token are sent as double-MD5 hex strings and not as the raw
		// identifier.
		WWW www = new WWW(DB_url+"RegisterDevice.php?deviceID="+CryptedDeviceID()+"&product="+product+"&active="+CryptedYes(product));
		yield return www;
		Debug.Log(DB_url+"RegisterDevice.php?deviceID="+CryptedDeviceID()+"&product="+product);
		Debug.Log("WWW response: "+www.text);	//ok
		
	}
	
	IEnumerator checkOwnerShip(string product)
	{
		WWW www = new WWW(DB_url+"CheckDevice.php?deviceID="+CryptedDeviceID()+"&product="+product);
		yield return www;
		Debug.Log(DB_url+"CheckDevice.php?deviceID="+CryptedDeviceID()+"&product="+product);
		Debug.Log("WWW response: "+www.text);

		// Contains is a substring test, so any response that includes the 32-character token
		// counts as ownership.
		if(www.text.Contains(CryptedYes(product)))
		{
			BroadcastMessage("UnlockProduct",product);
			Debug.Log("Player own "+product);
		}
	}
	
	/// <summary>
	/// The token differs per product and per device, so a token for USN does not match a KOREA
	/// check.
	/// </summary>
	string CryptedYes(string product)
	{
		return GlobalSecurity.StringEnc(SystemInfo.deviceUniqueIdentifier+"_yes"+product);
	}
	
	string CryptedDeviceID()
	{
		return GlobalSecurity.StringEnc(SystemInfo.deviceUniqueIdentifier+"_"+SystemInfo.deviceModel);
	}
	
}
