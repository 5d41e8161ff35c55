/*
 * Declares references to a UI camera, a HUD object and a player, with no methods.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {
	public Camera uiCamera;
	public GameObject goHUDs;
	GameObject player;
}
