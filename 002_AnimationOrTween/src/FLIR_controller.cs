/*
 * Aims this camera at the AIGunner's current target, and enables the camera and the displayFLIR
 * screen only while a target exists. Start finds the display and disables the camera. In Survival
 * mode, Start also replaces the gunner's target layer mask and makes the gunner ignore the player.
 */
using UnityEngine;

public class FLIR_controller : MonoBehaviour {

	public AIGunner gunner;
	private Transform t;
	private GameObject display;
	
	// Use this for initialization
	void Start () {
		
		display = GameObject.Find("displayFLIR");
		
		camera.enabled = false;
		
		t = transform;
		
		if(Global.onlineMode == Global.OnlineMode.Survival)
		{
			gunner.targetLayer.value = 40960;
			gunner.ignore_player = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// While the no-target-view flag is set, the camera and display keep whatever state they
		// last had.
		if(GlobalNetwork.isNoTargetView == true) return;
		
		if(display == null) return;
		
		if(gunner != null)
		{
			if(gunner.myTarget != null)
			{
				camera.enabled = true;
				display.renderer.enabled = true;
				
				t.LookAt(gunner.myTarget);
			}
			else
			{
				camera.enabled = false;
				display.renderer.enabled = false;
			}
		}
		else
		{
			camera.enabled = false;
			display.renderer.enabled = false;
		}
	}
}
