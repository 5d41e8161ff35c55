/*
 * Works out from ground speed, climb angle and height above myTarget how far ahead a bomb would
 * land. It sets dropNow while the target is within that distance plus carpetRadius and on an
 * allowed bearing. DropBomb then broadcasts Fire to bombRack every dropRate seconds while dropNow
 * holds. When autoFindTarget is on, a tag search supplies the target every 5 s.
 */
using UnityEngine;

public class AI_Bombardier : MonoBehaviour 
{
	public SimAircraft acf;
	public Transform myTarget;	
	public GameObject bombRack;
	public string targetTag = "MainTarget";
	
	public float carpetRadius = 500;
	
	public float height = 0;
	public float timeToSplat = 0;
	public float myV = 0;
	
	public bool dropNow = false;
	public float dropRate = 0.5f;
	public float distToDrop = 0;
	public float targetDist2D;
	
	public bool autoDropBomb = true;
	public bool autoFindTarget = true;
	
	public float myDrag = 0.010f;
	public float myWeight = 227.0f;

	private float g = 9.80665f;
	
	private Transform t;
	private Transform tLooker;
	
	private float myAngle = 0;
	
	// Use this for initialization
	void Start () 
	{
		t = transform;
		if(autoFindTarget)
			InvokeRepeating("FindTarget", 5.0f,5.0f);
		
		if(autoDropBomb)
			InvokeRepeating("DropBomb", dropRate, dropRate);
		
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		tLooker.name = "tLooker";
		
	}
	
	
	
	
	void DropBomb()
	{
		if(dropNow)
		{
			bombRack.BroadcastMessage("Fire");
			
		}
	}
	
	void Update()
	{
		if(myTarget)
		{
			myV = acf.vFuseGndSpeed.magnitude;	
			// The factor is pi/180, so this is the climb angle in radians.
			myAngle = (90-Vector3.Angle(Vector3.up, acf.myRigid.velocity))*0.017453292f;
			
			height = t.position.y-myTarget.position.y;
			// Gives the drag-free fall range, scaled by a correction from myDrag and myWeight. In
			// level flight the sine terms vanish, leaving v*sqrt(2h/g): 100 m/s from 490 m above
			// gives a 10 s fall and about 1000 m.
			distToDrop = myV*Mathf.Cos(myAngle)*(myV*Mathf.Sin(myAngle)+ Mathf.Sqrt(myV*myV*Mathf.Pow(Mathf.Sin(myAngle),2.0f) + 2.0f * g * height))/g * (1.0f - (4.0f * myDrag * myV * Mathf.Sin(myAngle))/(3.0f*myWeight*g));
			
			targetDist2D = Vector2.Distance(new Vector2(t.position.x, t.position.z), new Vector2(myTarget.position.x, myTarget.position.z));
			
			tLooker.LookAt(myTarget);
			
			if(targetDist2D<(distToDrop+carpetRadius))
			{
				// localEulerAngles read 0..360, so only local yaw and roll readings from 0 to 90
				// degrees allow a drop.
				if(	tLooker.localEulerAngles.y<=90.0f 
				&&  tLooker.localEulerAngles.z<=90.0f)
				{
					dropNow = true;
				}
				else
				{
					dropNow = false;
				}
			}
			else
			{
				dropNow = false;
			}
		}

	}
	
	void FindTarget()
	{
		GameObject gTarget = GameObject.FindGameObjectWithTag(targetTag);
		if(gTarget)
		{
			myTarget = gTarget.transform;
		}
	}
	
	/// <summary>
	/// The weight and drag set here feed the correction term in Update.
	/// </summary>
	void SetBombWeight(float weight)
	{
		Debug.Log("AI_Bombardier: Set weight to: "+weight);
		myWeight = weight;
	}
	
	void SetBombDrag(float drag)
	{
		Debug.Log("AI_Bombardier: Set drag to: "+drag);
		myDrag = drag;
	}
	
}
