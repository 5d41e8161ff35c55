/*
 * Fires heat-seeking missiles at the target chosen by ActionTrackTarget. Once a second, while
 * active, it checks range and angles and fires from the next weapon pod in turn, then stays
 * inactive for fireRateInSecond until ReActivate. When weaponCount reaches zero it restores the
 * tracker's original firing range and stops for good.
 */
using UnityEngine;

public class ActionFireMissile : MonoBehaviour {

	public ActionTrackTarget actionTrackTarget;
	
	public Transform myTarget;
	public float targetDistance;
	public float targetRelativeAngle;
	
	public GameObject[] weaponPods;
	public int activePodIndex;
	
	Transform t;
	
	public float firingRange = 3000;
	float orgFiringRange;
	public float firingRangeMin = 1000;
	float firingAngleMin = 10;
	public float fireRateInSecond = 30;
	
	public bool active = false;						//when false means the non-gun weapons for the AI plane has been depleted Or AI is busy guning
	
	public int weaponCount;
	
	void Start ()
	{
		t = transform;
		
		InvokeRepeating("SlowUpdate", 1,1);
		
		active = true;
		
		weaponCount = weaponPods.Length;
		
		orgFiringRange = actionTrackTarget.firingRange;
	}
	
	void SlowUpdate ()
	{
		if (!active)
			return;
		
		myTarget = actionTrackTarget.myTarget;
		
		if (myTarget != null)
		{
			targetDistance = actionTrackTarget.targetDist;
			
			if (targetDistance >= firingRangeMin && targetDistance <= firingRange)
			{
				// Widens the tracker's firing range to this missile range; it stays widened until
				// the weapons run out.
				actionTrackTarget.firingRange = firingRange;
				
				// Angle between the two forward vectors, so a target flown from directly behind on
				// the same heading gives 0.
				targetRelativeAngle = Vector3.Angle(t.forward, myTarget.forward);
				
				if (targetRelativeAngle <= Global.maxHeatSeekLockAngle && actionTrackTarget.firingAngle <= firingAngleMin)
				{
					FireMissile();
					weaponCount--;
					
					if (weaponCount <= 0)
					{
						actionTrackTarget.firingRange = orgFiringRange;
						active = false;
						CancelInvoke("ReActivate");
					}
				}
			} 
		}
	}
	
	void FireMissile()
	{
		weaponPods[activePodIndex].BroadcastMessage("SetHeatSeekTarget", myTarget, SendMessageOptions.DontRequireReceiver);
		weaponPods[activePodIndex].BroadcastMessage("Fire");
		
		activePodIndex++;
		if (activePodIndex >= weaponPods.Length)
		{
			activePodIndex = 0;
		}
		
		active = false;
			
		Invoke ("ReActivate", fireRateInSecond);
	}
	
	void ReActivate ()
	{
		active = true;
	}
}
