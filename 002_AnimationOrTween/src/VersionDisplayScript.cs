/*
 * Draws the game version each GUI pass in a 30 by 30 box set 35 pixels from the right edge and 15
 * from the bottom.
 */
using UnityEngine;

public class VersionDisplayScript : MonoBehaviour {

	public	GUIStyle	textStyle;

	void OnGUI(){
		GUI.Label(new Rect(Screen.width-35,Screen.height-15,30,30),Global.gameVersion.ToString(), textStyle);
	}
}
