/*
 * Keeps the lens flare enabled exactly while scene fog is on.
 */
using UnityEngine;

public class FlareRenderOnFog : MonoBehaviour {
	public LensFlare lensFlare;
	
	void Update () {
		
		if (RenderSettings.fog == true) {
			lensFlare.enabled = true;
		}
		else
		{
			lensFlare.enabled = false;
		}
	}
}
