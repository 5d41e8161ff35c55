/*
 * Shows a message stored in player preferences under a shared key once, for five seconds; with no
 * stored message the text is cleared and hidden.
 */
using UnityEngine;
using System.Collections;

public class ReturnMessageManager : MonoBehaviour {
	public TextMesh returnMessage;
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.HasKey(Utils.keyReturnMessage)){
			string s = PlayerPrefs.GetString(Utils.keyReturnMessage);
			// The key is deleted before the message is shown, so it appears on one load only.
			PlayerPrefs.DeleteKey(Utils.keyReturnMessage);
		 	BroadcastMessage("ShowReturnMessage",s);
		}else{
		 	returnMessage.text = string.Empty;
		 	returnMessage.gameObject.SetActive(false);
		}
	}
	
	IEnumerator ShowReturnMessage(string msg){
		returnMessage.text = msg;
		returnMessage.gameObject.SetActive(true);
 		yield return new WaitForSeconds(5);
	 	returnMessage.text = string.Empty;
	 	returnMessage.gameObject.SetActive(false);
	}
	
}
