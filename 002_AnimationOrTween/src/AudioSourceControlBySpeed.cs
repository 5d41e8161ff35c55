/*
 * Fades this object's audio volume toward a target derived from the platform's speed, plus a boost
 * while the afterburner is on.
 */
using UnityEngine;

public class AudioSourceControlBySpeed : MonoBehaviour {
	public SimTurbineEngine turbineEngine;
	private float maxVolumeSpeedFactor = 100.0f;
	public float cutoffVolumeSpeed = 20.0f;
	public Rigidbody rig_platform;
	public bool useAB_burner = false;
	float burnerVol = 0;
	float speed;
	float vol;
	
	void Awake()
	{
		audio.volume = 0;
	}
	
	void Update () {
		if(turbineEngine != null && !turbineEngine.engineON)
		{
			vol = 0;
		}
		else if(Camera.main.gameObject.layer == 10)
		{
			vol = 0.15f;
		}
		else {
			speed = rig_platform.velocity.magnitude;
			if(speed > cutoffVolumeSpeed)
			{
				// Above the cutoff, volume grows linearly to 1 at speed 100. For example, speed 50
				// gives 0.5 plus burnerVol, so the target can reach 2.
				vol = Mathf.Min(rig_platform.velocity.magnitude/maxVolumeSpeedFactor,1) + burnerVol;
			}
			else {
				vol = 0.0f + burnerVol;
			}
		}
		// A lerp factor of deltaTime*0.5 fades changes in over seconds instead of jumping.
		audio.volume = Mathf.Lerp(audio.volume, vol, Time.deltaTime*0.5f);
	}
	
	
	/// <summary>
	/// Called by message name, like the AfterburnON that SimTurbineEngine sends upward.
	/// </summary>
	void AfterburnON()
	{
		if(useAB_burner)
		{
			burnerVol = 1.0f;
		}
	}
	void AfterburnOFF()
	{
		burnerVol = 0;
	}
}
