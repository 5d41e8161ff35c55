using UnityEngine;

public class SimBulletLeadCalc : MonoBehaviour
{
	public Rigidbody myRigid;
	public LayerMask targetLayer;
	public SimRadar radar;
	public SimRangeDisplay rangeDisplay;
	public Transform myTarget;
	public float targetDist;
	public float timeToTarget;

	Transform tAimPoint;
	GameObject goAimPoint;
	Transform t;

	// Use this for initialization
	void Start ()
	{
		//Player invisible. No lead calculatio needed
		if(GlobalNetwork.isNoOutsideView) return;

		if (Global.onlineMode != Global.OnlineMode.OFFLINE)
		{
			radar.targetLayer = targetLayer;
		}
		
		t = transform;
		tAimPoint = new GameObject().transform;
		tAimPoint.parent = transform;
		tAimPoint.localPosition = Vector3.zero;
		// Layer 9 and the AimSpot tag put the aim point on a layer SimBullet and SimBomb skip on
		// layer alone.
		tAimPoint.gameObject.layer = 9;		// ignore CockpitCamera
		
		tAimPoint.gameObject.AddComponent<SphereCollider>();
		tAimPoint.collider.isTrigger = true;
		tAimPoint.tag = "AimSpot";
		goAimPoint = tAimPoint.gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (goAimPoint)
		{
			myTarget = rangeDisplay.tLockedTarget;
			if (myTarget != null && myTarget.rigidbody != null)
			{
				goAimPoint.SetActive(true);
				targetDist = Vector3.Distance(t.position, myTarget.position);
				timeToTarget = targetDist / 480f;					//480m/second is a average speed of a 50-60 cal machine gun
				// Leads by relative velocity over flight time: a target 960 m away gives 2 s.
				tAimPoint.position = myTarget.position + (myTarget.rigidbody.velocity - myRigid.velocity) * timeToTarget;
			}
			else{
				goAimPoint.SetActive(false);
			}
		}
	}

}
