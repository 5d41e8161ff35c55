/*
 * Holds store identifiers for one distribution, platform and game mode. When
 * GameDistributionManager broadcasts ApplyDistribution, only the component matching all three
 * current globals sends its values up to GameModeManager.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameDistAppStoreURL : MonoBehaviour {
	
	public GlobalDist.GameDistribution gameDist;
	public GlobalDist.PlatformDistribution platDist;
	
	public Global.GameMode gameMode = Global.GameMode.FULL;
	
	public string APPSTORE_BUNDLE_ID;
	public string APPSTORE_URL;
	public string APPSTORE_FULL_URL;
	
	void ApplyDistribution () {
		if(GlobalDist.gameDist == gameDist &&
			GlobalDist.platDist == platDist &&
				Global.gameMode == gameMode)
		{
			SendMessageUpwards("SetAppStore_BUNDLE_ID", APPSTORE_BUNDLE_ID);
			SendMessageUpwards("SetAppStore_FULL_URL", APPSTORE_FULL_URL);
			SendMessageUpwards("SetAppStoreURL", APPSTORE_URL);
		}
	}
}
