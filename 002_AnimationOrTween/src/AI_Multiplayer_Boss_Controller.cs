/*
 * Periodically spawns networked AI units at a rotating list of spawn points while fewer tagged
 * units exist than maxCurrentCount and the maxAvailable budget lasts. Start schedules SlowUpdate
 * every delayTime seconds and, on the master client, destroys existing objects that share the
 * first prefab's tag. SlowUpdate then picks the next spot in round-robin order, offsets it
 * randomly, instantiates a random prefab through Photon and recounts live units by tag. Reset_AIs
 * restores the budget saved in Start.
 */
using UnityEngine;

public class AI_Multiplayer_Boss_Controller : MonoBehaviour
{
	public GameObject[] AI_network_prefab;
	public Transform[] spawnSpots;
	public int maxCurrentCount = 3;
	public int currentCount = 0;
	public int maxAvailable = 10;
	public int DisableIfPlayerSide = 0;
	public bool DisableOnMultiplayer = false;
	public float randomSpawnRadius = 100;
	public bool useInstantiateSceneObject = true;
	public float delayTime = 0.5f;
	public Transform tHome;
	Transform spawnSpot;
	int spawnIndex = 0;
	/// <summary>
	/// Budget captured in Start so that Reset_AIs can restore maxAvailable after spawning has used
	/// it up.
	/// </summary>
	int orgAvail;

	void Reset_AIs()
	{
		maxAvailable = orgAvail;
    }
	
	void Start () 
	{
		// Returning here skips the InvokeRepeating below, so with this flag set no spawning runs
		// at all in an online session.
		if(DisableOnMultiplayer && !PhotonNetwork.offlineMode)
		{
			return;
		}
	
		InvokeRepeating("SlowUpdate",delayTime,delayTime);
		orgAvail = maxAvailable;
		if(PhotonNetwork.isMasterClient)
		{
			// Only the first prefab's tag is used here and in the live count, so units from other
			// prefabs are found only if they carry the same tag.
			GameObject[] gos = GameObject.FindGameObjectsWithTag(AI_network_prefab[0].tag);
		
			foreach(GameObject go in gos)
			{
				PhotonNetwork.Destroy(go);
			}
			
			Resources.UnloadUnusedAssets();
		}
		
	}
	
	void InitMission()
	{
		GameObject[] gos = GameObject.FindGameObjectsWithTag(AI_network_prefab[0].tag);
		
		foreach(GameObject go in gos)
		{
			go.BroadcastMessage("spawnUnit");			
		}
	}
		
	void SlowUpdate () 
	{
		// A matching side skips both the spawning and the recount below.
		if(DisableIfPlayerSide == Global.playerSide)
		{
			return;
		}
	
		if(currentCount < maxCurrentCount && PhotonNetwork.isMasterClient && maxAvailable > 0)
		{
			spawnSpot = spawnSpots[spawnIndex];
			spawnIndex ++;
			// Wraps the index, so with 3 spots the order is 0, 1, 2, 0, and so on.
			if(spawnIndex >= spawnSpots.Length)
			{
				spawnIndex = 0;
			}
			maxAvailable --;
			// The offset is uniform in a square centred on the spot; with radius 100, x and z each
			// fall in [-50, 50].
			var randomLocation = new Vector3(Random.Range(-randomSpawnRadius/2,randomSpawnRadius/2),0,Random.Range(-randomSpawnRadius/2,randomSpawnRadius/2));
            GameObject newGameObject;
            // The spot name, offset and network time are passed to the spawned object as
            // instantiation data.
            object[] instObjectData = new object[] { spawnSpot.name, randomLocation, PhotonNetwork.time };
            if (useInstantiateSceneObject)
            {
                newGameObject = PhotonNetwork.InstantiateSceneObject(AI_network_prefab[Random.Range(0,AI_network_prefab.Length)].name, spawnSpot.position + randomLocation, spawnSpot.rotation, 0, instObjectData);
            }
            else
            {
                newGameObject = PhotonNetwork.Instantiate(AI_network_prefab[Random.Range(0, AI_network_prefab.Length)].name, spawnSpot.position + randomLocation, spawnSpot.rotation, 0, instObjectData);
            }
            
            if(tHome)
            {
                newGameObject.BroadcastMessage("SetHome", tHome, SendMessageOptions.DontRequireReceiver);
            }
		}
		// The count is re-read from the scene on every tick rather than incremented, so destroyed
		// units free a slot on the next call.
		currentCount = GameObject.FindGameObjectsWithTag(AI_network_prefab[0].tag).Length;
	}

}
