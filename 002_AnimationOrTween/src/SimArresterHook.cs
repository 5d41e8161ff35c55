using UnityEngine;

public class SimArresterHook : MonoBehaviour
{
	public Rigidbody aircraftRig;
	public Transform caughtWire;
	public Transform tHookTop;
	public SimAircraftHookControl hookController;
	Transform t;
	Transform tRef;
	float maxHookAngle = 310.0f;

	// Use this for initialization
	void Start ()
	{
		t = transform;
		// tRef is created 2 s after start; a wire caught before that leaves the hook's angle as it is.
		Invoke("SlowStart", 2.0f);
	}

	void SlowStart()
	{
		t = transform;
		// The helper sits at the hook pivot with zero rotation, so LookAt returns the pitch toward
		// the wire in the parent's frame.
		tRef = new GameObject().transform;
		tRef.parent = t.parent;
		tRef.localPosition = Vector3.zero;
		tRef.localEulerAngles = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!hookController.hookDown)
		{
			if(caughtWire != null)
			{
				// Raising the hook frees the wire, which otherwise keeps braking the aircraft.
				caughtWire.BroadcastMessage("ReleaseNow");
				caughtWire = null;
			}

			t.localEulerAngles = Vector3.zero;
			collider.enabled = false;
		}
		else if(caughtWire)
		{
			// The collider is turned off while a wire is held, so a second wire cannot grab the
			// hook.
			collider.enabled = false;
		}
		else{
			collider.enabled = true;
		}

		if (caughtWire && tRef)
		{
			tRef.LookAt(caughtWire);
			float localEulerAngleX = Mathf.Max(Mathf.DeltaAngle(0, tRef.localEulerAngles.x), maxHookAngle - 360);
			t.localEulerAngles = new Vector3(localEulerAngleX, 0, 0);
		}
	}
}
