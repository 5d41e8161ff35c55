using UnityEngine;

public class SimBomb : MonoBehaviour
{
	public PhotonPlayer ownerPlayer;
	public float mySide = 1f;
	public float damage = 10000;
	public float damageRadius = 100f;
	public GameObject Explosion_prefab;

	public Collider[] collidersToIgnore;

	public bool isTumble;
	bool isArmed;
	float dropTime;


	// Use this for initialization
	void Start ()
	{
		if (collidersToIgnore != null)
		{
			foreach(Collider col in collidersToIgnore)
			{
				Physics.IgnoreCollision(gameObject.collider, col);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// No damage for 0.5 s after release and before Fire sets isArmed, so a bomb cannot
		// detonate on its own carrier.
		if (Time.time - dropTime > 0.5f && isArmed && other.gameObject.layer != 16		// 16: my aircraft
		    && other.gameObject.layer != 17 && other.gameObject.layer != 9				// 17: AIRCRAFT MAYBE?	9: MY AIM/TARGET
		    && other.tag != "aimSpotUSA" && other.tag != "aimSpotNVA")
		{
			Collider[] hitColliders = Physics.OverlapSphere(transform.position, damageRadius);
			foreach (Collider hitCol in hitColliders)
			{
				bool shouldIgnore = false;
				// The ignore flags are cumulative. A collider matching any one check is skipped.
				if (hitCol.tag == "MyAircraftBody" || hitCol.tag == "aimSpotUSA" || hitCol.tag == "aimSpotNVA" || hitCol.tag == "Player") {shouldIgnore = true;}			//Ignore any damage to self
				if (hitCol.GetType() == typeof(WheelCollider)) {shouldIgnore = true;}			//Ignore WHEEL damage
				if (hitCol.gameObject.layer == 16) {shouldIgnore = true;}														//My aircraft
				
				if (!shouldIgnore)
				{
					// Damage falls off by 1 per metre: 10000 at the centre gives 9950 at 50 m. It
					// is clamped at 0.
					float finalDmg = damage - Vector3.Distance(hitCol.transform.position, transform.position);
					if (finalDmg <= 0) finalDmg = 0f;
					if (ownerPlayer != null)
					{
						// The owner is sent both up and down the hierarchy so a damage receiver on
						// either side records the kill credit.
						hitCol.SendMessageUpwards("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
						hitCol.BroadcastMessage("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
					}

					// x is the damage and y the side. An observer bomb sends side -1.
					hitCol.SendMessageUpwards("Damage", new Vector2(finalDmg, mySide), SendMessageOptions.DontRequireReceiver);
				}
			}

			// Destroy the bomb at this point
			Destroy(gameObject);

			// Optionally create an explosion
			if (Explosion_prefab)
			{
				// Spawn an explosion where the bomb impacted
				Instantiate(Explosion_prefab, transform.position, Quaternion.identity);
			}
		}
	}

	void SetOwnerPlayer(PhotonPlayer _ownerPlayer)
	{
		ownerPlayer = _ownerPlayer;
	}

	void Fire()
	{
		//Make the joints appear as if they are detached
		Destroy(gameObject.GetComponent<FixedJoint>());
		Destroy(gameObject.GetComponent<HingeJoint>());

		//Play release sound
		if (audio) audio.Play();

		//Flag as actively falling (so it won't damage the mothership at release)
		isArmed = true;
		dropTime = Time.time;

		//Abracadabra to make it more beliveable. Let the bomb fly for some tiny duration while attached with its plane.
		if (isTumble)
		{
			rigidbody.AddRelativeTorque(new Vector3(Random.Range(0f,20f), Random.Range(0f,100f), 0));
		}

		// The bomb stays parented for 3 s after release and then detaches.
		Invoke("BreakFree", 3f);
	}

	void BreakFree()
	{
		transform.parent = null;
	}

	void SetObserverMode()
	{
		mySide = -1;
	}

	void SetStartSpeedV3(Vector3 v)
	{
		rigidbody.velocity = v;
	}
}
