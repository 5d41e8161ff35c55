/*
 * A back tap moves the camera to position 1; other taps are ignored.
 */
using UnityEngine;

public class readmeManager : MonoBehaviour 
{
	public CameraMover camMover;
	
	void TouchTap(string source)
	{
		switch(source)
		{
			case "tapBack":
				camMover.SetCurrentPos(1);
			break;
		}
	}
}
