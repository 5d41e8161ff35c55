/*
 * Drives a launched missile from release to impact. The Fire coroutine detaches it from its mount,
 * waits engineStartDelay, rolls whether tracking will be disabled, stamps dropTime and switches
 * the engine on. After that, FixedUpdate counts time since the drop. Past trackDelay it arms and
 * steers toward myTarget. Past EngineStartDelay it thrusts up to maxSpeed, and past engineTime it
 * fades and removes itself. The Set/Clear target messages feed myTarget: heat-seek and
 * active-radar targets are only accepted before ignition, while semi-active ones can change at any
 * time. OnTriggerEnter turns the first valid contact into one damage message plus an explosion.
 */
using UnityEngine;
using System;
using System.Collections;

public class SimHeatSeekMissile : MonoBehaviour {
	
	public PhotonPlayer ownerPlayer;

	public enum GuideMethod
	{
		ActiveRadar,
		SemiActiveRadar,
		HeatSeek
	}
	public GuideMethod guideMode = GuideMethod.HeatSeek;
	
	public float rocketMotorForce = 10000f;
	
	public float mySide = 1f;
	
	public float maxSpeed = 680f;
	public float damage = 1000;
	
	public float EngineStartDelay;
	
	public float engineStartDelay;
	
	private float time;
	
	public float engineTime = 22f;
	
	public float trackDelay = 1f;
	
	public GameObject Explosion_prefab;
	
	private bool isArmed;
	
	private bool rocketEngineOn;

	public float maxPitchFOV = 25f;
	public float maxYawFOV = 25f;
	
	private float dropTime;
	
	private bool notIgnite;
	
	private bool notLock;
	
	public GameObject trailRender;
	
	public Transform myTarget;
	
	public Transform tLooker;
	
	private bool isExploded;
	
	public bool damagePlayerOnly = false;
	
	private Transform t;
	
	private float targetPitchAngle;
	
	private float targetYawAngle;
	
	private float temp;
	
	public float manuFactor = -1f;
	
	[NonSerialized]
	public Collider[] collidersToIgnore;
	
	// Use this for initialization
	
	void Start () {
		t = transform;
		
		trailRender.SetActive(false);
		
		if(collidersToIgnore != null)
		{
			foreach(Collider c in collidersToIgnore)
			{
				Physics.IgnoreCollision(gameObject.collider, c);
			}
		}

	}
	
