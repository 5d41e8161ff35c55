/*
 * Fires a rocket prefab from this object's transform, at most once per reload cycle, and passes
 * the new rocket its launch state by message. FireWithTarget records a target, using its parent
 * when the tag marks an aim spot, then broadcasts Fire to this object and its children. The Fire
 * coroutine spawns the rocket, gives it the carrier's velocity, ignores the listed colliders,
 * pushes it forward, and passes on side, owner and target. FixedUpdate counts physics steps and
 * rearms the launcher.
 */
using UnityEngine;
using System.Collections;

public class SimRocketLauncher : MonoBehaviour 
{
    public PhotonPlayer ownerPlayer;
	public GameObject ownerGO;
	
	public SimAircraft 	simAircraft;
	public Rigidbody	aircraftRig;
	
	public float mySide = 1.0f;
	public GameObject goRocket;
	private Transform t;
	
	public float reLoadTime	= 100;
	private float reLoadCounter;
	private bool reLoaded = true;
	
	public float launchForce = 75000;
	private	Transform 	myTarget;
	
	public GameObject muzzleFlash;
	
	public Collider[] 	collidersToIgnore;
	
	void Start () 
	{
		t = transform;
		if(muzzleFlash){
			muzzleFlash.SetActive(false);
		}
	}
	
	void FixedUpdate () 
	{
		// Firing does not reset this counter, so rearming is periodic. With the default reLoadTime
		// of 100, the wait after a shot is anywhere up to 101 steps, depending on where the cycle
		// stands.
		reLoadCounter++;
		if (reLoadCounter>reLoadTime){
			reLoaded = true;
			reLoadCounter = 0;
		}
	}

    void SetOwnerPlayer(PhotonPlayer _ownerPlayer){
        ownerPlayer = _ownerPlayer;
    }
	
	public void FireWithTarget(Transform target){
		if(target != null){
			if(target.tag == "aimSpotUSA" || target.tag == "aimSpotNVA"){
				myTarget = target.parent;
			}else{
				myTarget = target;
			}
		}
		
		BroadcastMessage("Fire");
	}
	
	IEnumerator Fire(){
		if(reLoaded == true){
			reLoaded = false;
			if(audio){
				audio.Play();
			}
			if(muzzleFlash){
				muzzleFlash.SetActive(true);
			}
			GameObject go = (GameObject)Instantiate(goRocket,t.position,t.rotation);
			go.BroadcastMessage("Fire", SendMessageOptions.DontRequireReceiver);
			
			if(simAircraft){
				if(go.rigidbody != null && !go.rigidbody.isKinematic){
					go.rigidbody.velocity = simAircraft.vFuseGndSpeed;
				}else{
					go.BroadcastMessage("SetStartSpeed", simAircraft.vFuseGndSpeed.magnitude, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// When both simAircraft and aircraftRig are set, this block runs second, and its
			// velocity replaces the one set above.
			if(aircraftRig){
				if(go.rigidbody){
					go.rigidbody.velocity = aircraftRig.velocity;
				}else{
					go.BroadcastMessage("SetStartSpeed", aircraftRig.velocity.magnitude, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			foreach(Collider col in collidersToIgnore){
				Physics.IgnoreCollision(go.collider, col);
			}
			go.BroadcastMessage("SetSide", mySide, SendMessageOptions.DontRequireReceiver);
			
			if(launchForce > 0){
				go.rigidbody.AddRelativeForce(Vector3.forward * launchForce);
			}			
			
			if(ownerPlayer != null){
				go.BroadcastMessage("SetOwnerPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
			}
			
			if(myTarget != null){
				go.BroadcastMessage("SetTarget", myTarget, SendMessageOptions.DontRequireReceiver);
				// Cleared so that a later shot without a target does not reuse this one.
				myTarget = null;
			}
			
			yield return new WaitForSeconds(0.1f);
			if(muzzleFlash){
				muzzleFlash.SetActive(false);
			}
			
		}
	}
}
