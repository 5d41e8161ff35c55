/*
 * Spawns cloudRenderMax clouds from random prefabs at the top of this object's vertical extent and
 * parents them to it, unless it already has children.
 */
using UnityEngine;

public class SimThermal : MonoBehaviour {

	public GameObject[] cloudPrefabs;
	public int cloudRenderMax = 1;
	
	void Start () {
		
		// Skips spawning if clouds are already attached.
		if(transform.childCount > 0) return;
		
		// With a y scale of 100 and a y position of 20, clouds appear at height 70.
		float cloudHeight = transform.localScale.y / 2f + transform.position.y;
		
		for(int i = 0; i < cloudRenderMax; i++)
		{
			float offsetX = 0f;
			float offsetZ = 0f;
			// The integer overload excludes the maximum, so every prefab index is valid.
			int prefabIndex = Random.Range(0, cloudPrefabs.Length);
			
			GameObject cloud = (GameObject)Instantiate(cloudPrefabs[prefabIndex], new Vector3(transform.position.x + offsetX, cloudHeight, transform.position.z + offsetZ), Quaternion.identity);
			cloud.transform.parent = gameObject.transform;
		}
	}
	
}