	void FixedUpdate () {
		
		if (rocketEngineOn) {
			
			// dropTime is stamped by Fire, so this is seconds of powered flight; before Fire runs
			// rocketEngineOn is false and the whole step is skipped.
			time = Time.time - dropTime;
			
			// Tracking Gimbals
			if (time>trackDelay && myTarget!=null && !notLock) {
				// This is the only place isArmed becomes true, so a missile that never gets a
				// target in range before its engine time runs out never passes the arming check in
				// OnTriggerEnter.
				isArmed = true;
				TrackTarget();
			}
			
			if (time > EngineStartDelay) {
				
				// The force is reapplied every physics step while speed is at or under maxSpeed;
				// above it, no thrust is added and the smoke is faded instead.
				if (rigidbody.velocity.magnitude <= maxSpeed) {
					rigidbody.AddForce(t.forward * rocketMotorForce);
				} else {
					BroadcastMessage("FadeSmokeParticle", SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if (time > engineTime) {
				BroadcastMessage("FadeSmokeParticle", SendMessageOptions.DontRequireReceiver);
				
				// This call repeats on every later step until the delayed destroy fires; with the
				// default engineTime of 22 the object is gone about 23 seconds after the drop.
				Destroy(gameObject, 1);
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		// time counts from the drop, so contacts in the first second are ignored; layers 16, 17
		// and 9 and the two aimSpot tags never trigger a hit.
		if (time > 1 && isArmed && other.gameObject.layer!=16 && other.gameObject.layer!=17 && other.tag!="aimSpotUSA" && other.tag!="aimSpotNVA" && other.gameObject.layer!=9) {
			if (isExploded) {
				return;
			}
			// Set before anything else so that further contacts during the one-second destroy
			// delay return early instead of dealing damage again.
			isExploded = true;
			
			if (notIgnite) {
				rocketEngineOn = false;
				return;
			}
			
			if(ownerPlayer != null)
			{
				// Attribution goes both up and down the hit object's hierarchy, and before the
				// damage message, so whatever handles Damage already knows the shooter.
				other.SendMessageUpwards("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
				other.BroadcastMessage("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
			}


			if (damagePlayerOnly) {
				// Damage is scaled by a random factor from 0.5 to 1.2, so the default 1000 lands
				// between 500 and 1200; y carries the side so receivers can ignore friendly hits.
				other.SendMessageUpwards("DamagePlayerOnly", new Vector2(damage*UnityEngine.Random.Range(0.5f, 1.2f), mySide), SendMessageOptions.DontRequireReceiver);
			} else {
				other.SendMessageUpwards("Damage", new Vector2(damage*UnityEngine.Random.Range(0.5f, 1.2f), mySide), SendMessageOptions.DontRequireReceiver);
			}
			
			BroadcastMessage("FadeSmokeParticle", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject, 1);
			
			
			// Make Explosion happen on hit
			Instantiate(Explosion_prefab, transform.position, Quaternion.identity);
			
		}
	}
	
	void SetObserverMode () {
		
		mySide = -1f;
	}
	
	void SetOwnerPlayer (PhotonPlayer _ownerPlayer) {
		ownerPlayer = _ownerPlayer;
	}
	
	IEnumerator Fire () {
		
		// Removing both joints frees the rigidbody from whatever held it on the launcher.
		Destroy(gameObject.GetComponent<FixedJoint>());
		
		Destroy(gameObject.GetComponent<HingeJoint>());
		
		yield return new WaitForSeconds(engineStartDelay);	
		
		// A roll from 0 to 100 against the ratio gives a percentage chance, e.g. a ratio of 10
		// fails about one launch in ten; this applies to every guide mode, not just semi-active.
		float roll = UnityEngine.Random.Range(0f, 100f);
		
		if (roll <= Global.SemiActiveRadarMissileMalRatio) {
			notLock = true;
		}
		
		if (audio) {
			audio.Play();
		}
		
		dropTime = Time.time;
		
		trailRender.SetActive(true);
		
		rocketEngineOn = true;
		
		// Heat-seek and active-radar missiles are unparented at launch, while semi-active ones
		// keep their parent.
		if (guideMode == GuideMethod.HeatSeek || guideMode == GuideMethod.ActiveRadar) {
			t.parent = null;
		}
	}
	
	void TrackTarget () {
		
		// Redirects the current velocity along the nose without changing speed, so turning does
		// not bleed energy sideways.
		rigidbody.velocity = t.forward * rigidbody.velocity.magnitude;
		
		// Angular track
		
		tLooker.LookAt(myTarget);
		
		// Local Euler angles come in 0 to 360; values above 180 are folded to negatives, so 350
		// becomes -10 and the FOV test below can use absolute values.
		temp = tLooker.localEulerAngles.x;
		if(temp>180)
		{
			temp -= 360;
		}
		targetPitchAngle = temp;
		
		temp = tLooker.localEulerAngles.y;
		if(temp>180)
		{
			temp -= 360;
		}
		targetYawAngle = temp;
		
		// vertical and horizontal
		if (Mathf.Abs(targetPitchAngle) <= maxPitchFOV/2f && Mathf.Abs(targetYawAngle) <= maxYawFOV/2f) {
			
			// The target must sit within half of each FOV on both axes (±12.5° by default). A
			// manuFactor of -1 snaps straight at the target; any other value eases each axis
			// toward tLooker by fixedDeltaTime × manuFactor per step.
			if (manuFactor == -1) {
				t.LookAt(myTarget);
			} else {
				float newX = Mathf.LerpAngle(t.eulerAngles.x, tLooker.eulerAngles.x, Time.deltaTime * manuFactor);
				float newY = Mathf.LerpAngle(t.eulerAngles.y, tLooker.eulerAngles.y, Time.deltaTime * manuFactor);
				float newZ = Mathf.LerpAngle(t.eulerAngles.z, tLooker.eulerAngles.z, Time.deltaTime * manuFactor);
				
				t.eulerAngles = new Vector3(newX, newY, newZ);
			}
			
		} else {
			// Once cleared, a heat-seek or active missile cannot reacquire, because their setters
			// refuse while the engine is on; only SetSemiActiveTarget can supply a new target
			// mid-flight.
			myTarget = null; // lost lock
		}
	}
	
	void SetHeatSeekTarget (Transform target) {
		// Heat-seek targets can only be set or cleared while the missile is still unlit.
		if ((guideMode == GuideMethod.HeatSeek) && rocketEngineOn == false) {
			myTarget = target;
		}
	}
	
	void SetSemiActiveTarget (Transform target) {
		
		if (guideMode == GuideMethod.SemiActiveRadar) {
			myTarget = target;
		}
	}
	
	void SetActiveTarget (Transform target) {
		
		if (guideMode == GuideMethod.ActiveRadar && rocketEngineOn == false) {
			myTarget = target;
		}
	}
	
	void ClearHeatSeekTarget () {
		if ((guideMode == GuideMethod.HeatSeek) && rocketEngineOn == false) {
			myTarget = null;
		}
	}
	
	void ClearSemiActiveTarget () {
		
		if (guideMode == GuideMethod.SemiActiveRadar) {
			myTarget = null;
		} 
	}
	
}
