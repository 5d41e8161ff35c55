/*
 * Picks a texture resolution once, a second after start, and loads the matching texture for each
 * material from Resources. A test mode overrides the saved setting. On destroy the
 * quarter-resolution textures are put back wherever they load.
 */
using UnityEngine;

public class TextureResManager : MonoBehaviour {

	public	TestMode	testMode;
	
	/// <summary>
	/// The three path arrays match materials by index and must be at least as long as it.
	/// </summary>
	public	Material[]	materials;
	public	string[]	FullRes_Textures_path;
	public	string[]	HalfRes_Textures_path;
	public	string[]	QuatRes_Textures_path;
	public	bool		ignoreQuarterRest = true;
	
	public	string		orgPath = "Terrains/Zeltweg_Austria/Textures/";
	
	
	public enum TestMode
	{
		None,
		FullRes,
		HalfRes,
		QuatRes,
	}
	
	void Start () {
		Invoke ("Once",1f);
	}
	
	void Once(){
		// Every branch below overwrites this value, so it never reaches the switch unchanged.
		int texRes	= 3;
		
		if(testMode == TestMode.QuatRes)
		{
			Debug.LogWarning("Testing Quarter Resolution");
			texRes	= 3;
		}
		else if(testMode == TestMode.HalfRes)
		{
			Debug.LogWarning("Testing Half Resolution");
			texRes	= 2;
		}
		else if(testMode == TestMode.FullRes)
		{
			Debug.LogWarning("Testing Full Resolution");
			texRes	= 1;
		}
		else
			texRes = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		
		for(int i=0;i<materials.Length;i++)
		{		
			switch(texRes)
			{
				case 1:
					materials[i].mainTexture	= (Texture)Resources.Load(orgPath + FullRes_Textures_path[i]);
					break;
				case 2:
					materials[i].mainTexture	= (Texture)Resources.Load(orgPath + HalfRes_Textures_path[i]);
					break;
				// With ignoreQuarterRest set, level 3 also leaves textures untouched.
				case 3:
					if(ignoreQuarterRest	== false)
						materials[i].mainTexture	= (Texture)Resources.Load(orgPath + QuatRes_Textures_path[i]);
					break;
			}
			
			
			// Runs once per material, after each reassignment.
			Resources.UnloadUnusedAssets();
		}
	}
	
	void OnDestroy ()
	{
		for(int i=0;i<materials.Length;i++)
		{						
			// A path that fails to load is skipped, so that material keeps whatever texture it
			// has.
			Texture tex = (Texture)Resources.Load(orgPath + QuatRes_Textures_path[i]);
			if(tex)
				materials[i].mainTexture	= tex;
		}
	}
}
