/*
 * Swaps targetMaterial's main texture for a higher-resolution version chosen by the saved texture
 * setting, one second after Start, and puts the original back when this object is destroyed.
 */
using UnityEngine;

public class MultiTextureResManager : MonoBehaviour
{
	public Material targetMaterial;

	public string TexturePath = "Models/Aircrafts/CH-34/textures/";
	
	private Texture lowestResolutionTexture;

	void Start ()
	{
		lowestResolutionTexture = targetMaterial.GetTexture("_MainTex");
		Invoke("Once", 1f);
	}

	void Once ()
	{
		int mode = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		string loadedTexturePath = string.Empty;

		switch (mode)
		{
			case 1:
				// The path is built from the texture recorded in Start; for example, a texture
				// named body in mode 1 loads Models/Aircrafts/CH-34/textures/body_full.
				loadedTexturePath = TexturePath + lowestResolutionTexture.name + "_full";
				Debug.Log("Player load FULL RES texture: " +loadedTexturePath);		
				break;
			case 2:
				loadedTexturePath = TexturePath + lowestResolutionTexture.name + "_half";
				Debug.Log("Player load HALF RES texture: " +loadedTexturePath);		
				break;
		}

		if ( mode != 3)
		{
			Texture loadedTexture = (Texture)Resources.Load(loadedTexturePath);
			
			if ( loadedTexture )
			{
				targetMaterial.SetTexture("_MainTex", loadedTexture);
			}else
			{
				Debug.LogWarning("Could not load texture: " + loadedTexturePath);
			}
		}
	}

	void OnDestroy ()
	{
		// Undoes the swap so the material ends up with the texture recorded in Start.
		targetMaterial.SetTexture("_MainTex", lowestResolutionTexture);
	}
}
