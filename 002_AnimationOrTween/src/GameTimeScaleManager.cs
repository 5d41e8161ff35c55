/*
 * On the tapTime tap, doubles Time.timeScale and wraps it back to 1 once it passes 4, giving the
 * cycle 1, 2, 4, 1. It then shows the new factor.
 */
using UnityEngine;
using P31RestKit;

public class GameTimeScaleManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void TouchTap(string source){
		switch(source)
		{
		case "tapTime":
			Time.timeScale = Time.timeScale*2;
			if(Time.timeScale>4.0){
				Time.timeScale = 1.0f;
			}
			
			BroadcastMessage("showText","Time x" + Time.timeScale.ToString());
			break;
		}
	}
}
