/*
 * At start, sets applyTexture as the material's _MainTex, but only when the game distribution
 * matches this component's.
 */
using UnityEngine;

public class TextureDistManager : MonoBehaviour {

	public GlobalDist.GameDistribution gameDistribution;
	public Material targetMaterial;
	public Texture applyTexture;
	
	// Use this for initialization
	void Start () {

	 	if (GlobalDist.gameDist == gameDistribution){
		 	targetMaterial.SetTexture("_MainTex",applyTexture);
		}
	}
}
