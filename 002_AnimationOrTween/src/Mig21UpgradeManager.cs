/*
 * Drives an upgrade screen whose purchase buttons are named after product IDs. A tap leads to back
 * navigation, a purchase restore or a purchase broadcast. A completed purchase stores a per-device
 * key and refreshes which buttons or installed texts are shown.
 */
using UnityEngine;

public class Mig21UpgradeManager : MonoBehaviour {

	public GameObject[] productPurchaseButtons;
	public GameObject[] productInstalledTexts;

	void Start () {
		PurchaseCheck();
	}
	
	void TouchTap(string name)
	{
		// Any name other than the two fixed ones is treated as a product ID.
		switch(name){
		case "tapBack":
			Application.LoadLevel("aircrafts");
			break;
		case "tapRestorePurchase":
			BroadcastMessage ("RestorePurchase");
			break;
		default:
			BroadcastMessage("PurchaseProduct",name);
			break;
		}
	}

	void PurchaseCompleted(string prodID)
	{
		PlayerPrefs.SetString(GlobalSecurity.StringEnc(SystemInfo.deviceUniqueIdentifier + prodID),GlobalSecurity.StringEnc("owned"));
		PurchaseCheck();
	}				
	
	void PurchaseCheck()
	{
		for (int i=0; i<productPurchaseButtons.Length; i++)
		{
			string g = productPurchaseButtons[i].name;
			BroadcastMessage("RequestProductData",g);
			// Only the presence of the key matters, and productInstalledTexts must match
			// productPurchaseButtons index for index.
			if (PlayerPrefs.HasKey(GlobalSecurity.StringEnc(SystemInfo.deviceUniqueIdentifier+g)))
			{
				//active the installed texts
				productPurchaseButtons[i].SetActive(false);
				productInstalledTexts[i].SetActive(true);
			}else{
				//active the button
				productPurchaseButtons[i].SetActive(true);
				productInstalledTexts[i].SetActive(false);
			}
		}
	}
	
	public static bool checkOwner(string prodID)
	{
		//check if player pref set
		if (PlayerPrefs.HasKey (GlobalSecurity.StringEnc (SystemInfo.deviceUniqueIdentifier + prodID))) {
			return true;
		} else {
			return false;
		}
	}
	

}
