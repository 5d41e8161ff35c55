/*
 * Switches a terrain tile's texture and visibility by camera distance. Every 0.5 s, SlowUpdate
 * measures the distance from the main camera. Up to the LOD2 limit it shows the tile with the LOD2
 * texture, and up to the LOD3 limit with the LOD3 texture. Beyond that it hides the renderer and
 * every child. One second after start, both limits are replaced by PlayerPrefs values.
 */
using UnityEngine;


public class LODTerrain : MonoBehaviour {
	private int LODLevel;
	public string LOD2_texture_path;
	public string LOD3_texture_path;
	
	public float dist;
	public Texture mainTexture;
	
	private GameObject player;
	
	private Transform t;
	private Transform t_camera;
	
	private Renderer myRenderer;
	private int prevLODLevel = -1;
	
	private float Lod_2_MaxDistance = 20000;
	private float Lod_3_MaxDistance = 30000;
	
	/// <summary>
	/// Holds the last loaded resource path, so the same texture is not loaded again.
	/// </summary>
	private string prevTexturePath = "-1";
	private string currTexturePath = string.Empty;

	
	// Use this for initialization
	void Start () {
		t = transform;
		myRenderer = renderer;
		InvokeRepeating("SlowUpdate", 0.0f, 0.5f);
		
		Invoke("Once",1.0f);
	}
	
	void Once(){
		Lod_2_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD2MaxDistance);
		Lod_3_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD3MaxDistance);	
	}
	
	void SlowUpdate(){
		t_camera = Camera.main.gameObject.transform;
		dist = Vector3.Distance(t_camera.position,t.position);
		
		if(dist <= Lod_2_MaxDistance){
			LODLevel = 2;
			
			if(myRenderer){
				myRenderer.enabled = true;
				SetChildActive(true);
			}
			LoadTexture(LOD2_texture_path);
			// prevLODLevel is updated after loading, so LoadTexture compares against the level of
			// the previous call.
			prevLODLevel = LODLevel;
		}else if(dist > Lod_2_MaxDistance && dist <= Lod_3_MaxDistance){
			LODLevel = 3;
			
			if(myRenderer){
				myRenderer.enabled = true;
				SetChildActive(true);
			}
			LoadTexture(LOD3_texture_path);
			prevLODLevel = LODLevel;
		}else if(dist > Lod_3_MaxDistance){
			// Level -1 makes the next visible call count as a level change.
			LODLevel = -1;
			prevLODLevel = LODLevel;
			
			if(myRenderer){
				myRenderer.enabled = false;
				SetChildActive(false);
			}
		}
	}
	
	void LoadTexture(string path){
		if(path == null || path == string.Empty){
			return;
		}
		
		// The resource path is the folder path plus the tile's object name, e.g. path
		// Terrain/LOD2/ and tile T12 give Terrain/LOD2/T12.
		currTexturePath = path + t.name;
		// A reload needs both a level change and a new path; the previous texture is unloaded
		// first.
		if(LODLevel != prevLODLevel && currTexturePath != prevTexturePath){
			Resources.UnloadAsset(mainTexture);
			mainTexture = (Texture) Resources.Load(currTexturePath);
			t.renderer.material.SetTexture("_MainTex",mainTexture);
			prevTexturePath = currTexturePath;
		}
	}
	
	void SetChildActive(bool status){
		for (int i=0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(status);
		}
	}
}
