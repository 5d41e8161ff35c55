using UnityEngine;

public class GameModeManager : MonoBehaviour
{
	public string		AppName;
	public Texture2D[]	AppIcons;
	
	public string 		AppStore_URL;
	public string 		AppStore_FULL_URL;
	public string		AppStore_BUNDLE_ID;
		
	/// <summary>
	/// Publishes store URLs to GlobalDist; the Set methods receive the GameDist components'
	/// SendMessageUpwards and pass the store URLs on to GlobalDist too.
	/// </summary>
	void Awake ()
	{
		GlobalDist.AppStore_URL = AppStore_URL;
		GlobalDist.AppStore_FULL_URL = AppStore_FULL_URL;
	}

	void SetAppName(string appName){                this.AppName = appName; }
	void SetAppStoreURL(string url){                AppStore_URL = GlobalDist.AppStore_URL = url; }
	void SetAppStore_FULL_URL(string url){          AppStore_FULL_URL = GlobalDist.AppStore_FULL_URL = url; }
	void SetAppStore_BUNDLE_ID(string id){          AppStore_BUNDLE_ID = id; }
	void SetAppIcons(Texture2D[] icons){            AppIcons = icons; }
	
}
