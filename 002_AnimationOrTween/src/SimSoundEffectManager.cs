/*
 * Sets the wind audio's volume and pitch from the aircraft's forward airspeed each frame.
 */
using UnityEngine;

public class SimSoundEffectManager : MonoBehaviour {

	private float airspeed;
	private float wind_vol_factor = 0.01f;
	private float wind_pitch_factor = 0.001f;
	private float wind_pitch_min = 0.75f;
	private float wind_pitch_max = 2.5f;

	public SimAircraft aircraft;
	public AnimationMixer animationMixer;
	public AudioSource wind;
					
	
	// Update is called once per frame
	void Update () {
	
		if(aircraft)
		{
			// Without an aircraft, the last airspeed (0 at first) is kept.
			airspeed = aircraft.fwdAirspeed;
		}
		
		if(wind)
		{
			// Airspeed 1000 gives pitch 1.75; the 2.5 cap is reached at 1750.
			float pitch_ =  airspeed * wind_pitch_factor + wind_pitch_min;
			wind.volume = airspeed * wind_vol_factor;
			wind.pitch = Mathf.Min( pitch_, wind_pitch_max );
		}	
	}
	

}
