/*
 * Advances a clock by timeScale minutes every second and turns the sun light toward the matching
 * angle, easing it there frame by frame.
 */
using UnityEngine;

public class SunController : MonoBehaviour {

	
	public Light sunLight;
	
	public float hour = 12;
	public float minute = 0;
	public float timeScale = 1;
	public float sunAngle;
	
	Transform tSun;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate",1,1);
		tSun = sunLight.transform;
	}
	
	void SlowUpdate(){
		minute +=timeScale;
		if (minute>60){
		 	minute = 0;
		 	hour++;
		 	if (hour > 23){hour = 0;}
		}
	}
	
	void Update () {
		// 15 degrees per hour, with noon at 90: 6:00 gives 0, 9:00 gives 45 and 18:00 gives 180.
		float newAngle = ((hour - 12 + (minute*1f/60)) * 15) + 90;
		
		sunAngle = Mathf.Lerp (sunAngle, newAngle, Time.deltaTime);
		
		// Outside 0 to 180 nothing is updated, so light and ambient keep their last values;
		// intensity peaks at 1 at 90 degrees, and 45 gives 0.5.
		if (sunAngle >= 0 && sunAngle <=180){
			
			float targetIntensity = 0;
			
			if (sunAngle>90){
			 	targetIntensity = (180 - sunAngle) / (1.0f * 90);
			}else{
				targetIntensity = sunAngle / (1.0f * 90);
			}
			
			sunLight.intensity = targetIntensity;
			RenderSettings.ambientLight = new Color(targetIntensity,targetIntensity,targetIntensity);
		
			tSun.localEulerAngles = new Vector3(sunAngle,0,0);		
		}
	}
}
