/*
 * Swaps the shadow material's texture between folded and open art as the canopy's weapon rack flag
 * changes, starting from the folded art.
 */
using UnityEngine;

public class ShadowSwitcher : MonoBehaviour {
	public Material shadowMaterial;
 	public SimAutoCanopy autoCanopy;
 	public Texture wingOpen_Shadow;
 	public Texture wingFold_Shadow;
 	bool isWingOpen;
 	
	void Start () {
	 	shadowMaterial.SetTexture("_ShadowTex",wingFold_Shadow);
	}
	
	void Update () {
		// isWingOpen remembers which texture was set last, so SetTexture runs only when the flag
		// changes, not every frame.
		if (autoCanopy.weaponRackEnable && !isWingOpen){
		 	isWingOpen = true;
		 	shadowMaterial.SetTexture("_ShadowTex",wingOpen_Shadow);
		}else if (!autoCanopy.weaponRackEnable && isWingOpen){
		 	isWingOpen = false;
		 	shadowMaterial.SetTexture("_ShadowTex",wingFold_Shadow);
		}
	}
}
