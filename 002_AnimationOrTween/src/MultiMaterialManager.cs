/*
 * One second after Start, picks the full, half or quarter resolution material from the saved
 * texture-resolution setting and assigns it to every Targets renderer.
 */
using UnityEngine;

public class MultiMaterialManager : MonoBehaviour
{
	public Material FullResMaterial;
	public Material HalfResMaterial;
	public Material QuaResMaterial;
	public GameObject[] Targets;
	
	void Start ()
	{
		Invoke("Once", 1f);
	}

	void Once ()
	{
		int textureResId = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		Material selectedMaterial = null;
		
		switch ( textureResId )
		{
		   case 1:
			   selectedMaterial = FullResMaterial;
			   break;
		   case 2:
			   selectedMaterial = HalfResMaterial;
			   break;
		   case 3:
			   selectedMaterial = QuaResMaterial;
			   break;
		}
		
		// A missing key reads as 0, and any value other than 1 to 3 leaves the targets untouched.
		if ( selectedMaterial )
		{
			foreach (GameObject g in Targets)
			{
				g.renderer.material = selectedMaterial;
			}
		}
	}

}
