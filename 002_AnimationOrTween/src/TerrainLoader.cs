/*
 * Makes sure a terrain is present at startup. An object tagged Terrain is kept as it is; otherwise
 * an object named after Global.TerrainPrefabName is used. Failing both, that prefab is loaded from
 * Resources at terrainPath and placed under the game manager.
 */
using UnityEngine;

public class TerrainLoader : MonoBehaviour {
	
	public	GameManager		gameManager;
	public	string			terrainPath;
	public	GameObject		terrain;
	
	void Start () {
	 	
		terrain = GameObject.FindGameObjectWithTag("Terrain");
		if(terrain!=null)	return;
		
		string	terrainPrefabName	= Global.TerrainPrefabName;
		
		// A loaded prefab must exist under that exact path, since a null result makes the cast and
		// Instantiate fail.
		terrain	= GameObject.Find(terrainPrefabName);
		if(terrain == null)
		{
			Debug.Log(terrainPath+terrainPrefabName);
			terrain	= (GameObject)Instantiate(Resources.Load(terrainPath+terrainPrefabName));
	 		terrain.transform.parent	= gameManager.transform;
		}
	 	Debug.LogWarning("TerrainLoader STEP 1 => Terrain: "+terrainPrefabName+" Loaded");
	}
}
