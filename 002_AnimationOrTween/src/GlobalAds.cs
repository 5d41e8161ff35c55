/*
 * Static flag, false by default, for showing a full-screen ad.
 */
using UnityEngine;

public class GlobalAds : MonoBehaviour {
	
	public static bool		displayFullScreenAd		= false;
	
}
