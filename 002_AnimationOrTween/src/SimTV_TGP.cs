/*
 * Runs a targeting pod. Its TV camera and screen material follow whether the current weapon index
 * equals selectWeaponIndex. Trigger raycasts along the pod's forward axis, registers the pod with
 * the weapon rack, and offers a new marker object at the hit point to guided weapons there. It
 * then sets act false, which turns the camera off until a destroyed guided weapon sends
 * ActivateCamera.
 */
using UnityEngine;

public class SimTV_TGP : MonoBehaviour {
	public LayerMask targetLayers;
	public Camera guideCamera;
	public GameObject goWeaponRack;
	
	private Transform t;
	public WeaponsManager weaponManager;
	public int selectWeaponIndex;
	public Renderer tvScreen;
	public Material TVoff_material;
	public Material TVon_material;
	
	public WeaponDrop weaponDropManager;
	
	private float 	range = 200000;
	private bool 	act = true;
	
	void Start () 
	{
		t = transform;
		
		// Registration also repeats on every successful Trigger, before the target is offered.
		Invoke("SlowStart",10);
		
		if(guideCamera){
			guideCamera.enabled = false;
		}
	}
	
	void SlowStart () 
	{
		goWeaponRack.BroadcastMessage("SetTGPController", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	void Update()
	{
		if(guideCamera == null){
			return;
		}
		
		// With no weapons left to drop, the camera and screen stay off while act is true.
		if(weaponDropManager.count == 0 && act){
			guideCamera.enabled = false;
			tvScreen.material = TVoff_material;
			return;
		}
		
		if(weaponManager.currentWeaponIndex == selectWeaponIndex && act && !guideCamera.enabled){
			guideCamera.enabled = true;
			tvScreen.material = TVon_material;
		}else if(guideCamera.enabled){
			if(!act || weaponManager.currentWeaponIndex != selectWeaponIndex){
				guideCamera.enabled = false;
				if(weaponManager.currentWeaponIndex != selectWeaponIndex){
					tvScreen.material = TVoff_material;
				}else{
					tvScreen.material = TVon_material;
				}
			}
		}
	}
	
	private float prevTime;
	void Trigger () 
	{	
		// Calls less than 0.2 s apart are ignored, and each ignored call restarts the window, so
		// steady rapid calls keep being dropped.
		if(Time.time - prevTime < 0.2f){
			prevTime = Time.time;
			return;
		}
		prevTime = Time.time;
		
		RaycastHit hitInfo;
		if(Physics.Raycast(t.position, t.forward, out hitInfo, range, targetLayers.value)){
			goWeaponRack.BroadcastMessage("SetTGPController", gameObject, SendMessageOptions.DontRequireReceiver);
			// A fresh empty object marks the hit point; the guided weapon that takes it destroys it
			// on its own destruction, and one that no weapon takes is destroyed here.
			Transform tTarget = new GameObject().transform;
			tTarget.position = hitInfo.point;
			goWeaponRack.BroadcastMessage("SetTGPTarget", tTarget, SendMessageOptions.DontRequireReceiver);
			bool taken = false;
			foreach(SimTVGuided guided in goWeaponRack.GetComponentsInChildren<SimTVGuided>())
				taken |= guided.tTarget == tTarget;
			if(!taken)
				Destroy(tTarget.gameObject);
		}
		
		DeActivateCamera();
	}
	
	void DeActivateCamera () 
	{
		act = false;
	}
	
	void ActivateCamera () 
	{
		act = true;
	}
}
