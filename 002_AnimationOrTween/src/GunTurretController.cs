/*
 * Hands a helicopter gun turret between an AI gunner and the player. Once a second SlowUpdate
 * checks for the aim camera as main and an active autopilot, and on each change it swaps which
 * gunner and camera mount are enabled. While active, Update selects weapon 0 every frame and aims
 * the gun at whatever a raycast from this object hits.
 */
using System;
using UnityEngine;

public class GunTurretController : MonoBehaviour
{
	String cameraName="cameraAim";
	float range=5000;
	
	public LayerMask hitLayer;
	public Transform tGun;
	public RaycastHit hit;
	public Vector3	hitPoint;
	private Transform t;
	
	public CameraMountAccelPan cameraMountAccelPan;
	public CameraMountZoomPan cameraMountZoomPan;
	
	public AIGunner	AIGunnerToDisable;
	public SimHeliAutoPilot heliAP;
	public WeaponsManager wpManager;
	public bool isActive=false;
	
	void Start()
	{
		t = transform;
		InvokeRepeating("SlowUpdate",0,1);
	}
	void SlowUpdate()
	{
		// isActive makes each swap run once per transition and not every second.
		if(Camera.main.name!=cameraName || !heliAP.activate)
		{
			
			if(isActive)
			{
				AIGunnerToDisable.enabled=true;
				tGun.localEulerAngles=Vector3.zero;
				cameraMountAccelPan.enabled=false;
				cameraMountAccelPan.ResetZoomPan();
				cameraMountZoomPan.enabled=true;
				isActive=false;
			}
			
			return;
		}
		else
		{
			if(!isActive)
			{
				AIGunnerToDisable.enabled=false;
				AIGunnerToDisable.tGun.localEulerAngles=Vector3.zero;
				cameraMountAccelPan.enabled=true;
				cameraMountZoomPan.ResetZoomPan();
				cameraMountZoomPan.enabled=false;
				isActive=true;
			}
		}
	}
	void Update()
	{
		if(!isActive)
			return;
		
		wpManager.SetWeapon(0);
		
		// Without a hit within 5000 units on hitLayer, the gun keeps its last aim and hitPoint
		// keeps its last value.
		if( Physics.Raycast(t.position,t.forward,out hit,range,hitLayer) )
		{
			hitPoint = hit.point;
			tGun.LookAt(hit.point);
		}
		
	}
}
