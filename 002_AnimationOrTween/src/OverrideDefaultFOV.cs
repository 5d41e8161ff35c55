using UnityEngine;

public class OverrideDefaultFOV : MonoBehaviour
{
	public string cameraName="cameraAim";
	public float overrideFOV=20;
	public float overrideMaxFOV=100;
	public float overrideMinFOV=20;
	
	void Start()
	{
		// Runs once after 3 s. If the camera or its CameraZoomController is missing then, nothing
		// changes and it does not retry.
		Invoke("overRideFOV",3);
	}
	void overRideFOV()// In case some camera have default FOV different from 60, we override it here
	{
		GameObject myCamObj = GameObject.Find(cameraName);
		if(myCamObj)
		{
			CameraZoomController myCam = myCamObj.GetComponent<CameraZoomController>();
			if(myCam)
			{
				myCam.defaultFOV=overrideFOV;
				myCam.maxFOV=overrideMaxFOV;
				myCam.minFOV=overrideMinFOV;
			}
		}
		
	}
	
}
