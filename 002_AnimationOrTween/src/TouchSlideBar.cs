/*
 * Keeps val and the handle's x position in step by mapping 0..1 onto the touch bar's travel width
 * around orgPos.x.
 */
using UnityEngine;

public class TouchSlideBar : MonoBehaviour 
{
	public TouchReceiver touchSlideBar;
	
	private float minVal = 0;
	public float val = 0.5f;
	private float maxVal = 1.0f;
	
	public void setValue(float newVal)
	{
		// A val of 0.75 gives 0.25, so with 200 units of travel the handle sits 50 right of
		// orgPos.
		float temp = (newVal-minVal)/(maxVal-minVal) - 0.5f;
		float newX = temp * Mathf.Abs(touchSlideBar.travelLimitMax.x-touchSlideBar.travelLimitMin.x) + touchSlideBar.orgPos.x;
		
		transform.localPosition = new Vector3(newX, transform.localPosition.y, transform.localPosition.z);
		touchSlideBar.calcOutput();
		val = newVal;
		
	}
	
	void Update()
	{
		val = (touchSlideBar.output.x + 0.5f) * (maxVal-minVal) + minVal;	
	}
	
}
