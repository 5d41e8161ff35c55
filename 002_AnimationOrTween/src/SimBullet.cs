using UnityEngine;

public class SimBullet : MonoBehaviour
{
	public PhotonPlayer ownerPlayer;
	/// <summary>
	/// y of the Damage vector is this value, so receivers use it to tell sides apart.
	/// </summary>
	public int mySide = 1;							//-1 is enemy, 1 is friendly
	public bool isExplosive = true;

	float speed = 480f;
	public float damage = 7f;
	public GameObject splashOnTerrain;
	public GameObject splashOnMetal;
	public GameObject splashExplosive;

	Transform tr;
	float startSPD;			//From the gun

	void OnEnable()
	{
		tr = transform;
	}

	void SetSide(int side)
	{
		mySide = side;
	}

	void SetOwnerPlayer(PhotonPlayer _ownerPlayer)
	{
		ownerPlayer = _ownerPlayer;
	}

	void SetStartSpeed(float startSpeed)
	{
		startSPD = startSpeed;
	}

	void OnTriggerEnter(Collider other)
	{
		//Do not bother if bullet is shooting self
		if (other.gameObject.layer != 16 && other.gameObject.layer != 17 && other.gameObject.layer != 9		// 16: my aircraft	17: AIRCRAFT MAYBE?		9: MY AIM/TARGET
		    && other.tag != "aimSpotUSA" && other.tag != "aimSpotNVA")
		{
			if (ownerPlayer != null)
			{
				other.SendMessageUpwards("SetLastDamageByPlayer", ownerPlayer, SendMessageOptions.DontRequireReceiver);
			}

			// x is the damage and y the side, matching the format SimBomb sends.
			other.SendMessageUpwards("Damage", new Vector2(damage, mySide), SendMessageOptions.DontRequireReceiver);
			
			if (isExplosive)	// Black puff explosion
			{
				Instantiate(splashExplosive, tr.position, Quaternion.identity);
			}
			else if(other.material.name=="Metal (Instance)")	// Rebound bullet impact
			{
				Instantiate(splashOnMetal, tr.position, Quaternion.identity);
			}
			else   //Normal bullet impact
			{
				Instantiate(splashOnTerrain, tr.position, Quaternion.identity);
			}

			// Destroy the bullet
			Destroy(gameObject);
		}
	}

	void FixedUpdate()
	{
		// Speed is the base 480 plus the gun's start speed. The bullet moves in a straight line
		// through Translate, not physics.
		tr.Translate(Vector3.forward * (speed + startSPD) * Time.deltaTime);
	}


}
