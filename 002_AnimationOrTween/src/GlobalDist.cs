/*
 * Static distribution state: enums for title, distribution and platform, the current choices set
 * by GameDistributionManager, store URLs written by GameModeManager, and fixed social and support
 * links.
 */
using UnityEngine;

public class GlobalDist  : MonoBehaviour {
	
    public enum GameTitle { VIETNAM, KOREA }
    
    public enum GameDistribution { USAF, VPAF, USN, STRIKE, KOREA }
	
	public enum PlatformDistribution { IOS, AMA, GOO, MAC_STORE }

	public static GameDistribution gameDist;
	public static PlatformDistribution platDist;
	
	public static string AppStore_URL;
	public static string AppStore_FULL_URL;
	
	public static string FaceBookPageURL 		= "https://www.facebook.com/examplegamepage";
	public static string FaceBookAppURL 		= "fb://profile/YOUR_FACEBOOK_PROFILE_ID";
	public static string WebsiteURL 			= "http://www.game.example";
	public static string CustomerSupportURL 	= "http://game.example/customer-support/";
		
}
