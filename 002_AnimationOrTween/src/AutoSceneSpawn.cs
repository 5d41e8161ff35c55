/*
 * Spawns a networked scene object at this transform after a delay and can respawn it or remove the
 * spawner around it. Start schedules SlowStart for 3 seconds plus delaySpawn plus a random extra
 * of up to randomDelay. SlowStart spawns once and, if enabled, checks every 60 seconds whether the
 * spawned object is gone and replaces it. Only the master client spawns; it passes the rotation,
 * the offset from sea level, the network time and the target side code as instantiation data.
 */
using UnityEngine;

public class AutoSceneSpawn : MonoBehaviour {

	public bool isOfflineOnly = false;
	
	public GameObject objectNetworkPrefab;
	public float delaySpawn = 5;
	public float skillIndex = 1.0f;
	public float randomDelay = 0;
	public int primaryTargetSideCode = 0;
	
	public GameObject sceneObj;
	public bool autoRespawnWhenDestroyed = false;
	public bool autoRespawnAct = false;
	public bool autoDestroy = false;
	public Transform[] wayPoints;
	Transform tSeaLevel;

	void Start () {
		if(isOfflineOnly && !PhotonNetwork.offlineMode)
		{
			// Destroy takes effect only after the current frame's updates, so the rest of Start
			// still runs on this call.
			Destroy(gameObject);
		}
	    
		Invoke("SlowStart",3 + delaySpawn + Random.Range(0, randomDelay));
		// An object tagged SeaLevel must exist; its position is the reference for the offset sent
		// at spawn.
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	void AutoRespawn()
	{
		// A new object is spawned only after the previous one has been destroyed.
		autoRespawnAct = true;
		if(sceneObj == null)
		{
			SpawnSceneObj();
		}
	}
	
	void AutoDestroy()
	{
		if(sceneObj == null)
		{
			GameObject.Destroy(gameObject);
		}
	}
	
	void SlowStart () {
		SpawnSceneObj();
		if(autoRespawnWhenDestroyed)
		{
			InvokeRepeating("AutoRespawn",60, 60);
		}
	}
	
	void SpawnSceneObj()
	{
		if(PhotonNetwork.isMasterClient)
		{
			var instObjectData = new object[] { gameObject.transform.rotation, gameObject.transform.position - tSeaLevel.position, PhotonNetwork.time, primaryTargetSideCode };
			sceneObj = PhotonNetwork.InstantiateSceneObject(objectNetworkPrefab.name, gameObject.transform.position, gameObject.transform.rotation, 0, instObjectData);
			// Position and rotation are applied again after instantiation so the object matches
			// this spawner exactly.
			sceneObj.transform.position = gameObject.transform.position;
			sceneObj.transform.rotation = gameObject.transform.rotation;
			if(wayPoints.Length > 0)
			{
				// The skill index is sent only together with waypoints.
				sceneObj.BroadcastMessage("SetActionWaypoint", wayPoints);
				sceneObj.BroadcastMessage("SetSkillIndex", skillIndex);
			}
			if(autoDestroy)
			{
				// After 5 seconds, polls every 2 seconds and removes this spawner once its spawned
				// object is gone.
				InvokeRepeating("AutoDestroy",5, 2);
			}
		}
	}
}
