/*
 * Drives this object's audio volume from a controller AudioSource, scaled by platform speed and by
 * whether this source should be heard. Awake mutes it and Start unmutes it three seconds later.
 * Each frame the pitch (optionally) and the enabled state follow the controller. The camera layer,
 * canopy state and isExternal then choose between the on and off volume factors and set isActive
 * to match.
 */
using UnityEngine;

public class AudioSourceExtControl : MonoBehaviour {
    public bool isSyncPitch = true;
	public float onVolumeFactor = 1.0f;
	public Rigidbody rig_platform;
	public float pitchFactor = 1.0f;
	public float speedVolumeFactor = 25.0f;
	public SimAutoCanopy simAutoCanopy;
	private float speedFactor = 1.0f;
	private CameraManager camManager;
	public bool isExternal;
	public bool isActive;
	public float offVolumeFactor = 0.0f;
	public AudioSource controllerAudioSource;
	void Awake()
	{
		audio.mute = true;
	}
    
	void Start () {
		camManager = GameObject.FindGameObjectWithTag("CamManager").GetComponent<CameraManager>();
        Invoke("SlowStart", 3);
	}

    void SlowStart()
    {
        audio.mute = false;
    }
	
	void Update () {
		if(controllerAudioSource)
		{
            if (isSyncPitch)
            {
			    audio.pitch = controllerAudioSource.pitch * pitchFactor;
            }
            audio.enabled = controllerAudioSource.enabled;
		}
		
		if(rig_platform)
		{
			// The speed factor has no upper clamp. For example, speed 50 over 25 doubles the
			// volume.
			speedFactor = rig_platform.velocity.magnitude/speedVolumeFactor;
		}
		
		// With the camera on layer 10 and the canopy closed, internal sources get the on factor
		// and external ones the off factor; in every other case the roles swap.
		if(Camera.main.gameObject.layer == 10 && !simAutoCanopy.isCanopyOpen)
		{
			if(isExternal)
			{
				audio.volume = controllerAudioSource.volume*offVolumeFactor*speedFactor;
				isActive = false;
			}else {
				audio.volume = controllerAudioSource.volume*onVolumeFactor*speedFactor;
				isActive = true;
			}
		}else if(isExternal)
		{
			audio.volume = controllerAudioSource.volume*onVolumeFactor*speedFactor;
			isActive = true;
		}
		else {
			audio.volume = controllerAudioSource.volume*offVolumeFactor*speedFactor;
			isActive = false;
		}
	}
}
