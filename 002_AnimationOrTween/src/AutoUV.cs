/*
 * Holds a texture path and an ApplyUV flag, and runs in edit mode as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoUV : MonoBehaviour {
	public bool				ApplyUV			=	false;
	public string			texturePath		=	"Models/Terrains/Santiago/Textures/256/";
}
