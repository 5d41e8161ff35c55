/*
 * Everyplay options, each stored in PlayerPrefs as an int under a key matching its field name.
 */
using UnityEngine;

public class GlobalEveryplay : MonoBehaviour {
	
	public static int isDontRecordHUD		= 0;
	
	public static int isAutoStartRecorder;
	public static int isAutoStartFacecam;
	
	
	public static void SaveSettings () {
		PlayerPrefs.SetInt("isDontRecordHUD", isDontRecordHUD);
		PlayerPrefs.SetInt("isAutoStartRecorder", isAutoStartRecorder);
		PlayerPrefs.SetInt("isAutoStartFacecam", isAutoStartFacecam);
	}
	
	public static void LoadSettings () {
		// Only the isDontRecordHUD key is checked. SaveSettings writes all three keys together, so
		// its presence stands for all of them; without it every option falls back to 0.
		if(PlayerPrefs.HasKey("isDontRecordHUD"))
		{
			isDontRecordHUD = PlayerPrefs.GetInt("isDontRecordHUD");
			isAutoStartRecorder = PlayerPrefs.GetInt("isAutoStartRecorder");
			isAutoStartFacecam = PlayerPrefs.GetInt("isAutoStartFacecam");
		}
		else
		{
			LoadDefault();
		}
	}
	public static void LoadDefault () {
		isDontRecordHUD = 0;
		isAutoStartRecorder = 0;
		isAutoStartFacecam = 0;
	}
}
