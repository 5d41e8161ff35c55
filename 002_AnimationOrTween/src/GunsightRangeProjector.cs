/*
 * Each frame outside the easy flight model, and only while radarRange is positive, this sets every
 * diamond's height to rangeFactor divided by the target distance.
 */
using UnityEngine;

public class GunsightRangeProjector : MonoBehaviour 
{
	public Transform[]		diamonds;
	public float			rangeFactor = 1f;
	public float			targetDistance;
	
	public SimRangeDisplay 	rangeDisplay;
	
	void Update () 
	{
		if (GlobalInput.easyFlightModel)
		{
			return;
		}
		
		targetDistance = rangeDisplay.distance;
		
		foreach (Transform T in diamonds)
		{
			if (rangeDisplay.radarRange > 0)
			{
				T.localPosition = new Vector3(0,(1.0f /targetDistance) * rangeFactor,0);
			}
		}
			
	}
}
