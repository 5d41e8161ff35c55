/*
 * Simulates engine RPM on each physics step and drives engine sound, exhaust tint and afterburner
 * visuals and sound from it. With throttle on, RPM eases toward a target between min and max set
 * by the aircraft's throttle input, spooling up slowly below idle. Without throttle, it eases
 * toward max or zero depending on engineON. Crossing the afterburner threshold sends AfterburnON
 * and MaxPowerON, or AfterburnOFF, upward once per change. Health, failure, off, refuel and sync
 * messages switch engineON or resend the afterburner state.
 */
using UnityEngine;

public class SimTurbineEngine : MonoBehaviour
{
	public SimAircraftControl aircraftControl;
	public float engineMaxRPM = 6000.0f;
	public float engineMinRPM = 1000.0f;
	public float engineRPM;
	public float enginePercent;
	public float engineUPResponse = 0.25f;
	public float engineDNResponse = 0.15f;
	public float targetRPM;
	public bool engineON;
	public bool afterBurner = false;
	public AudioSource engineSound;
	public AudioSource afterburnerSound;
	public Material engineExhaust;
	public Renderer afterBurnerRenderer;
	public Renderer afterBurnerRenderer2;
	public Material afterBurnerMaterial;
	
	public float engineSoundPitchMin = 0.75f;
	public float engineSoundPitchMax = 3.0f;
	public float engineSoundPitchFactor = 0.0002f;
	
	public float engineSoundVolumeMin = 0.2f;
	public float engineSoundVolumeFactor = 0.0001f;
	
	public bool useThrottle = false;
	public bool isAI = false;
	public bool isPistonEngine = false;
	
	private GameObject FlightENV;
	
	/// <summary>
	/// Marks the engine as AI-controlled, which stops the damage text from being shown.
	/// </summary>
	void SetAIAircraft()
	{
		isAI = true;
	}
	
	void HealthUpdate(float health)
	{
		// The roll is in [0, 75]. At health 30 a roll from 30 to 75 fails, about 60% per call; at
		// health 0 or below the engine always fails.
		if((Random.Range(0.0f, 75.0f) >= health) && engineON)
		{
			engineON = false;
			// The warning appears only for a non-AI engine, only when a FlightEnvironment object
			// exists and only when isNoHUD is unset.
			if(FlightENV != null && !GlobalNetwork.isNoHUD)
			{
				if(!isAI)
				{
					FlightENV.BroadcastMessage("showText", "Engine damaged!");
				}
			}
		}
	}
	
