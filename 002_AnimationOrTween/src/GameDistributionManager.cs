/*
 * Copies its inspector settings into the static globals during Awake, so the GameDist components
 * and Global.composeGameVersion can read them afterwards.
 */
using UnityEngine;

public class GameDistributionManager : MonoBehaviour {

	public GlobalDist.GameTitle				gameTitle;
	public GlobalDist.GameDistribution 		gameDist;
	public GlobalDist.PlatformDistribution 	platDist;
	
	public bool apply;
	public Global.GameMode gameMode = Global.GameMode.FULL;
	
	
	public string gameVersion	= "3.3.0" ;
	public int gameBundleVersionCode = 25;
	
	public string companyName	= "Valnelin";

    // Use this for initialization
    void Awake () {
		
		Global.gameTitle = gameTitle;
		GlobalDist.gameDist = gameDist;
		GlobalDist.platDist = platDist;
				
		Global.gameMode = gameMode;
		
		Global.gameVersion = gameVersion;
		Global.gameBundleVersionCode = gameBundleVersionCode;
		// The globals must be set before this broadcast, because each ApplyDistribution receiver
		// compares against them. The broadcast reaches only this object and its children.
		if (apply) BroadcastMessage("ApplyDistribution", SendMessageOptions.DontRequireReceiver);
		
    }
}
