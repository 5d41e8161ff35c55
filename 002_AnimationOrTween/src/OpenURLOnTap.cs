/*
 * Opens the configured URL when a tap from the named button arrives and the running platform
 * distribution matches this component's setting.
 */
using UnityEngine;

public class OpenURLOnTap : MonoBehaviour
{
	public GlobalDist.PlatformDistribution platform;
	public string buttonName;
	public string URL;
	
	void TouchTap(string source)
	{
		if(source==buttonName && GlobalDist.platDist==platform)
		{
			Debug.Log("hi"+Time.time);
			Application.OpenURL(URL);
		}
	}
}
