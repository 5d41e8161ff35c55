/*
 * Back returns the camera to position 1; the download tap opens the full-version store page.
 */
using UnityEngine;

public class promotionManager : MonoBehaviour {
	public CameraMover			camMover;
	
	
	private void TouchTap(string source)
	{
		switch(source)
		{
		case "tapBack":
			camMover.SetCurrentPos(1);
			break;
		case "tapDownloadFullVersion":
			Application.OpenURL("https://store.example/app/full-version");
			break;
		}
	}
	
	
}
