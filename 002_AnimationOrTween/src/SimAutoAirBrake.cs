/*
 * Once per second decides whether the airbrake is deployed from throttle, the X key and forward
 * airspeed, playing the mixer animation. SimAircraft reads AirbrakeDeploy to add drag. Start
 * forces aircraft.topSpeed to the activation speed and retracts the brake after 3 seconds. Update
 * fades the sound with airspeed.
 */
using UnityEngine;

public class SimAutoAirBrake : MonoBehaviour 
{

	public AudioSource airbrakeSound;
	
	public AnimationMixer animationMixer;
	
	public SimAircraftControl aircraftControl;
	public SimAircraft aircraft;
	
	public float airbrakeControl;
	
	private float throttleMinActivate = 0.1f;
	public float airspdMinActivate = 385.83f;
	public float airspdMinDeactivate = 365.83f;
	public bool NoDeployWhenGearDown = false;
	
	public bool AirbrakeDeploy = true;
	float animationSpeed = 5;
	
	public bool useThrottle = true;
	
	void Start () 
	{
		aircraft.topSpeed = airspdMinActivate;
		
		Invoke("SlowStart", 3);
		InvokeRepeating ("SlowUpdate", 1, 1);
	}
	
	void SlowStart()
	{
		retractAirbrake();
	}
	
	void SlowUpdate()
	{
		// airbrakeControl mirrors the state from before this update's decision, so it trails by
		// one second.
		if(AirbrakeDeploy)
			airbrakeControl = 1f;
		else
			airbrakeControl = 0f;
			
		// Deploys when throttle is below 0.1 or X is held (only with useThrottle), or at the
		// activation speed; gear down with NoDeployWhenGearDown retracts instead.
		if(((aircraftControl.inputThrottle < throttleMinActivate || Input.GetKey (KeyCode.X)) && useThrottle)||
		 aircraft.fwdAirspeed >= airspdMinActivate)
		{
			if(NoDeployWhenGearDown && animationMixer.gearDown)
			{
				retractAirbrake();
			}
			else
			{
				deployAirbrake();
			}
		}
		else if((aircraftControl.inputThrottle < throttleMinActivate && useThrottle) || 
		 		aircraft.fwdAirspeed < airspdMinDeactivate)
		{
			// Between the deactivate and activate speeds with throttle above 0.1, neither branch
			// runs, so the brake keeps its state.
			retractAirbrake();
			AirbrakeDeploy = false;			
		}
	}
	
	void Update()
	{
		if(airbrakeSound)
		{
			if( AirbrakeDeploy )
				airbrakeSound.volume = Mathf.Lerp(airbrakeSound.volume, 1f * (aircraft.fwdAirspeed - 25f)/100f, Time.deltaTime * 2f);
			else
				airbrakeSound.volume = Mathf.Lerp(airbrakeSound.volume, 0f, Time.deltaTime * 2f);
		}

	}
	
	void deployAirbrake()
	{
		if(animationMixer)
		{
			animationMixer.AirbrakeDeploy(true, animationSpeed);
		}
		
		AirbrakeDeploy = true;
	}
	
	void retractAirbrake()
	{
		if(animationMixer)
		{
			animationMixer.AirbrakeDeploy(false, animationSpeed);
		}
		
		AirbrakeDeploy = false;
	}

}
