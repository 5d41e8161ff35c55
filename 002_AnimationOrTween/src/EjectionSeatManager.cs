/*
 * Handles the pilot's ejection from an aircraft. For a local human pilot, FixedUpdate watches two
 * eject buttons or two eject touch controls and broadcasts EjectNow; AI pilots eject only when
 * Explode runs, and remote copies ignore input. After delayTime, EjectNow sets isEjected, notifies
 * the platform and parent objects, hides listed objects, spawns the seat prefab and schedules the
 * canopy jettison. From then on, FixedUpdate locks pilot and throttle input and schedules a
 * throttle cut.
 */
using UnityEngine;
using System.Collections;

public class EjectionSeatManager : MonoBehaviour {

	public GameObject flightENV;

	public SimAircraftControl aircraftControl;
	public Rigidbody platformRigid;
	public GameObject[] gos_to_disable;
	public GameObject prefab_ejection_seat;
	public GameObject goEjectCanopy;

	public bool test;
	public bool isEjected;
	public bool isRemote;
	public bool isAI;
	public bool isRearSeat;

	public float delayTime;

	private TouchReceiver touchEject1;
	private TouchReceiver touchEject2;

	private Transform t;
	
	private void SetAIAircraft () {
		isAI = true;
	}
	
	private void Start () {
		t = transform;
		flightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
		if( isRemote || isAI ) {
			return;
		}
		GameObject[] gos_eject = GameObject.FindGameObjectsWithTag("uiControlEject");
		foreach( GameObject go_eject in gos_eject ) {
			go_eject.renderer.enabled = true;
		}
		// Expects at least two objects tagged uiControlEject. Remote and AI pilots returned above,
		// so their touch fields stay null, which OnDestroy allows for.
		touchEject1 = gos_eject[0].GetComponent<TouchReceiver>();
		touchEject2 = gos_eject[1].GetComponent<TouchReceiver>();
	}
	
	private void FixedUpdate () {
		if( isRemote || isAI ) {
			return;
		}
		
		if( Input.GetButton("Eject Left") && Input.GetButton("Eject Right") && !isEjected ) {
			BroadcastMessage("EjectNow");
		}
		
		if( touchEject1 != null && touchEject2 != null && !isEjected ) {
			// Both touch controls must be active at once, like the two-button check above.
			if( Mathf.Abs( touchEject1.output.y ) != 0 && Mathf.Abs( touchEject2.output.y ) != 0 ) {
				BroadcastMessage("EjectNow");
			}
		}
		
		if( isEjected && aircraftControl != null ) {
			// enableThrottleInput is cleared just below, so this Invoke is scheduled once, on the
			// first physics step after ejection, not on every step.
			if( aircraftControl.enableThrottleInput ) {
				// Auto throttle down after a moment of ejection
				Invoke("AutoThrottleDown", 3f);
			}
			aircraftControl.enableThrottleInput = false;
			aircraftControl.enablePilotInput = false;
		}
	}
	private void OnDestroy () {
		if( touchEject1 ) {
			touchEject1.renderer.enabled = false;
		}
		if( touchEject2 ) {
			touchEject2.renderer.enabled = false;
		}
	}
	
	private IEnumerator Explode () {
		yield return new WaitForSeconds(0);
		
		if( isAI ) {
			BroadcastMessage("EjectNow");
		}
	}
	private IEnumerator EjectNow () {
		// FixedUpdate keeps broadcasting EjectNow during this wait, because isEjected is still
		// false; the check below lets only the first call that finishes waiting act.
		yield return new WaitForSeconds (delayTime);
		if( !isEjected ) {
			if( platformRigid ) {
				Debug.Log( platformRigid.name + " ejecting");
				platformRigid.gameObject.BroadcastMessage("PilotEjected", SendMessageOptions.DontRequireReceiver);
			}
			
			isEjected = true;
			
			if( !isRemote ) {
				SendMessageUpwards("PilotEjectNow");
				
				if( !isAI ) {
					flightENV.BroadcastMessage("PlayerEjected");
					GameObject.FindGameObjectWithTag("CamManager").GetComponent<CameraManager>().ActiveCamera(2);
					Global.tailCamMountDelayMode(false);
				}
			}
			foreach( GameObject go in gos_to_disable ) {
				go.SetActive(false);
			}
			if( goEjectCanopy ) {
				Invoke("EjectCanopy", 0.25f);
			}
			// The seat takes the platform's velocity and the remote and AI flags, then is parented
			// here with zero local position and rotation.
			GameObject go_ejection_seat = (GameObject) Instantiate(prefab_ejection_seat, transform.position, transform.rotation);
			go_ejection_seat.GetComponent<EjectionPilotController>().velocity = platformRigid.velocity;
			go_ejection_seat.GetComponent<EjectionPilotController>().isRemote = isRemote;
			go_ejection_seat.GetComponent<EjectionPilotController>().isAI = isAI;
			go_ejection_seat.transform.parent = transform;
			go_ejection_seat.transform.localEulerAngles = Vector3.zero;
			go_ejection_seat.transform.localPosition = Vector3.zero;
			
			CreditEject();
			
			platformRigid.gameObject.name = platformRigid.gameObject.name + "_Downed";
		}
	}
	private void CreditEject () {
		// Only the local human in the front seat is credited: the last-crash aircraft name is
		// stored, the session count and the offline or online profile count go up, and the profile
		// is saved.
		if( !isRemote && !isAI && !isRearSeat ) {
			PlayerPrefs.SetString(GlobalKey.lastCrashAircraftName, Global.PlayerAircraftName);
			
			GlobalGameSession.my_Eject++;
			if( PhotonNetwork.offlineMode ) {
				GlobalPilotProfile.offline_profile_ejection++;
			} else {
				GlobalPilotProfile.online_profile_ejection++;
			}
			GlobalPilotProfile.SaveSettings();
		}
	}
	
	private void EjectCanopy () {
		goEjectCanopy.transform.parent = null;
		goEjectCanopy.SetActive(true);
		// The detached canopy gets its own body carrying the platform's velocity, one push up and
		// back, a 40 rad/s spin about x, and removal after 20 seconds.
		Rigidbody goEjectCanopyRigid = goEjectCanopy.AddComponent<Rigidbody>();
		goEjectCanopyRigid.velocity = platformRigid.velocity;
		goEjectCanopyRigid.mass = 30;
		goEjectCanopyRigid.drag = 1;
		goEjectCanopyRigid.AddForce(t.up * 30000);
		goEjectCanopyRigid.AddForce(-t.forward * 5000);
		
		goEjectCanopyRigid.angularVelocity = new Vector3( 40, 0, 0 );
		
		goEjectCanopy.AddComponent<TimedDestroy>().timeOut = 20f;
	}
	
	private void AutoThrottleDown () {
		aircraftControl.inputThrottle = 0;
	}
}
