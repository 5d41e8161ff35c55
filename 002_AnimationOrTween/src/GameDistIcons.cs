/*
 * Works like GameDistAppStoreURL but matches only distribution and game mode, ignoring platform;
 * the matching component sends its app name and icons upward on ApplyDistribution.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameDistIcons : MonoBehaviour {
	
	public GameModeManager			gameModeManager;
	
	public GlobalDist.GameDistribution gameDist;
	
	public Texture2D[] AppIcons;
	public string AppName;
	
	public Global.GameMode gameMode = Global.GameMode.FULL;
	
	void ApplyDistribution () {
		if(GlobalDist.gameDist == gameDist &&
				Global.gameMode == gameMode)
		{
			
			SendMessageUpwards("SetAppName", AppName);
			SendMessageUpwards("SetAppIcons", AppIcons);
		}
	}
}