	void Start ()
	{
		afterBurner = false;
		FlightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
		
	void FixedUpdate () 
	{
		// Pitch rises linearly with RPM: at 6000 RPM the defaults give 0.75 + 1.2 = 1.95, capped
		// at engineSoundPitchMax.
		var pitchValue = engineSoundPitchMin + (engineRPM * engineSoundPitchFactor);
		if (engineSound)
		{
			engineSound.pitch = Mathf.Min(pitchValue, engineSoundPitchMax);
			// Volume is uncapped here; the defaults give 0.2 + 6000*0.0001 = 0.8 at max RPM.
			engineSound.volume = engineSoundVolumeMin + (engineRPM * engineSoundVolumeFactor);
		}
		if (useThrottle)
		{
			if(!engineON)
			{
				targetRPM = 0;
			}
			else 
			{
				// Throttle maps linearly onto the RPM range. For example, input 0.5 with the
				// defaults targets 1000 + 5000*0.5 = 3500 RPM.
				targetRPM = engineMinRPM +((engineMaxRPM - engineMinRPM) * aircraftControl.inputThrottle);
			}
			
			var additionalFactor = 1.0f;
			if(engineRPM < engineMinRPM && !isPistonEngine)  //this simulates the jet engine startup sequence
			{
				// Below idle, the response is slowed to 0.1 times the global start factor.
				additionalFactor = 0.1f * GlobalInput.jetEngineStartTimeFactor;
				if(engineON)
				{
					// A running engine aims at max RPM while below idle so it climbs past idle
					// before throttle control takes over.
					targetRPM = engineMaxRPM;
				}
			}
			
			// Separate rates apply for rising and falling RPM. Each step Lerp closes a fraction of
			// the gap, e.g. 0.02*0.25 = 0.5% with a 0.02 s step, so RPM approaches the target
			// gradually.
			if(targetRPM > engineRPM)
			{
				engineRPM = Mathf.Lerp(engineRPM, targetRPM, (Time.fixedDeltaTime * engineUPResponse) * additionalFactor);
			}
			else
			{
				engineRPM = Mathf.Lerp(engineRPM, targetRPM, (Time.fixedDeltaTime * engineDNResponse) * additionalFactor);
			}
		}
		else 
		{
			if(engineON)
			{
				engineRPM = Mathf.Lerp(engineRPM, engineMaxRPM, Time.fixedDeltaTime * engineUPResponse);
			}
			else 
			{
				engineRPM = Mathf.Lerp(engineRPM, 0, Time.fixedDeltaTime * engineDNResponse);
			}
		}		
			
		
	
		// The fraction is 0 at or below min RPM and 1 at max. For example, 3500 RPM gives
		// (3500-1000)/5000 = 0.5.
		enginePercent = Mathf.Max(((engineRPM - engineMinRPM) / (engineMaxRPM - engineMinRPM)), 0);
		// A small random flicker is added, and the tint is floored at 0.2 so the exhaust never
		// goes fully dark.
		var tint = enginePercent + Random.Range(0, 0.01f);
		tint = Mathf.Max(tint, 0.2f);
		if (engineExhaust!= null)
		{
			engineExhaust.SetColor("_Color", new Color(tint, tint, tint, 1));
		}
		
		// The afterburner needs throttle above 0.9, a running engine and more than 90% of the RPM
		// range. The afterBurner flag makes the messages fire only on a change.
		if(aircraftControl.inputThrottle > 0.9f && engineON && enginePercent > 0.9f)
		{
			if(!afterBurner)
			{
				afterBurner = true;
				SendMessageUpwards("AfterburnON", SendMessageOptions.DontRequireReceiver);
				SendMessageUpwards("MaxPowerON", SendMessageOptions.DontRequireReceiver);
			}
		}
		else 
		{
			if(afterBurner)
			{
				afterBurner = false;
				SendMessageUpwards("AfterburnOFF", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Renderers and sound are set every step from the flag, not only when it changes.
		if(afterBurner)
		{
			if (afterBurnerRenderer)
			{
				afterBurnerRenderer.gameObject.SetActive(true);
			}
			if (afterBurnerRenderer2)
			{
				afterBurnerRenderer2.gameObject.SetActive(true);
			}
			if (afterBurnerMaterial)
			{
				afterBurnerMaterial.SetColor( "_TintColor", new Color(tint, tint, tint, 1));
			}
			if (afterburnerSound)
			{
				afterburnerSound.volume = 1.0f;
			}
		}else 
		{
			if (afterBurnerRenderer)
			{
				afterBurnerRenderer.gameObject.SetActive(false);
			}
			if (afterBurnerRenderer2)
			{
				afterBurnerRenderer2.gameObject.SetActive(false);
			}
			if (afterburnerSound)
			{
				afterburnerSound.volume = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Resends the afterburner message that matches the current flag, without changing any state.
	/// </summary>
	void InitialStateSync()
	{
        if (afterBurner)
        {
            SendMessageUpwards("AfterburnON", SendMessageOptions.DontRequireReceiver);
        }
		else 
		{
			SendMessageUpwards("AfterburnOFF", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Unlike EngineOff, this acts only if the engine was running, so a repeated failure sends no
	/// further message.
	/// </summary>
	void EngineFailed()
	{
		if(engineON)
		{
			engineON = false;
			afterBurner = false;
			SendMessageUpwards("AfterburnOFF", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void EngineOff()
	{
		engineON = false;
		afterBurner = false;
		SendMessageUpwards("AfterburnOFF", SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Only switches the engine back on; FixedUpdate then raises the RPM again.
	/// </summary>
	void ReFuel()
	{
		engineON = true;
	}
}
