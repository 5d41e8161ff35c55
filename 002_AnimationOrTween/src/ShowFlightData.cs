/*
 * Draws altitude in feet, airspeed in knots and heading in degrees, once a SeaLevel-tagged object
 * has been found.
 */
using UnityEngine;

public class ShowFlightData : MonoBehaviour
{
	public SimAircraft aircraft;
	public Transform seaLevel;

	void OnGUI()
	{
		if (seaLevel == null)
		{
			GameObject goSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel");
			if(goSeaLevel)
			{
				seaLevel = goSeaLevel.transform;
			}
		}
		else{
			// The speed is treated as m/s and converted to km/h. Example: 100 m/s gives 360 km/h,
			// then 0.6213712 gives 223.7 mph, then 0.86897624 gives about 194 kts.
			float fwdKMH = aircraft.fwdAirspeed / 1000.0f * 60f * 60f;
			float altitude = this.transform.position.y - seaLevel.position.y;
			GUI.color = Color.red;
			GUI.Label(new Rect(0, 50, 200, 100), Mathf.Round(altitude * 3.28084f) + " ft" );
			GUI.Label(new Rect(0, 200, 200, 100), Mathf.Round(fwdKMH * 0.6213712f * 0.86897624f) + " kts" );
			GUI.Label(new Rect(0, 250, 200, 100), Mathf.Round(transform.eulerAngles.y) + " degree");
		}
	}
}
