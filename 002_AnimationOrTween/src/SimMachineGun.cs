/*
 * Spawns one bullet each time Fire is received and hands it its starting state. Observer copies
 * skip shots more than 2000 units from the main camera. Otherwise it plays the shot sound and
 * lights the muzzle flash for 0.1 s. The bullet is then placed, told which colliders to ignore,
 * and given the owner, side and aircraft's speed, and recoil is applied to the aircraft. Side,
 * owner, AI and observer settings arrive as messages before firing.
 */
using UnityEngine;
using System.Collections;

public class SimMachineGun : MonoBehaviour {
	
	public PhotonPlayer ownerPlayer;
	
	public int mySide = 1;

	[System.NonSerialized]
	public float recoil_factor=0;
	
	public bool bulletOutAtMuzzle = true;
	
	public SimAircraft simAircraft;
	public Rigidbody aircraftRig;
	
	public GameObject goBullet;
	
	public GameObject muzzleFlash;
	
	public Collider[] collidersToIgnore;
	
	public bool isObserver;
	
	public bool isAI;
	
	public bool testFire;
	
	private Transform t;
	
	// Use this for initialization
	void Start () {
		t = transform;
		
		if(muzzleFlash)
			muzzleFlash.SetActive(false);
	}
	
	void SetSide (int _mySide) {
		mySide = _mySide;
		
	}
	
	void SetOwnerPlayer(PhotonPlayer _ownerPlayer) {
		ownerPlayer = _ownerPlayer;
	}
	
	// for Autoflyer actually
	void SetAIMode () {	
		isAI = true;
		
	}
	
	void SetObserverMode () {
		isObserver = true;
	}
	
	void FireWithTarget (Transform target) {
		// The target is not used; the broadcast runs Fire on this object and on any child
		// component that has one.
		BroadcastMessage("Fire");
	}
	
	IEnumerator Fire() {
		
		if (isObserver && Camera.main) {
			float dist = Vector3.Distance(Camera.main.transform.position, t.position);
			if (dist > 2000f) {
				yield break;
			}
		}
		
		if (audio) {
			audio.Play();
		}
		
		if(muzzleFlash)
			muzzleFlash.SetActive(true);
		
		GameObject bullet;
		if(bulletOutAtMuzzle)
		{
			// Muzzle spawning reads muzzleFlash's position, so this mode needs muzzleFlash
			// assigned.
			bullet = Instantiate(goBullet, muzzleFlash.transform.position, t.rotation) as GameObject;
		}else
		{
			bullet = Instantiate(goBullet, t.position, t.rotation) as GameObject;
		}
		
		bullet.SetActive(true);
        // collidersToIgnore is read without a null check, so it must at least be an empty array.
        foreach(var col in collidersToIgnore)
        {
            Physics.IgnoreCollision(bullet.collider, col);
		}
		
		if(ownerPlayer != null)
		{
			bullet.BroadcastMessage("SetOwnerPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
		}

		// Observer copies leave the bullet's side at whatever default it has.
		if (!isObserver) {
			bullet.BroadcastMessage("SetSide", mySide);
		}
		
		if(simAircraft)
			bullet.BroadcastMessage("SetStartSpeed", simAircraft.vFuseGndSpeed.magnitude, SendMessageOptions.DontRequireReceiver);
		
		
		// When both simAircraft and aircraftRig are set, this second SetStartSpeed arrives last
		// and replaces the first.
		if(aircraftRig)
		{
			bullet.BroadcastMessage("SetStartSpeed", aircraftRig.velocity.magnitude, SendMessageOptions.DontRequireReceiver);

            if (recoil_factor > 0)
            {
                // Recoil is applied once per shot, pushing the aircraft backward along its forward
                // axis.
                aircraftRig.AddForce(-aircraftRig.transform.forward * recoil_factor);
            }
		}

		yield return new WaitForSeconds(0.1f);
		
		if(muzzleFlash)
			muzzleFlash.SetActive(false);
	}
}
