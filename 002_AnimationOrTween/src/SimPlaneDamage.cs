/*
 * Handles a plane going down. Start picks a random health threshold between 20 and 80. Each Damage
 * message waits half a second and then checks health against it. Every hit below the threshold
 * zeroes angular drag and replays the alarm. The first such hit also makes the wreck stop looking
 * like a live target, starts a recurring burn, spawns smoke and flames and broadcasts Explode. It
 * then shuts down the left wings, right wings or elevators, chosen at random, and fails every
 * engine in all three cases.
 */
using UnityEngine;
using System.Collections;

public class SimPlaneDamage : MonoBehaviour {
	
	public GameObject[] smokeFlames;
	
	public GameObject[] LeftWings;
	
	public GameObject[] RightWings;
	
	public GameObject[] Engines;

    public GameObject[] Elevators;

    public SimDamagablePart simDamagable;
	
	public AudioSource alarm;
	
	public float minimumHealth;
	
	private float minimumHealthMin = 20;
	
	private float minimumHealthMax = 80;
	
	private bool isExploded;
	
	public bool test;

    public bool testBig;

	public GameObject secondAimPoint;

	void Start () {
		// The float overload of Random.Range gives any value from 20 to 80, so planes differ in
		// how soon they go down.
		minimumHealth = UnityEngine.Random.Range(minimumHealthMin, minimumHealthMax);
	}
	
	void InstantiateSmokeFlames () {
		// cam shake smoke start
		SendMessageUpwards("InstantiateSmokeFlamesNET", SendMessageOptions.DontRequireReceiver);
		
		// instantiate fire and smoke effects
		foreach (GameObject flame in smokeFlames) {
			GameObject flames = (GameObject)Instantiate(flame);
			flames.transform.parent = transform;
			flames.transform.localPosition = Vector3.zero;
		}
	}
	
	IEnumerator Damage (Vector2 vDamage) {
		// Health is read half a second after the message arrives, not at the moment of the hit.
		yield return new WaitForSeconds(0.5f);
		
		if(simDamagable != null)
		{
			if(simDamagable.health_percent<=minimumHealth)
			{
				if(rigidbody)
				{
					rigidbody.angularDrag = 0;
				}
				
				
				if(alarm)
				{
					alarm.Play();
				}

				
				if (!isExploded) {
					// Only non-player planes lose their layer and tag; all downed planes get the
					// name suffix and lose the second aim point's layer.
					if (gameObject.tag != "Player") {
						gameObject.layer = 0;
						gameObject.tag = "Untagged";
					}
					gameObject.name += "_Downed";
					if(secondAimPoint!=null)
						secondAimPoint.layer = 0;
					
					
					InvokeRepeating("BurnUpdate", 0.0f, UnityEngine.Random.Range(1f, 5f));
					// cam shake smoke start
					InstantiateSmokeFlames();
					
					BroadcastMessage("Explode");
					
					
					isExploded = true;
					
					// Integer Random.Range excludes 4, so this picks case 1, 2 or 3.
					int i = UnityEngine.Random.Range(1, 4);
					
					switch (i) {
					case 1:
						
						foreach (GameObject go in LeftWings) {
							go.SetActive(false);
						}
						
						foreach (GameObject go in Engines) {
							go.BroadcastMessage("EngineFailed", SendMessageOptions.DontRequireReceiver);
						}
						
						break;
					case 2:
						foreach (GameObject go in RightWings) {
							go.SetActive(false);
						}
						
						foreach (GameObject go in Engines) {
							go.BroadcastMessage("EngineFailed", SendMessageOptions.DontRequireReceiver);
						}
						break;
					case 3:
						foreach (GameObject go in Elevators) {
							go.SetActive(false);
						}
						
						foreach (GameObject go in Engines) {
							go.BroadcastMessage("EngineFailed", SendMessageOptions.DontRequireReceiver);
						}
						break;
					}
					
					
					
				}
				
				
			}
		}
	}
	
	void BurnUpdate () {
		// Deals 1% of total health per tick with side 0; it also reruns this component's Damage,
		// where isExploded stops the one-time effects from repeating.
		BroadcastMessage("Damage", new Vector2(0.01f * simDamagable.health_total, 0), SendMessageOptions.DontRequireReceiver);
	}
}
