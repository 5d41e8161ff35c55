/*
 * Runs the breakup of a wrecked object. On start it spawns an explosion and schedules camera
 * pivots and a chain of part detachments. Each detachment gives one part a Rigidbody with random
 * mass and schedules the next one, working from the last array entry down to the first. The first
 * collision with layer 8 speeds up the remaining breakup and either destroys the object or starts
 * a 30-second DestroyMe. Hitting water destroys the object at once.
 */
using UnityEngine;
using System.Collections;

public class RuinedScript : MonoBehaviour
{
	public GameObject[] CameraPivot_prefabs;
	public GameObject[] goParts;

	public GameObject Explosion_prefab;
	public GameObject Smoke_prefab;
	public GameObject waterSplash;

	public int partCount;
	public bool isExploded;
	public bool autoDestroy = true;
	float breakMinDelay;
	/// <summary>
	/// This is the upper bound of the random delay between part detachments; OnCollisionEnter sets
	/// it to 0.
	/// </summary>
	float breakMaxDelay = 1.0f;

	void Start()
	{
		if (Explosion_prefab)
			Instantiate(Explosion_prefab, transform.position, transform.rotation);

		partCount = goParts.Length;
		// SlowStart is scheduled through Invoke with no delay instead of being called directly.
		Invoke("SlowStart", 0.0f);
		Invoke("BreakAPart", Random.Range(breakMinDelay, breakMaxDelay));
	}

	/// <summary>
	/// The count is decremented before indexing, so with 3 parts the calls detach indices 2, 1 and
	/// 0, and the fourth call finds -1 and stops the chain. A null slot is skipped but still
	/// rescheduled.
	/// </summary>
	void BreakAPart()
	{
		partCount--;
		if (partCount >= 0)
		{
			GameObject goPart = goParts[partCount];
			if (goPart)
			{
				goPart.AddComponent<Rigidbody>();
				goPart.rigidbody.mass = Random.Range(500.0f, 2000.0f);
			}
		
			Invoke("BreakAPart", Random.Range(breakMinDelay, breakMaxDelay));
		}

	}

	void SlowStart()
	{
		GameObject ejectedPilot = GameObject.FindGameObjectWithTag("EjectedPilot");
		// If an object tagged EjectedPilot exists, no camera pivots are spawned.
		if (ejectedPilot)  return;		//If pilot is still alive, no camara pivot needed

		foreach(GameObject go in CameraPivot_prefabs)
		{
			Instantiate(go, transform.position, transform.rotation);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		// isExploded limits this to one handled impact, and the break statements limit it to the
		// first matching contact point.
		if (isExploded) return;
		foreach (ContactPoint hit in collision.contacts)
		{
			if (hit.otherCollider.gameObject.layer == 8)
			{
				// With a zero maximum, Random.Range(0, 0) returns 0, so every later part detaches
				// with no delay.
				breakMaxDelay = 0.0f;
				isExploded = true;

				if (Explosion_prefab)
					Instantiate(Explosion_prefab, transform.position, transform.rotation);

				if(collision.relativeVelocity.magnitude > 50f && autoDestroy)	//Blast ! Destroy !
				{
					if (Smoke_prefab)
					{
						GameObject goFireSmoke = (GameObject)Instantiate(Smoke_prefab, transform.position, transform.rotation);
						// The smoke is parented to this object's parent rather than to this
						// object, so it survives the Destroy that follows.
						goFireSmoke.transform.parent = transform.parent;
					}
					Destroy(gameObject);
				}
				else															//Still flyable fragments, DO NOT DESTROY !!!
				{
					// A slower impact keeps the object and starts the delayed DestroyMe on it and
					// its children.
					BroadcastMessage("DestroyMe");
				}

				break;
			}

			if (hit.otherCollider.gameObject.layer == 4)	//Water impact
			{
				if (waterSplash)
				{
					Instantiate(waterSplash, hit.point, Quaternion.identity);
				}

				Destroy(gameObject);
				break;
			}

		}
	}

	IEnumerator DestroyMe()
	{
		yield return new WaitForSeconds(30f);
		
		//Destroy object automatically after 30 secs
		if (autoDestroy)
		{
			Destroy(gameObject);
		}
		
}
}
