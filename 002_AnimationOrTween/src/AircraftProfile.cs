/*
 * Holds an aircraft's descriptive data and decides whether the aircraft is owned. Ownership is
 * keyed on prefab_Name plus "_IAP_Purchased", passed through GlobalSecurity.StringEnc. The
 * instance and static methods build that same key, so either one can mark or test the same
 * aircraft.
 */
using UnityEngine;

public class AircraftProfile : MonoBehaviour {
    public GlobalDist.GameDistribution nativeDistribution;
    public enum AcfType
	{
		heli,
		prop,
		fighter,
		heavy,
		bomber
	}

	public AcfType acfType;

	public enum Availability
	{
		FullVersionOnly,
		FaceBookLike,
		PutRating,
		Free
	}

	public Availability availability;

	public string prefab_Name = "heli_H-19_player";
	public string IAP_prodID = "F4D";
	public string title = "blah";
	public string history = "blah";
	public string armament = "blank";
	public string performance = "blank";
	public bool locked = true;
	public int maxLoadOutConfig = 1;
	public int mySide = 1;
	public int loadOutConfigID = 0;
	public int freeLoadoutID = 0;
	public int onlineSurvivalLoadoutID = 0;

	public string upgradeSceneName = string.Empty;

	public bool isOwned(){
		Debug.Log(GlobalSecurity.StringEnc(prefab_Name+"_IAP_Purchased"));
		// Counts as owned if the purchase key exists, whatever value it holds, or
		// GlobalDB.checkFreeItem accepts the prefab, or the game runs in FULL mode, where every
		// aircraft counts as owned.
		if(PlayerPrefs.HasKey(GlobalSecurity.StringEnc(prefab_Name+"_IAP_Purchased"))||GlobalDB.checkFreeItem(prefab_Name)||Global.gameMode == Global.GameMode.FULL)
		{
			return true;
		}else
		{
			return false;
		}
	}

	public void MarkItemAsOwned()
	{
		PlayerPrefs.SetInt(GlobalSecurity.StringEnc(prefab_Name+"_IAP_Purchased"),1);
	}

	public static void MarkItemAsOwned(string _prefabName)
	{
		PlayerPrefs.SetInt(GlobalSecurity.StringEnc(_prefabName+"_IAP_Purchased"),1);

	}

	public static bool isOwned(string _prefabName){
		if(PlayerPrefs.HasKey(GlobalSecurity.StringEnc(_prefabName+"_IAP_Purchased"))||GlobalDB.checkFreeItem(_prefabName)||Global.gameMode == Global.GameMode.FULL)
		{
			return true;
		}else
		{
			return false;
		}
	}

}
