/*
 * Hangs one piece of ordnance under this object and releases it on Fire. RealReLoad spawns the
 * prefab as a child. With attachGO set, it removes the child's joints and Rigidbody after saving
 * the body's settings, and Fire adds a fresh Rigidbody with those settings and the aircraft's
 * motion. Without attachGO, the ordnance is jointed to the player's body instead. ReLoad does
 * nothing while any child is present.
 */
using UnityEngine;
using System.Collections;

public class WeaponHanger : MonoBehaviour {
	
	public Rigidbody playerRigid;

	public GameObject ordnance_prefab;
	public GameObject attachGO;
	GameObject ordnance;

	public bool loaded;

	/// <summary>
	/// Stays -1 until RealReLoad copies the prefab body's mass.
	/// </summary>
	float save_mass = -1;
	float save_drag;
	float save_angular_drag;
	bool save_use_gravity;
	bool save_is_kinematic;
	bool firstTimeReload = true;

	void Awake() {
		if (attachGO) {
			transform.parent = attachGO.transform;
		}
		// The first load is spawned 3 seconds after Awake.
		Invoke("ReLoad", 3);
		firstTimeReload = false;
	}

	void SetRemoteMode() {
		if (attachGO == null) {
			attachGO = transform.parent.gameObject;
		}
	}
	
	IEnumerator Fire() {
		if( ordnance && loaded) {
			if( attachGO) {
				Rigidbody rig = ordnance.AddComponent<Rigidbody>();
				// Inheriting the aircraft's velocity makes the ordnance leave at flight speed
				// rather than from rest.
				rig.velocity = playerRigid.velocity;
				rig.angularVelocity = playerRigid.angularVelocity;

				rig.mass = save_mass;
				rig.drag = save_drag;
				rig.angularDrag = save_angular_drag;
				rig.useGravity = save_use_gravity;
				rig.isKinematic = save_is_kinematic;
			}
			if(audio) {audio.Play();}
			loaded = false;
			// With unlimited ammo, after 10 seconds ReLoad is broadcast to the whole player body,
			// not just this hanger.
			if (GlobalNetwork.isUnlimitedAmmo) {
				yield return new WaitForSeconds (10);
				playerRigid.BroadcastMessage ("ReLoad");
			}
		}
	}

	void ReLoad() {
		if (transform.childCount > 0) {
			return;
		}

		// Fuel-tank prefabs are not reloaded when fuel is unlimited.
		if (GlobalNetwork.isUnlimitedFuel && ordnance_prefab.name.Contains ("fueltank")) {
			return;
		}

		loaded = true;
			RealReLoad();
	}

	void RealReLoad () {
		if( transform.childCount>0) {return;}
			ordnance = (GameObject)Instantiate( ordnance_prefab, transform.position, transform.rotation);
			ordnance.transform.parent = transform;
			ordnance.transform.localPosition = Vector3.zero;
			
			HingeJoint hinge = ordnance.GetComponent<HingeJoint>();
			FixedJoint joint = ordnance.GetComponent<FixedJoint>();
			Rigidbody rig = ordnance.GetComponent<Rigidbody>();
			if( attachGO) {
				// In this mode, the piece rides as a plain child with no physics until Fire gives
				// it a body.
				Destroy( hinge);
				Destroy( joint);
				save_mass = rig.mass;
				save_drag = rig.drag;
				save_angular_drag = rig.angularDrag;
				save_use_gravity = rig.useGravity;
				save_is_kinematic = rig.isKinematic;
				Destroy( rig);
			} else {
				hinge.connectedBody = playerRigid;
				joint.connectedBody = playerRigid;
		}
		
	}
}
