/*
 * Flies an unguided rocket straight ahead at its own speed plus the speed inherited from the
 * launcher, given by SetStartSpeed. Half a second after it is enabled, any contact with a collider
 * outside the excluded layers and tags sets off an area blast. Every collider inside damageRadius
 * then gets owner attribution and a Damage message. An explosion is spawned and the rocket is
 * destroyed.
 */
using UnityEngine;

public class SimRocket : MonoBehaviour {
	
	public PhotonPlayer ownerPlayer;
	
	
	public float mySide = 1f;

	public float speed = 340f;
	
	public GameObject ExplosionPrefab;

	public float damage = 32;
	
	public float damageRadius = 50;
	
	public Transform myTarget;
	
	public float startSPD;
	
	private Transform tr;
	
	private float startTime;
	
	void OnEnable () {
		tr = transform;
		
		startTime = Time.time;
	}
	
	void OnTriggerEnter (Collider other) {
		// Entry runs the same check as exit, so a contact counts whether it starts or ends the
		// overlap.
		OnTriggerExit(other);
	}
	
	void OnTriggerExit (Collider other) {
		
		// Half a second of grace after enabling keeps the rocket from detonating on the launcher.
		if (Time.time - startTime > 0.5f) {
			
			if (other.gameObject.layer!=16 && other.gameObject.layer!=17 && other.tag!="aimSpotUSA" && other.tag!="aimSpotNVA" && other.gameObject.layer!=9) {
				
				// something was hit
				
				Collider[] cols = Physics.OverlapSphere(tr.position, damageRadius);
				
				// Damage goes out once per collider, so a target with three colliders in range
				// takes 3 × 32 = 96 at default damage.
				foreach (Collider col in cols) {
					
					if(ownerPlayer != null)
					{
						col.SendMessageUpwards("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
						col.BroadcastMessage("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
					}

					col.SendMessageUpwards("Damage", new Vector2(damage, mySide), SendMessageOptions.DontRequireReceiver);
				}
				
				Instantiate(ExplosionPrefab, tr.position, Quaternion.identity);

                Destroy(gameObject);
			}
		}
	}
	
	void FixedUpdate () {
		// Moves along local forward each step, e.g. 340 + 200 inherited = 540 units per second.
		tr.Translate(Vector3.forward * (speed+startSPD) * Time.deltaTime);
	}

	void SetStartSpeed (float startSpeed) {
		startSPD = startSpeed;
	}

	void SetTarget (Transform newTarget) {
		myTarget = newTarget;
	}
	
	void SetSide (float side) {
		mySide = side;
	}
	
	void SetOwnerPlayer (PhotonPlayer _ownerPlayer) {
		ownerPlayer = _ownerPlayer;
	}
}
