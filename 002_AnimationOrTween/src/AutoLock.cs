/*
 * Calls LockTarget on the assigned radar display every 0.25 seconds, starting 0.25 seconds after
 * Start.
 */
using UnityEngine;

public class AutoLock : MonoBehaviour
{
	private float time_period = 0.25f;
	
	public FireRadarDisplay fireRadar;

	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate", time_period, time_period);
	}
	
	private void SlowUpdate(){
		fireRadar.LockTarget();
	}
}
