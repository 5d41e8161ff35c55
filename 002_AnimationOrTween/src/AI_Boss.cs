/*
 * Every 5 s this spawns one AI prefab at a spawn spot, keeping at most maxNumberOfInstances alive.
 * Once totalNumberOfInstances have been spawned, it detaches its children and destroys itself.
 * Spawning uses PhotonNetwork.Instantiate when connected and plain Instantiate otherwise. Every 2
 * s it also finds the Player-tagged object. Unless detachAIs is set, it deactivates all spawned
 * AIs while that player is farther than maxPlayerDistance and reactivates them when closer.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_Boss : MonoBehaviour
{
	public GameObject player;
	public GameObject[] AI_prefabs;
	public Transform[] spawnSpots;
	public Transform tHome;
	public int maxNumberOfInstances = 6;
	public int totalNumberOfInstances = 12;
	public List<GameObject> AI_instances = new List<GameObject>();
	public int counter;
	
	public bool randomSpawn = true;
	public float randomSpawnRadius = 100; 
	
	public float maxPlayerDistance = 2000;
	public bool trackPlayerDistance = true;
	public float playerDistance;
	public bool detachAIs = false;
	
	private int prevSpawnSpotID;
	
	private Transform t;
	private Transform tPlayer;
	// Use this for initialization
	void Start () 
	{
		t = transform;
		
		if(!PhotonNetwork.connected)
		{
			Debug.Log("Spawning AIs local mode");
		}
		else
		{
			Debug.Log("Start Spawning AIs over Network");
		}
		
		
		InvokeRepeating("SlowUpdate",5.0f,5.0f);
		if(trackPlayerDistance)
		{
			InvokeRepeating("SlowUpdate_2s",2.0f,2.0f);
		}	
	}
	
	void SlowUpdate_2s()
	{

		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			
			if(player)
				tPlayer = player.transform;
		}
		else
		{
			if(tPlayer)
			{
				playerDistance = Vector3.Distance(t.position, tPlayer.position);
				
				if(!detachAIs)
				{
					
					if(playerDistance>maxPlayerDistance)
					{
						foreach(GameObject ai in AI_instances)
						{
							if(ai)
								ai.SetActive(false);
						}
					}
					else
					{
						foreach(GameObject ai in AI_instances)
						{
							if(ai)
								ai.SetActive(true);
						}
					}
					
				}	
				
			}	
		}
	}
	
	void SlowUpdate()
	{
		if(counter == totalNumberOfInstances)
		{
			t.DetachChildren();
			Destroy(this.gameObject);
		}
		
		// Destroyed AIs turn into null references, and removing them frees room under
		// maxNumberOfInstances.
		for(int i=0; i<AI_instances.Count; i++)
		{
			if(AI_instances[i]==null)
			{
				AI_instances.RemoveAt(i);	
			}
		}
		
		if(AI_instances.Count < maxNumberOfInstances && counter < totalNumberOfInstances)
		{
			int index = UnityEngine.Random.Range(0, spawnSpots.Length);
			
			// With three or more spots, the same spot never comes twice in a row; with one or two,
			// repeats are allowed.
			if(spawnSpots.Length>2)
			{
				while(index == prevSpawnSpotID)
				{
					index = UnityEngine.Random.Range(0, spawnSpots.Length);
				}	
			}
			
			prevSpawnSpotID = index;
			counter++;
			
			Vector3 spawnVector = Vector3.zero;
			
			if(randomSpawn)
			{
				// The offset is uniform over a square of side randomSpawnRadius centred on the
				// spot, at the spot's height: a radius of 100 gives up to 50 units each way on x
				// and z.
				spawnVector = new Vector3(UnityEngine.Random.Range(-randomSpawnRadius/2.0f,randomSpawnRadius/2.0f), 
												0, 
												UnityEngine.Random.Range(-randomSpawnRadius/2.0f,randomSpawnRadius/2.0f));
			}
			
			GameObject myAI = null;
			if(PhotonNetwork.connected)
			{
				// The spot name and offset go to other clients as Photon instantiation data.
				object[] parameters = new object[2];
				parameters[0] = spawnSpots[index].name;
				parameters[1] = spawnVector;
				
				
				myAI = PhotonNetwork.Instantiate(AI_prefabs[UnityEngine.Random.Range(0, AI_prefabs.Length)].name, spawnSpots[index].position+spawnVector, 
											spawnSpots[index].rotation, 0, parameters);
			}
			else
			{
				myAI = (GameObject) Instantiate(AI_prefabs[UnityEngine.Random.Range(0, AI_prefabs.Length)], 
												spawnSpots[index].position+spawnVector, spawnSpots[index].rotation);
			}
			
			if(tHome!=null && myAI !=null)
				myAI.BroadcastMessage("SetHome", tHome, SendMessageOptions.DontRequireReceiver);
			
			if(!detachAIs)
				myAI.transform.parent = t;
			
			AI_instances.Add(myAI);
		}
	}
	
	
}
