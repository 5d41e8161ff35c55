/*
 * Hides the child HUDs on Awake. HUDInitiate shows them again, then destroys this object if it
 * belongs to another player side or if HUDs are turned off.
 */
using UnityEngine;

public class GameSideInitial : MonoBehaviour {
	
	public int		mySide	= 1;
	public bool		isDestroyIfNoHUD = true;
	
	
	void Awake () {
		gameObject.BroadcastMessage("DisableHUDs");
	}
	
	void HUDInitiate () {
		gameObject.BroadcastMessage("EnableHUDs");
		
		if(Global.playerSide != mySide)
		{
			Destroy(gameObject);
		}
		
		if(isDestroyIfNoHUD && GlobalNetwork.isNoHUD)
		{
			Destroy(gameObject);
		}
	}
}
