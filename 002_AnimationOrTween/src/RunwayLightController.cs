/*
 * Every 21 seconds, starting 21 seconds after Start, switches the runway lights on when timeOfDay
 * is within one unit of night start or noon start, and off otherwise.
 */
using UnityEngine;

public class RunwayLightController : MonoBehaviour {

	public GameObject goRunwayLight;
	public GameObject goRunwayLight2;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("SlowUpdate", 21, 21);
	}
	
	void SlowUpdate()
	{
		if(GlobalDayNight.timeOfDay >= GlobalDayNight.timeNight_start-1.0f || GlobalDayNight.timeOfDay <= GlobalDayNight.timeNoon_start+1.0f)
		{
			goRunwayLight.SetActive(true);
			if (goRunwayLight2) goRunwayLight2.SetActive(true);
		}
		else{
			goRunwayLight.SetActive(false);
			if (goRunwayLight2) goRunwayLight2.SetActive(false);
		}
	}
}
