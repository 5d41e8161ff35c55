/*
 * A soldier waiting for pickup. Every 5 seconds, with a random start offset, it searches
 * transportRadius for a transport with a free seat, and each physics step it runs toward that
 * transport or stands still. GetInPermitted answers a transport with PleaseTakeMe only when that
 * transport is the chosen one. Messages also call disable, the enable coroutine and SetMode to
 * seat, deploy and switch modes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AI_Soldier : MonoBehaviour {

	public enum AIMode { WaitingForTransport, Deployed, Transporting }
	
	public FastAnimation fAnimation;
	
	public LayerMask transportLayer;
	
	public AIMode actionMode = AIMode.WaitingForTransport;

	public SimpleCharacterMotor controller;
	
	public Transform target;
	
	private Transform t;
	public Transform tCharMesh;

	private float runningSpeed = 3f;
	
	private float transportRadius = 100f;
	
	public bool isEnable = true;

	void Start () {
		t = transform;
		InvokeRepeating("SlowUpdate", Random.Range(0f, 5f), 5f);
	}

	void FixedUpdate () {
		// While disabled, only the mesh rotation is reset each step.
		if(!isEnable) {
			if(tCharMesh) {
				tCharMesh.localEulerAngles = Vector3.zero;
			}
			return;
		}
		
		if(actionMode == AIMode.WaitingForTransport) {
			if (target) {
				// The look point is at the soldier's own height, so it only turns about the
				// vertical axis.
				Vector3 lookPos = new Vector3(target.position.x, t.position.y, target.position.z);
				t.LookAt(lookPos);
				if(tCharMesh) {
					tCharMesh.LookAt(lookPos);
				}
				controller.moveDirection.z = runningSpeed;
				
				if(fAnimation) {
					fAnimation.aniMode = FastAnimation.AniMode.Run;
				}
			} else {
				controller.moveDirection.z = 0f;
				if(fAnimation) {
					fAnimation.aniMode = FastAnimation.AniMode.Stand;
				}
			}
		}
		
	}
	
	void SlowUpdate () {
		if(!isEnable) {
			return;
		}
		
		if(actionMode == AIMode.WaitingForTransport) {
			Collider[] colls = Physics.OverlapSphere (t.position, transportRadius, transportLayer.value);
			if (colls.Length > 0) {
				// The last collider with a free seat wins, and none clears the target; every
				// collider on transportLayer must have a SimTransportable.
				target = null;
				foreach (Collider col in colls) {
					GameObject go = col.gameObject;
					SimTransportable simTrans = go.GetComponent<SimTransportable>();
					if (simTrans.availableSeat > 0) {
						target = col.transform;
					}
				}			
			} else {
				target = null;
			}
		}
	}
	
	void GetInPermitted (GameObject source) {
		if (target != null) {
			// Objects are compared by name, so any object sharing the target's name also matches.
			if (source.name == target.name) {
				source.BroadcastMessage("PleaseTakeMe", gameObject);
			}
		}
	}
	
	void disable () {
		if(fAnimation) {
			fAnimation.aniMode = FastAnimation.AniMode.Sit;
		}
		isEnable = false;
	}
	
	/// <summary>
	/// Waits a random 0–5 seconds, then places the soldier at the deploy point with a random
	/// ±45-degree yaw. It then re-enables the controller and runs for 5–7 seconds before standing.
	/// </summary>
	private IEnumerator enable (Transform tDeploy) {
		if(fAnimation) {
			fAnimation.aniMode = FastAnimation.AniMode.Run;
		}
		yield return new WaitForSeconds(Random.Range(0f, 5f));
		
		// Deployed mode stops both the search and the run-to-target steering.
		actionMode = AIMode.Deployed;
		target = null;
		
		base.transform.position = tDeploy.position;
		base.transform.rotation = tDeploy.rotation;
		base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x,
												 base.transform.eulerAngles.y + Random.Range(-45f, 45f),
												 base.transform.eulerAngles.z);
		
		BroadcastMessage("EnableSimpleController");
		
		isEnable = true;
		
		controller.moveDirection.z = runningSpeed;
		
		yield return new WaitForSeconds(Random.Range(5f, 7f));
		controller.moveDirection.z = 0f;	
		if(fAnimation) {
			fAnimation.aniMode = FastAnimation.AniMode.Stand;
		}
	}
	
	void SetMode (string s) {
		// The strings must match exactly; "WaitForTransport" differs from the enum name, and any
		// unknown string leaves the mode unchanged.
		switch (s) {
			case "Transporting":
				actionMode = AIMode.Transporting;
			break;
			
			case "Deployed":
				actionMode = AIMode.Deployed;
			break;
			
			case "WaitForTransport":
				actionMode = AIMode.WaitingForTransport;
			break;
		}
	}
}
