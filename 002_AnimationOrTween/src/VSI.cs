/*
 * Every 0.05 seconds converts the aircraft's vertical speed to feet per minute and rotates the
 * indicator needle proportionally about one chosen local axis, clamped to the angle range.
 */
using UnityEngine;

public class VSI : MonoBehaviour 
{
	public SimAircraft aircraft;
	public Transform indicator;
	public float maxAngle = 180f;
	public float minAngle = -180f;
	public float maxSpeed_fpm = 6000f;
	public bool isReverse = false;
	
	public string rotateAxis = "Z";
	public float vs_fpm = 0f;
	// Use this for initialization
	void Start () 
	{
		InvokeRepeating("SlowUpdate", 0, 0.05f);
	}
	
	void SlowUpdate () 
	{
		// 196.85039 converts m/s to ft/min; 5 m/s gives about 984 fpm, rotating 180 × 984 / 6000 ≈
		// 29.5°.
		vs_fpm = aircraft.verticalSpeed * 196.85039f;
		
		float angle = maxAngle * (vs_fpm/maxSpeed_fpm);
		if (angle > maxAngle) angle = maxAngle;
		if (angle < minAngle) angle = minAngle;
		if (isReverse) angle = -angle;
		
		// Other axes keep their current angles; an unrecognised rotateAxis leaves the indicator
		// untouched.
		switch(rotateAxis)
		{
			case "Z":
				indicator.localEulerAngles = new Vector3(indicator.localEulerAngles.x, indicator.localEulerAngles.y, angle);
			break;
			
			case "Y":
				indicator.localEulerAngles = new Vector3(indicator.localEulerAngles.x, angle, indicator.localEulerAngles.z);
			break;
			
			case "X":
				indicator.localEulerAngles = new Vector3(angle, indicator.localEulerAngles.y, indicator.localEulerAngles.z);
			break;
		}
	}
}
