/*
 * Models a deck arresting wire. A hook with a SimArresterHook entering this trigger becomes linked
 * to the wire: the wire stores the aircraft's rigidbody and the hook's top point, and the hook
 * gets this transform as caughtWire. While linked, FixedUpdate drags the aircraft and draws both
 * wire halves to the hook. ReleaseNow, which the hook sends, drops the link.
 */
using UnityEngine;

public class SimArresterWire : MonoBehaviour
{
	public float wireMinLen = 5.0f;
	public float wireLen;
	Transform t;

	public Transform tAircraft;
	Transform tHookTop;
	Transform tHook;

	public Rigidbody rigAircraft;

	public Transform tLeftMail;		// hook mail Left
	public Transform tRightNail;	// hook mail Right
	public LineRenderer wireRenderer1;
	public LineRenderer wireRenderer2;

	float wireStrenFactor = 400f;	

	// Use this for initialization
	void Start ()
	{
		t = transform;
	}
	
	void FixedUpdate ()
	{
		if (tAircraft)
		{
			wireLen = Vector3.Distance(tAircraft.position, t.position);
			if(wireLen > wireMinLen)
			{
				// Example: at 60 m/s with wireLen 10, the force is 60 × 400 × 10 = 240,000
				// opposite the velocity, applied at the hook top. The drag grows with both speed
				// and distance, and there is none within wireMinLen.
				rigAircraft.AddForceAtPosition(-rigAircraft.velocity * wireStrenFactor * wireLen, tHookTop.position);
			}


			// Update wire line
			if (tHookTop)
			{
				wireRenderer1.SetPosition(0, tLeftMail.position);
				wireRenderer1.SetPosition(1, tHookTop.position);
				wireRenderer2.SetPosition(0, tRightNail.position);
				wireRenderer2.SetPosition(1, tHookTop.position);
			}

		}
		else {	/// wire released or sim is off
			// When nothing is caught, both renderers are drawn straight between the two anchor
			// points.
			wireRenderer1.SetPosition(0, tLeftMail.position);
			wireRenderer1.SetPosition(1, tRightNail.position);
			wireRenderer2.SetPosition(0, tRightNail.position);
			wireRenderer2.SetPosition(1, tLeftMail.position);
		}

	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "PlayerHook")
		{
			audio.Play();

			SimArresterHook script = other.GetComponent<SimArresterHook>();
			if(script)
			{
				tHook = other.transform;
				tHookTop = script.tHookTop;
				script.caughtWire = t;
				rigAircraft = script.aircraftRig;
				tAircraft = script.aircraftRig.transform;
			}
		}
	}

	/// <summary>
	/// This clears every reference that FixedUpdate uses, which sends FixedUpdate back to the
	/// straight-wire branch.
	/// </summary>
	void ReleaseNow()
	{
		if(tAircraft)	tAircraft = null;
		if(tHook)		tHook = null;
		if(tHookTop)	tHookTop = null;
		if(rigAircraft) rigAircraft = null;
	}
}
