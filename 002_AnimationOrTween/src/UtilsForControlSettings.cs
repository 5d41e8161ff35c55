/*
 * Reads and writes control sensitivity and inversion settings in PlayerPrefs under the static key
 * strings. When a key is missing, each getter stores its default, so later reads return that
 * value.
 */
using UnityEngine;

public class UtilsForControlSettings : MonoBehaviour 
{
	public static string keyLookPitchInvert = "keyLookPitchInvert";
	public static string keyLookYawInvert = "keyLookYawInvert";
	public static string keyLookPitchSens = "keyLookPitchSens";
	public static string keyLookYawSens = "keyLookYawSens";
	
	public static string keyRollSens = "keyRollSens";
	public static string keyPitchSens = "keyPitchSens";
	public static string keyYawSens = "keyYawSens";
	public static string keyThrottleSens = "keyThrottleSens";
	
	public static string keyRollInvert = "keyRollInvert";
	public static string keyPitchInvert = "keyPitchInvert";
	public static string keyYawInvert = "keyYawInvert";
	public static string keyThrottleInvert = "keyThrottleInvert";
	
	public static float getSense(string key, float defaultVal)
	{
		if(PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetFloat(key);
		}
		else
		{
			PlayerPrefs.SetFloat(key,defaultVal);
			return defaultVal;	
		}
	}
	
	public static void setSense(string key, float sense)
	{
		PlayerPrefs.SetFloat(key,sense);	
	}
	
	// retrieve invert value //
	public static bool getInvert(string key, bool defaultVal)
	{
		
		if(PlayerPrefs.HasKey(key))
		{
			// Inversion is stored as int 1 or 0, and any other stored value reads as false.
			if(PlayerPrefs.GetInt(key)==1)
				return true;
			else
				return false;
		}
		else
		{
			if(defaultVal)
				PlayerPrefs.SetInt(key,1);
			else
				PlayerPrefs.SetInt(key,0);
			return defaultVal;	
		
		}
			
	}
	
	public static void setInvert(string key, bool val)
	{
		if(val)
			PlayerPrefs.SetInt(key,1);
		else
			PlayerPrefs.SetInt(key,0);
	}
	
	
}
