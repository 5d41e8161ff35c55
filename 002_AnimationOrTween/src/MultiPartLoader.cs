/*
 * One second after Start, instantiates a prefab from Resources under this object when the saved
 * texture resolution is at or below minTextureResLevel, then applies the configured local
 * position, scale and rotation.
 */
using UnityEngine;

public class MultiPartLoader : MonoBehaviour
{
	public Vector3 defLocalPosition;
	public Vector3 defLocalAngles;
	public int minTextureResLevel = 2;
	
	public string prefabPathAndName = "MainPrefabs/Airbase_prefabs/";
	public Vector3 defLocalScale = new Vector3(1f,1f,1f);
	
	void Start ()
	{
		Invoke("Once", 1f);
	}

	void Once ()
	{
		// With the default level of 2, settings 1 and 2 load the part, 3 skips it, and a missing
		// key (read as 0) loads it.
		if ( PlayerPrefs.GetInt(Utils.keyTextureResolution) <= minTextureResLevel )
		{
			Debug.Log("Loading: " + prefabPathAndName);
			
			GameObject go = (GameObject)Resources.Load(prefabPathAndName);
			
			if (go)
			{
				GameObject subpart = ((GameObject)GameObject.Instantiate(go));
				subpart.transform.parent = this.transform;
				subpart.transform.localPosition = defLocalPosition;
				subpart.transform.localScale = defLocalScale;
				subpart.transform.localEulerAngles = defLocalAngles;
			}else
			{
				Debug.LogError("Could Not Load: " + prefabPathAndName);	
			}
		}
	}
}
