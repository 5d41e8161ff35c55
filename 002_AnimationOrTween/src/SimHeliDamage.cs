/*
 * Turns incoming Damage messages into a helicopter's crash sequence. Hits from the helicopter's
 * own side are ignored. At or below 20 percent health each hit replays the alarm, and the first
 * such hit starts a recurring burn. That first hit also spawns smoke and flames, broadcasts
 * Explode, and then either fails a random rotor with an engine failing 5 to 9 seconds later, or
 * fails an engine at once.
 */
using UnityEngine;
using System;

public class SimHeliDamage : MonoBehaviour {
	
	public SimDamagablePart simDamagable;
	
	public GameObject[] smokeFlames;
	
	public AudioSource alarm;
	
	public GameObject[] rotors;
	public GameObject[] engines;
	
	private bool isExploded;
	
	private bool isBurning;
	
	private float minimumHealth = 20;
	
	public bool test;
	
	void InstantiateSmokeFlames () {
		// cam shake smoke start
		SendMessageUpwards("InstantiateSmokeFlamesNET", SendMessageOptions.DontRequireReceiver);
		
		
		foreach (GameObject flame in smokeFlames) {
			GameObject flames = (GameObject)Instantiate(flame);
			flames.transform.parent = transform;
			flames.transform.localPosition = Vector3.zero;
		}
		
	}
	
	void Damage (Vector2 vDamage) {
		
		if (simDamagable == null) {
			return;
		}
		
		float side = vDamage.y;
		// y of the damage vector is the attacker's side, so hits from this helicopter's own side
		// do nothing.
		if (side == simDamagable.mySide) {
			return;
		}
		
		if (simDamagable.health_percent <= minimumHealth) {
			if (!isBurning) {
				isBurning = true;
				// The burn interval is chosen once, between 2 and 5 seconds, and isBurning keeps a
				// second repeat from starting.
				InvokeRepeating("BurnUpdate", 0.0f, UnityEngine.Random.Range(2f, 5f));
			}
			
			if (alarm) {
				alarm.Play();
			}
			
			if (!isExploded) {
				
				InstantiateSmokeFlames();
				
				BroadcastMessage("Explode");
				
				isExploded = true;
				
				// Int Random.Range excludes its maximum, so this is 1 or 2.
				int i = UnityEngine.Random.Range(1, 3);
				
				switch (i) {
				
				case 1:
					
					if(rotors.Length>0)
					{
						rotors[UnityEngine.Random.Range(0, rotors.Length)].BroadcastMessage("RotorFailed");

                        // Integer Random.Range excludes its maximum, so the delayed engine failure
                        // comes after 5 to 9 whole seconds.
                        Invoke("EngineFailNow", UnityEngine.Random.Range(5, 10));
					}
					break;
					
				case 2:	
					EngineFailNow();
					break;
				}
				
				
			}
		}
	}
	
	void BurnUpdate () {
		// Each tick deals 1% of total health with side 0, e.g. 5 per tick for a total of 500; the
		// broadcast also reaches this component's own Damage.
		BroadcastMessage("Damage", new Vector2(0.01f * simDamagable.health_total, 0));
	}
	
	void EngineFailNow () {
		if(engines.Length>0)
		{
			engines[UnityEngine.Random.Range(0, engines.Length)].BroadcastMessage("EngineFailed");
		}
	}
}
