/*
 * Chooses the nearest visible collider on targetLayer, turns tGun toward a point led ahead of it,
 * and broadcasts FireWithTarget through tGun once it is aimed closely enough. SlowUpdate picks
 * myTarget again every 3 s. FireRateUpdate counts 0.02 s ticks into rateCounter. LateUpdate aims
 * each frame and calls FireNow, which fires only after rateCounter reaches a newly drawn fireRate.
 * Explode clears the target and sets act false, which stops further searches.
 */
using UnityEngine;

public class AIGunner : MonoBehaviour
{
	public bool not_expose_until_fire = false;
	public bool targetParent = false;
	public Rigidbody platformRig;
	public Transform tGun;
	
	public bool pointGunAtTarget = true;
	
	public Transform myTarget;
	public LayerMask targetLayer;
	
	public bool ignore_player = false;
	public int fireRate;
	public string targetTag; //empty = all tags
	
	public float range = 1000;
	
	public bool isFirable = true;
	public bool testFire = false;
	
	//Max angle that the target has to be within to allow firing //
	public float max_target_offset_angle = 10;
	
	// max left and right yaw angle of the gun turret in degree//
	public float max_yaw_angle = 360;
	public float min_yaw_angle = -360;
	public float max_pitch_angle = 360;
	public float min_pitch_angle = -360;
	public int minfireRate = 50;
	public int maxfireRate = 100;
	
	private float rateCounter;
	
	
	private Transform t;
	private Transform tAircraft;
	
	private int myLayer;
	public bool act = true;
	/// <summary>
	/// Helper child made in Start at this object's origin; CanSeeTarget points it with LookAt only
	/// to read a direction toward the target.
	/// </summary>
	private Transform tLooker;
	
	void Start()
	{
		InvokeRepeating("SlowUpdate",3.0f,3.0f);
		InvokeRepeating("FireRateUpdate",0.0f,0.02f);
		t = transform;
		myLayer = this.gameObject.layer;
		
		if(platformRig != null)
			tAircraft = platformRig.transform;
		
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		tLooker.name = "tGunnerLooker";
	}
	
	void Explode()
	{
		myTarget = null;
		act = false;
	}
	
	void SlowUpdate()
	{
		if(!act)
			return;
		
		// Candidates are the colliders on targetLayer within range, and none clears myTarget.
		// Filtered-out entries are set to null in place instead of being removed.
		Collider[] hitColliders = Physics.OverlapSphere(t.position, range, targetLayer.value);
		if(hitColliders.Length==0)
		{
			myTarget = null;
			return;
		}
		
		// With targetTag set, Player and aim-spot tags also pass unless ignore_player is on.
		// Without it, every candidate stays unless ignore_player drops aim spots and colliders
		// whose parent is tagged Player.
		if( targetTag!=null && targetTag!=string.Empty)
		{
			for(int i=0; i<hitColliders.Length; i++)
			{
				if(ignore_player)
				{
					
					if(hitColliders[i].tag != targetTag)
					{
						hitColliders[i] = null;
					}	
					
				}else
				{
					if(hitColliders[i].tag != targetTag && hitColliders[i].tag != "Player" && hitColliders[i].tag != "aimSpotUSA" && hitColliders[i].tag != "aimSpotNVA")
					{
						hitColliders[i] = null;
					}
				}
				
			}
		}else{
			for(int i=0; i<hitColliders.Length; i++)
			{
				if(ignore_player)
				{
					if(hitColliders[i].tag == "aimSpotUSA" || hitColliders[i].tag == "aimSpotNVA" || (hitColliders[i].transform.parent !=null && hitColliders[i].transform.parent.tag == "Player"))
						hitColliders[i] = null;
				}
			}
		}
		
		float shortestDist = range;
		// tId starts at 0, so if no candidate is nearer than range, slot 0 is used; if that slot
		// was filtered out, the check below returns and keeps the previous myTarget.
		int tId = 0;	
		for(int i=0; i<hitColliders.Length; i++)
		{
			if(hitColliders[i] != null)
			{
				float targetDist = Vector3.Distance(hitColliders[i].transform.position,t.position);
				if(targetDist<shortestDist)
				{
					tId = i;
					shortestDist = targetDist;
				}
			}
		}
		
		if(hitColliders[tId]==null)
			return;
		
		if( targetParent && (hitColliders[tId].tag == "aimSpotNVA"||hitColliders[tId].tag == "aimSpotUSA"))
		{
			myTarget = hitColliders[tId].transform.parent;
		}
		else
		{
			myTarget = hitColliders[tId].transform;
		}
		
		if(myTarget!=null && CanSeeTarget(myTarget) == false)
		{
			myTarget = null;	
		}
	}
	
