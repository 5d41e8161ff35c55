/*
 * On start, consumes the one-shot skip-splash flag by moving the camera to position 1, and shows
 * any stored return message for five seconds. Tapping the background also moves the camera to
 * position 1.
 */
using UnityEngine;
using System.Collections;

public class splashManager : MonoBehaviour 
{
	public CameraMover camMover;
	
	public TextMesh returnMessage;
	
	// Use this for initialization
	void Start () 
	{
		if (PlayerPrefs.HasKey(Utils.keySkipSplash))
		{
			// Deleting the key makes the skip apply only to this start.
			PlayerPrefs.DeleteKey(Utils.keySkipSplash);
			camMover.SetCurrentPos(1);
		}
		
		if (PlayerPrefs.HasKey(Utils.keyReturnMessage))
		{
			string returnMsg = PlayerPrefs.GetString(Utils.keyReturnMessage);
			
			PlayerPrefs.DeleteKey(Utils.keyReturnMessage);
			BroadcastMessage("ShowReturnMessage" , returnMsg);		
		}
		else
		{
			returnMessage.text = string.Empty;	
			returnMessage.gameObject.SetActive(false);
		}
	}
	
	IEnumerator ShowReturnMessage(string msg)
	{
		returnMessage.text = msg;
		returnMessage.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(5.0f);
		
		returnMessage.text = string.Empty;	
		returnMessage.gameObject.SetActive(false);
	}
	
	void TouchTap(string source)
	{
		switch(source)
		{
			case "backGround":
				camMover.SetCurrentPos(1);
			break;
		}
	}
}
