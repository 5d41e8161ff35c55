/*
 * At start, adds an LODTerrain to every direct child of terrainParentGO and gives each one the
 * shared LOD2 and LOD3 texture paths. From then on, each tile handles its own detail level.
 */
using UnityEngine;

using ExitGames.Client.Photon;
using Utility = ExitGames.Client.Photon.Utility;

using JsonFx.Json;
using P31RestKit;
using ProductionConstant;

public class LODTerrainManager : MonoBehaviour {
	public string LOD2_texture_path;
	public string LOD3_texture_path;
	public GameObject terrainParentGO;
	
	// Use this for initialization
	void Start () {
		for (int i=0; i < terrainParentGO.transform.childCount; i++){
			GameObject go = terrainParentGO.transform.GetChild(i).gameObject;
			LODTerrain lt = go.AddComponent<LODTerrain>();
			lt.LOD2_texture_path= LOD2_texture_path;
			lt.LOD3_texture_path = LOD3_texture_path;
		}
	}

	
	/// <summary>
	/// Returns the MeshFilter of the named direct child, or null when the parent or the child is
	/// missing.
	/// </summary>
	MeshFilter getTerrainLOD(GameObject parentTerrain, string terrainName){
		if(parentTerrain == null){
			return null;
		}
		
		Transform childTerrain = parentTerrain.transform.FindChild(terrainName);
		if(childTerrain){
			return childTerrain.GetComponent<MeshFilter>();
		}else{
			return null;
		}
	}
}