	void LateUpdate()
	{
		
		if(myTarget!=null && tGun!=null)
		{
			Vector3 targetAdjust;
			float targetDist = Vector3.Distance(t.position, myTarget.position);
			// Lead time assumes 480 units per second: a target 960 away gives 2 s, so one moving
			// at 30 per second is aimed 60 ahead along its velocity.
			float shellDelay = targetDist/(4.0f*120.0f);
			
			Vector3 fwVelocity = Vector3.zero;
			Vector3 targetVelocity = Vector3.zero;
			
			if(platformRig!=null)
				fwVelocity = platformRig.velocity;
				
			if(myTarget.rigidbody != null)
				targetVelocity = myTarget.rigidbody.velocity;
				
			Vector3 relativeVelocity = targetVelocity;
			
			float bulletLeading = relativeVelocity.magnitude*shellDelay;
			targetAdjust = myTarget.position+relativeVelocity.normalized*bulletLeading;
			
			if(pointGunAtTarget)
			{
				Quaternion targetRotation = Quaternion.LookRotation(targetAdjust - tGun.position, Vector3.up);
				// The Slerp factor is deltaTime*40, so at 60 fps the gun closes about two thirds
				// of the gap per frame and snaps fully once a frame takes over 0.025 s.
				tGun.rotation = Quaternion.Slerp(tGun.rotation,targetRotation,Time.deltaTime*40.0f);
				// localEulerAngles run 0..360. With limits 30 and -30, any x between 30 and 330 is
				// clamped to 30 when below 180 and to 330 otherwise. Yaw below follows the same
				// rule.
				if(tGun.localEulerAngles.x>max_pitch_angle)
				{
					if(tGun.localEulerAngles.x <360.0f + min_pitch_angle)
					{
						if(tGun.localEulerAngles.x <180.0f)
						{
							tGun.localEulerAngles = new Vector3(max_pitch_angle, tGun.localEulerAngles.y, tGun.localEulerAngles.z);
						}
						else
						{
							tGun.localEulerAngles = new Vector3(360.0f+min_pitch_angle, tGun.localEulerAngles.y, tGun.localEulerAngles.z);
						}
					}
				}
				if(tGun.localEulerAngles.y>max_yaw_angle)
				{
					if(tGun.localEulerAngles.y <360.0f + min_yaw_angle)
					{
						if(tGun.localEulerAngles.y <180.0f)
						{
							tGun.localEulerAngles = new Vector3(tGun.localEulerAngles.x, max_yaw_angle, tGun.localEulerAngles.z);
						}
						else
						{
							tGun.localEulerAngles = new Vector3(tGun.localEulerAngles.x, 360.0f + min_yaw_angle, tGun.localEulerAngles.z);
						}
					}
				}
			}
			
			Vector3 forward = tGun.TransformDirection(Vector3.forward);   
     		Vector3 targetDir = targetAdjust - tGun.position;
		
			if(Vector3.Angle(forward, targetDir) < max_target_offset_angle)
			{
				FireNow();
			}
			
		}
	}
	
	void FireNow()
	{
		if(!isFirable)
			return;
		// A new interval is drawn on each call. The integer Random.Range excludes its upper bound,
		// so 50..100 gives 50 to 99 ticks, which is about 1 to 2 s between shots.
		fireRate = Random.Range(minfireRate, maxfireRate);
		if(rateCounter<fireRate)
		{
			return;
		}
		rateCounter=0;
		
		tGun.BroadcastMessage("FireWithTarget", myTarget);
	}
	
	void FireRateUpdate()
	{
		if(not_expose_until_fire == true)
		{
			if(myTarget)
			{
				gameObject.layer = myLayer;
			}
			else
			{
				gameObject.layer = 0;
			}
		}
		
		if(rateCounter<fireRate)
			rateCounter++;
	}
	
	bool CanSeeTarget(Transform myTarget)
	{
		// Sight is blocked by anything on layers 4 or 8 along the ray, which reaches exactly as
		// far as the target.
		int lookerLayerMask = 1 << 8 | 1 << 4;	
		LayerMask lookerLayers = new LayerMask();
		lookerLayers.value = lookerLayerMask;
		
		tLooker.LookAt(myTarget);
			
			
		if(Physics.Raycast(new Ray(t.position, tLooker.forward), Vector3.Distance(myTarget.position, t.position), lookerLayers))
		{
			return false;	
		}

		return true;
	}
}
