/*
 * Holds input sensitivities and flight options as static fields shared across the game, and saves
 * the seven stick, throttle and head-look sensitivities to PlayerPrefs. LoadSettings reads them
 * back only when the versioned elevator key exists. Otherwise it applies both default groups in
 * memory without writing anything, so a later SaveSettings call is needed to store them. The other
 * statics are neither saved nor loaded here.
 */
using UnityEngine;

public class GlobalInput : MonoBehaviour
{
	public static bool easyFlightModel=false;
	public static float soundInsideDuct=0.05f;
	public static bool isCanopyOpen=true;
	
	public static float	heliStabConstant=1;
	public static float	jetEngineStartTimeFactor=1;
	
	public static float accelInputSense = 3;
	public static float gyroInputSense = -0.025f;
	public static float inputAilSense = 1;
	public static float inputEleSense = 1;
	public static float inputRudSense = 1;
	public static float inputThrottleSense = 1;
	
	public static float inputHeadYawSense = 1;
	public static float inputHeadPitchSense = 1;
	public static float inputLookZoomSense = 1;
	
	/// <summary>
	/// Only the elevator key carries this suffix, as "inputEleSense6". LoadSettings tests that key
	/// alone, so changing version makes every older save fall back to defaults even though the
	/// unversioned keys are still present.
	/// </summary>
	public static string version="6";
	public static void SaveSettings()
	{
		Debug.Log("Save Input Settings");
		
		PlayerPrefs.SetFloat("inputAilSense",inputAilSense);
		PlayerPrefs.SetFloat("inputEleSense"+version,inputEleSense);
		PlayerPrefs.SetFloat("inputRudSense",inputRudSense);
		PlayerPrefs.SetFloat("inputThrottleSense",inputThrottleSense);
		
		PlayerPrefs.SetFloat("inputHeadYawSense",inputHeadYawSense);
		PlayerPrefs.SetFloat("inputHeadPitchSense",inputHeadPitchSense);
		PlayerPrefs.SetFloat("inputLookZoomSense",inputLookZoomSense);
	}
	public static void LoadSettings()
	{
		Debug.Log("Load Input Settings");
		
		if(PlayerPrefs.HasKey("inputEleSense"+version) )
		{
			inputAilSense = PlayerPrefs.GetFloat("inputAilSense");
			inputEleSense = PlayerPrefs.GetFloat("inputEleSense"+version);
			inputRudSense = PlayerPrefs.GetFloat("inputRudSense");
			inputThrottleSense = PlayerPrefs.GetFloat("inputThrottleSense");
			
			inputHeadYawSense = PlayerPrefs.GetFloat("inputHeadYawSense");
			inputHeadPitchSense = PlayerPrefs.GetFloat("inputHeadPitchSense");
			inputLookZoomSense = PlayerPrefs.GetFloat("inputLookZoomSense");
		}
		else
		{
			LoadDefault1();
			LoadDefault2();
		}
		 
	}

	/// <summary>
	/// Resets only the flight-control sensitivities and leaves head-look values to LoadDefault2, so
	/// both must be called for a full reset.
	/// </summary>
	public static void LoadDefault1()
	{
		Debug.Log("Load Default Settings #1");
		
		inputAilSense = 1;
		inputEleSense = 1.25f;  // new stick too sensitive
		
		inputRudSense = 1;
		inputThrottleSense = 1;
	}

	public static void LoadDefault2()
	{
		Debug.Log("Load Default Settings #2");
		
		inputHeadYawSense = 1;
		inputHeadPitchSense = 1;
		inputLookZoomSense = 1;
	}
}
