/*
 * Drives one landing-gear wheel from its WheelCollider. It applies surface drag and random jolts,
 * can break the gear, reports how compressed the suspension is and plays touchdown and rolling
 * sounds. Update measures the rigidbody speed and spins the wheel mesh, and FixedUpdate uses that
 * speed for ground contact. Destroying the wheel sends LandingGearFailed to the aircraft.
 */
using UnityEngine;

public class SuspensionAnimator : MonoBehaviour {

	public	SimAircraft			aircraft;
	
	public	WheelCollider		wc;
	public	Transform			wheelRenderer;
	public	float				suspensionOutput;
	WheelHit					wheelhit;
	Vector3						orgLocalPos;
	bool						isTouchDown = false;
	public	AudioSource			wheelSoundEffect;
	
	Transform t;
	Rigidbody rig;
	float				speed;
	float				wheelLoad;
	public	float		spinDirection = -1;
	/// <summary>
	/// This value is never zero, so every grounded step requests a camera shake scaled by ground
	/// speed.
	/// </summary>
	float				vibrationFactor = 0.00001f;
		float				roadShockFactor = 75f;
	public float		maxWheelLoad = 1000000;
	public bool spinAround_right = true;
	
	// Use this for initialization
	void Start () {
		rig		= aircraft.myRigid;
		orgLocalPos	= wheelRenderer.localPosition;
		t		= transform;
	}
	
	void FixedUpdate ()
	{
		if(wc.GetGroundHit(out wheelhit))	
        {

            // Check the collision on the wheel surface
            if (wheelhit.collider.tag == "GrassSurface")
            {
                // Load is mass times speed; e.g. 20000 × 60 = 1,200,000 exceeds the default
                // 1,000,000 and breaks the gear on grass.
                wheelLoad = rig.mass * speed;

                if (wheelLoad > maxWheelLoad) Destroy(this.gameObject);
				
				// Grass drags five times harder than paved ground (50 vs 10 × velocity), and its
				// random jolts are larger.
				rig.AddForce(-rig.velocity*50);

                rig.AddRelativeTorque(new Vector3(	UnityEngine.Random.Range(-10f,10f) * speed * roadShockFactor,
													0,
													UnityEngine.Random.Range(-10f,10f) * speed * roadShockFactor));
            }
			else if (wheelhit.collider.tag == "PavedSurface")
            {
				rig.AddForce(-rig.velocity*10);
				
				rig.AddRelativeTorque(new Vector3(UnityEngine.Random.Range(-2f,2f) *speed * roadShockFactor,
													0,
													UnityEngine.Random.Range(-5f,5f) * speed * roadShockFactor));
				wheelLoad = 0;
            }else if (speed > 30)
            {
                
                Destroy(this.gameObject);
            }

			// Compression from 0 to 1: e.g. wheel y 1.5, radius 0.5, hit y 0.8, travel 0.4 gives 1
			// - 0.2/0.4 = 0.5.
			suspensionOutput	= 1-((t.position.y - wc.radius - wheelhit.point.y)/wc.suspensionDistance);
			
			if(wheelSoundEffect)
				wheelSoundEffect.volume = aircraft.fwdGndspeed * 0.025f;
			
			// The touchdown sound plays once per contact; leaving the ground clears the flag.
			if(isTouchDown == false)
			{
				isTouchDown = true;
				audio.Play();
			}				
			
			if(vibrationFactor!=0)
				Camera.main.BroadcastMessage("ShakeCameraInOneSecond", aircraft.fwdGndspeed * vibrationFactor, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			suspensionOutput = 0;
			if(wheelSoundEffect)
				wheelSoundEffect.volume = 0;
			if(wheelRenderer)
				wheelRenderer.localPosition = orgLocalPos;
			isTouchDown = false;
		}
	}
	
	void Update () {
		if(wheelRenderer==null)	return;
		
		// Speed is sampled per frame here and read by FixedUpdate, so the value there can lag by
		// up to one frame.
		if(rig)	speed	= rig.velocity.magnitude;
		
		// Spin per frame is spinDirection × rpm / 360 around the chosen axis; e.g. 720 rpm with
		// direction -1 gives -2.
		if(spinAround_right)
			wheelRenderer.RotateAroundLocal(Vector3.right,spinDirection * wc.rpm/360f);
		else
			wheelRenderer.RotateAroundLocal(Vector3.up,spinDirection * wc.rpm/360f);
	}
	
	void OnDestroy () {
		if(aircraft)
			aircraft.BroadcastMessage("LandingGearFailed", SendMessageOptions.DontRequireReceiver);
	}
}
