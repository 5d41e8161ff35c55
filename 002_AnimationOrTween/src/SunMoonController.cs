/*
 * Sets the game clock from GlobalDifficulty's start settings, advances it once a second and
 * publishes it to GlobalDayNight. Each frame this object follows the player's height and eases its
 * z rotation toward the angle for the current time.
 */
using UnityEngine;

public class SunMoonController : MonoBehaviour {

	public float hour = 12;
	public float minute = 0;
	private float timeScale = 1;
	public float timeOfDay;
	float newSunAngle;
	
	Transform t;
	Transform tPlayer;
	
	float z=0;
	
	GameObject player;
	
	// Use this for initialization
	void Start () {

		// A start of -1 and -1 fixes the time at noon; -2 and -2 picks a random hour with the
		// clock running, or a fixed noon in the easy flight model; any other values are a real
		// start time.
		if (GlobalDifficulty.startHour == -1 && GlobalDifficulty.startMin == -1){
			hour = 12;
			minute = 0;
			GlobalDifficulty.timeScale = 0;
		}else if (GlobalDifficulty.startHour == -2 && GlobalDifficulty.startMin == -2){
		 	//random hour
		 	if (GlobalInput.easyFlightModel){
			 	hour = 12;
				minute = 0;
				GlobalDifficulty.timeScale = 0;
		 	}else{
		 		hour = Random.Range(7f,4f);
				GlobalDifficulty.timeScale = 1;
		 	}
		 	minute = 0;
		}else{
		 	hour = GlobalDifficulty.startHour;
		 	minute = GlobalDifficulty.startMin;
		 	// 1440 / 86400 is 1/60 minute per tick, so at one tick a second the clock runs at real
		 	// time.
		 	GlobalDifficulty.timeScale =1440/(60*60*24*1.0f);
		}
		
		InvokeRepeating("OneSecond",1,1);
	 	t = transform;
	}
	
	void OneSecond(){
     	// Between 5 and 19 hours the clock runs at half speed; the first tick still sees timeOfDay
     	// 0 and uses the full rate.
     	if (timeOfDay>=5 && timeOfDay <=19){
			timeScale = 0.5f * GlobalDifficulty.timeScale;
		}else{
			timeScale = 1f * GlobalDifficulty.timeScale;
		}

		minute += timeScale;
		if (minute>60){
		 	minute = 0;
		 	hour++;
		 	if (hour > 23){hour = 0;}
		}
		
		timeOfDay = hour + minute/60f;
		GlobalDayNight.timeOfDay = timeOfDay;
		GlobalDayNight.timeOfDay_hour = hour;
		GlobalDayNight.timeOfDay_min = minute;
	}
	
	void SetSunMoonTimeHour(float _hour){
	 	hour = _hour;
	}
	
	void SetSunMoonTimeMintue(float _minute){
	 	minute = _minute;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!player){
			player = GameObject.FindGameObjectWithTag("Player");
			if (player){
				tPlayer = player.transform;
			}
		}else{
			t.position = new Vector3(t.position.x,tPlayer.position.y,t.position.z);
		}
		
		
		// 15 degrees per hour, so noon gives -90 and 18:00 gives 0; LerpAngle takes the short way
		// when the angle wraps.
		newSunAngle = (hour - 12 + (minute*1f/60)) * 15 - 90;
		
		z = Mathf.LerpAngle(z,newSunAngle,Time.deltaTime);	
		
		t.localEulerAngles = new Vector3(t.localEulerAngles.x,t.localEulerAngles.y,z);
	}
}
