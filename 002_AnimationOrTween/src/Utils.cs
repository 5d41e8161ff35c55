/*
 * Holds static key strings and connection messages, plus helpers that open addresses, wire or
 * release tagged GUI buttons, draw outlined labels and compute a signed angle. The only other
 * state is outLineFactor, the outline offset.
 */
using UnityEngine;

public class Utils 
{
	static float outLineFactor = 1f;
	
	/// <summary>
	/// Each key's value equals its field name. The fields are not readonly, so any code can
	/// reassign them.
	/// </summary>
	public static string keyBanFromRoomName = "keyBanFromRoomName";
	public static string keyUserActivationCode = "keyUserActivationCode";
	public static string keyRequireSerialKey = "keyRequireSerialKey";
	
	public static string keyMissionLock = "keyMissionLock_";
	public static string keyAircraftLock = "keyAircraftLock_";
	public static string keyPrevMissionSelectIndex = "keyPrevMissionSelectIndex";
	public static string keyPrevSceneName = "keyPrevSceneName";
	public static string keyMissionIndex = "keyMissionIndex";
	
	public static string keyLocationName = "keyLocationName";
	public static string keyCompetitionMode = "keyCompetitionMode";
	public static string keyEnableRobotMode = "keyEnableRobotMode";
	public static string keyRequestInstructor = "keyRequestInstructor";
	public static string keyReturnMessage = "keyReturnMessage";
	
	public static string keySkipSplash = "keySkipSplash";
	
	public static string keyPlayerName = "keyPlayerName";
	public static string keyLastJoinedPlayer = "keyLastJoinedPlayer";
	
	public static string BGMusicPosition = "BGMusicPosition";
		
	public static string keyTextureResolution = "keyTextureResolution";
	public static string keyCameraShakingEffect = "keyCameraShakingEffect";
	public static string keySuperCloseMaxDistance = "keySuperCloseMaxDistance";
	public static string keyVeryCloseMaxDistance = "keyVeryCloseMaxDistance";
	public static string keyCloseMaxDistance = "keyCloseMaxDistance";
	public static string keyMiddleMaxDistance = "keyMiddleMaxDistance";
	public static string keyFarMaxDistance = "keyFarMaxDistance";
	public static string keyBackgroundMaxDistance = "keyBackgroundMaxDistance";
	public static string keyThermalVisualDistance = "keyThermalVisualDistance";
	public static string keyDrawCloud = "keyDrawCloud";
	public static string keyDrawBlobShadow = "keyDrawBlobShadow";
	public static string keyDrawDust = "keyDrawDust";
	public static string keyEnableHeadNod = "keyEnableHeadNod";
	public static string keyFireRateSlowFactor = "keyFireRateSlowFactor";
	
	public static string keyViewPanXSense = "keyViewPanXSense";
	public static string keyViewPanYSense = "keyViewPanYSense";
	public static string keyViewPanZoomSense = "keyViewPanZoomSense";
	public static string keyViewDefaultFOV = "keyViewDefaultFOV";
	
	public static string keyTerrainLOD0MaxDistance = "keyTerrainLOD0MaxDistance";
	public static string keyTerrainLOD1MaxDistance = "keyTerrainLOD1MaxDistance";
	public static string keyTerrainLOD2MaxDistance = "keyTerrainLOD2MaxDistance";
	public static string keyTerrainLOD3MaxDistance = "keyTerrainLOD3MaxDistance";
	public static string keyCloudMaxDistance = "keyCloudMaxDistance";
	
	// message for network connection error //
	public static string msgFailedToConnect = "Failed to connect.\nCheck your internet connection!";
	public static string msgFailedToJoinGame = "Failed to join game.\nCheck your internet connection!";
	public static string msgFailedToCreateGame = "Failed to create game.\nCheck your internet connection!";
	public static string msgConnectionFailed = "Internet connection failed.\nGame disconnected!";
	public static string msgFailedToObtainClearance = "Unable to obtain clearance.\nPlease retry.";
	
	/// <summary>
	/// Each opener passes a GlobalDist address to Application.OpenURL.
	/// </summary>
	public static void OpenCustomerSupport()
	{
		Application.OpenURL(GlobalDist.CustomerSupportURL);
	}
	
	public static void OpenWebSite()
	{
		Application.OpenURL(GlobalDist.WebsiteURL);
	}	
	
	public static void OpenFacebookPage()
	{
		Application.OpenURL(GlobalDist.FaceBookPageURL);	
	}
	
	public static void OpenAppStoreURL_FULL()
	{
		Application.OpenURL(GlobalDist.AppStore_FULL_URL);
	}
	
	public static void OpenAppStoreURL()
	{
		Application.OpenURL(GlobalDist.AppStore_URL);
	}
	
	public static void AssignGUIbutton(string buttonTag, GameObject eventTarget)
	{
		// The lookups are used unchecked, so a missing tagged object or TouchReceiver throws a
		// NullReferenceException here; ReleaseGUIbutton below tolerates a missing object.
		TouchReceiver button = GameObject.FindGameObjectWithTag(buttonTag).GetComponent<TouchReceiver>();
		button.touchEventTarget = eventTarget;
		button.GetComponent<Renderer>().enabled = true;
	}
	
	public static void ReleaseGUIbutton(string buttonTag)
	{
		GameObject GUIButtonGameObject = GameObject.FindGameObjectWithTag(buttonTag);
		if(GUIButtonGameObject)
		{
			TouchReceiver button = GUIButtonGameObject.GetComponent<TouchReceiver>();
			button.touchEventTarget = null;
			button.GetComponent<Renderer>().enabled = false;
		}
							
	}

	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		 
		// GUIStyle is a class, so backupStyle is the same object, and the caller's style keeps
		// inColor as its normal text colour after the call.
		GUIStyle backupStyle = style;
			style.normal.textColor = outColor;
		// Draws four copies in outColor, offset by outLineFactor left, right, up and down, then
		// the text in inColor at the original position.
		position.x -= 1 * outLineFactor;
		GUI.Label(position, text, style);
		position.x += 2* outLineFactor;
		GUI.Label(position, text, style);
		position.x -= 1* outLineFactor;
		position.y -= 1* outLineFactor;
		GUI.Label(position, text, style);
		position.y += 2* outLineFactor;
		GUI.Label(position, text, style);
		position.y -= 1* outLineFactor;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backupStyle;

	}
	
	/// <summary>
	/// Returns Vector3.Angle, 0 to 180, negated when the turn from fwd to targetDir runs against
	/// upDir. With fwd (0,0,1) and up (0,1,0), targetDir (1,0,0) gives +90 and (-1,0,0) gives -90.
	/// </summary>
	public static float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir)
	{
		float ang = Vector3.Angle(fwd, targetDir);
		float sign = AngleDir(fwd, targetDir, upDir);
		if (sign == -1)
		{			
			return -(ang);
		}
		return ang;
	}
	
	private static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
	    // The sign comes from the cross product's component along up. It is 0 when the vectors are
	    // parallel or the cross is perpendicular to up, and ContAngle then leaves the angle
	    // positive.
	    Vector3 perp = Vector3.Cross(fwd, targetDir);
	    float dir = Vector3.Dot(perp, up);
	 
	    if (dir > 0f)
		{
	        return 1f;
	    }
		else if (dir < 0f)
		{
	        return -1f;
	    }
		else
		{
	        return 0f;
	    }
	}

}
