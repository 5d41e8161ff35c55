/*
 * Draws an IMGUI code-entry window over a black cover while displayEnterCode is true. Activate
 * broadcasts OnCodeEntered with the typed text and closes the window; Cancel just closes it.
 */
using UnityEngine;
using System.Collections;

public class purchaseManager : MonoBehaviour 
{
	public Font loResFont;
	
	public GameObject blackCover;
	public TextMesh ReturnMessage;
	
	string serial_code = string.Empty;
	
	bool displayEnterCode;
	
	// Use this for initialization
	void Start () 
	{
		

	}
	
	void OnDestroy()
	{
		// Records this scene's name as the previous one for the next scene.
		Global.PreviousSceneName = Application.loadedLevelName;	
	}
	
	void TouchTap(string source)
	{

	}
	
	IEnumerator OnCodeEntered(string code)
	{
		yield return new WaitForSeconds(0.0f);
	}
	
	void OnGUI()
	{
		if (displayEnterCode)
		{
			blackCover.SetActive(true);
			
			DRAW_windowPlayerName();
		}
		else
		{
			blackCover.SetActive(false);	
		}
	}
		
	void returnToIntro()
	{
		PlayerPrefs.SetInt(Utils.keySkipSplash , 1);
		Application.LoadLevel("intro");
	}
	
	void DRAW_windowPlayerName()
	{
		GUI.skin.font = loResFont;
		
		// The window is 150 by 150 pixels, centred horizontally, with its bottom edge at the
		// vertical centre.
		Rect windowRect = new Rect(Screen.width / 2 - 75, Screen.height / 2 - 150, 150, 150);
        // Register the window.
        windowRect = GUI.Window(0, windowRect, DRAW_windowPlayerName_LOWRES_INSIDE, "Enter Your Code");		
	}
	
	void DRAW_windowPlayerName_LOWRES_INSIDE (int windowID)
	{
		// Input is limited to 11 characters.
		serial_code = GUI.TextField (new Rect (25, 50, 90, 25), serial_code, 11);
		
		if (GUI.Button (new Rect (80, 110, 60, 30), "Activate") )
		{
			BroadcastMessage("OnCodeEntered" , serial_code);
			displayEnterCode = false;
		}
			
		if (GUI.Button (new Rect (10, 110, 60, 30), "Cancel") )
		{
			displayEnterCode = false;
		}
	}

}
