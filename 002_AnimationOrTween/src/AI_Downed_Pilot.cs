/*
 * Runs a downed pilot's rescue state machine. Every 5 seconds it looks for a transport on
 * transportLayer, and each frame Update measures the distance to that rescuer to move between
 * waiting, waving and running while turning toward it. OnBoardNow and ReleaseNow switch to the
 * boarded and released phases from outside: boarding strips physics and stops the search, while
 * release restores physics and credits the rescue to the owner's profile. SetRender shows one of
 * five display objects for the current phase, and acts only when the phase has changed.
 */
using UnityEngine;

public class AI_Downed_Pilot : MonoBehaviour {
	
	public enum ActionPhase { A_WaitForRescue, B_WaveForRescue, C_RunForRescue, D_OnBoard, E_Release }
	
	public PhotonPlayer ownerPlayer;
	
	public ActionPhase currentActionPhase;
	
	public LayerMask transportLayer;
	
	public GameObject go_A_WaitForRescue; // Rendering for A_WaitForRescue
	public GameObject go_B_WaveForRescue; // Rendering for B_WaveForRescue
	public GameObject go_C_RunForRescue;  // Rendering for C_RunForRescue
	public GameObject go_D_OnBoard; // Rendering for D_OnBoard
	public GameObject go_E_Release; // Rendering for E_Release
	
	private Transform tRescuer;
	
	private Transform t;
	
	private Transform tLooker;
	
	private float y;
	
	/// <summary>
	/// Three nested ranges set each phase: a rescuer is kept within 1000 units, the pilot waves
	/// once it is under 500, and the pilot runs once it is under 200.
	/// </summary>
	private float transportRadius = 1000f;
	
	private float willwaveRadius = 500f;
	
	private float willrunRadius = 200f;
	
	/// <summary>
	/// A rescuer more than 100 units above the pilot is dropped, or never picked up.
	/// </summary>
	private float transportMinAlt = 100f;
	
	public float camMountPivot_maxDist = 20f;
	
	/// <summary>
	/// SetRender compares against this value and does nothing while the phase is unchanged, so the
	/// first frame in any phase other than E_Release switches the displays.
	/// </summary>
	private ActionPhase prevActionPhase = ActionPhase.E_Release;

	void Start () {
		t = transform;
		
		// Rescuer search runs every 5 seconds, not every frame, so tRescuer can lag a rescuer's
		// movement by up to 5 seconds.
		InvokeRepeating("actionSearchForRescue", 5f, 5f);
		
		// tLooker sits at the pilot's origin and only serves as a LookAt helper, so the pilot can
		// turn smoothly toward that heading instead of snapping to it.
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		tLooker.name = "tLooker";
		
		// Each camera pivot tagged CamPivot1 that is within camMountPivot_maxDist at start is
		// pointed at this pilot. Each one must carry SmoothFollowCS.
		GameObject[] allPivots = GameObject.FindGameObjectsWithTag("CamPivot1");
		foreach (GameObject pv in allPivots) {
			float dist = Vector3.Distance(pv.transform.position, t.position);
			if (dist <= camMountPivot_maxDist) {
				SmoothFollowCS camPivot = pv.GetComponent<SmoothFollowCS>();
				camPivot.target = t;
				camPivot.targetTag = gameObject.tag;
			}
		}
		
	}

	void Update () {
		float radius = 0f;
		
		// Radius stays 0 with no rescuer, so each transition also checks tRescuer for null.
		if(tRescuer) {
			radius = Vector3.Distance(tRescuer.position, t.position);
		}
		
		SetRender();
		
		switch (currentActionPhase) {
			case ActionPhase.A_WaitForRescue:
				actionStabilize();
				actionLookAtRescuer();
				actionStandStill();
				if (tRescuer != null && radius < willwaveRadius) {
					currentActionPhase = ActionPhase.B_WaveForRescue;
				}
			break;
			case ActionPhase.B_WaveForRescue:
				actionStabilize();
				actionLookAtRescuer();
				actionStandStill();
				// B moves to C under willrunRadius and otherwise drops back to A, which re-enters
				// B on the next frame while the rescuer is still inside willwaveRadius.
				if (tRescuer != null && radius < willrunRadius) {
					currentActionPhase = ActionPhase.C_RunForRescue;
				} else {
					currentActionPhase = ActionPhase.A_WaitForRescue;
				}
			break;
			case ActionPhase.C_RunForRescue:
				actionStabilize();
				actionLookAtRescuer();
				actionRunForward();
				// C checks no distance and leaves only when tRescuer becomes null.
				if (tRescuer == null) {
					currentActionPhase = ActionPhase.A_WaitForRescue;
				}
			break;
			// While boarded, nothing is driven each frame.
			case ActionPhase.D_OnBoard:
			break;
			case ActionPhase.E_Release:
				actionStandStill();
				actionStabilize();
			break;
		}
	}
	
	void SetOwnerPlayer(PhotonPlayer _ownerPlayer) {
		ownerPlayer = _ownerPlayer;
	}
	
	/// <summary>
	/// Adds a new Rigidbody because OnBoardNow destroyed the old one. Credit is given only when
	/// ownerPlayer is set, with offline and online counts kept separately and then saved.
	/// </summary>
	void ReleaseNow(Vector3 pos) {
		currentActionPhase = ActionPhase.E_Release;
		transform.position = pos;
		gameObject.collider.enabled = true;
		gameObject.AddComponent<Rigidbody>();
		rigidbody.mass = 80f;
		if(ownerPlayer != null) {
			GlobalGameSession.my_Rescue++;
			if(PhotonNetwork.offlineMode) {
				GlobalPilotProfile.offline_profile_rescues++;
			} else {
				GlobalPilotProfile.online_profile_rescues++;
			}
			GlobalPilotProfile.SaveSettings();
			GameObject fe = GameObject.FindGameObjectWithTag("FlightEnvironment");
			fe.BroadcastMessage("showText", "Rescue credit +1           ");
		}
	}
	
	/// <summary>
	/// Removes the rigidbody, turns off the collider, disables the TimedDestroy component (which
	/// must be present) and stops the periodic search. This leaves the pilot inert until
	/// ReleaseNow.
	/// </summary>
	void OnBoardNow() {
		currentActionPhase = ActionPhase.D_OnBoard;
		Destroy(rigidbody);
		collider.enabled = false;
		gameObject.GetComponent<TimedDestroy>().enabled = false;
		CancelInvoke("actionSearchForRescue");
		tRescuer = null;
	}
	
	void actionStandStill () {
		if (rigidbody) {
			// Clears horizontal velocity but keeps the vertical part, so the pilot still falls and
			// settles.
			rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
		}
	}
	
	void actionLookAtRescuer () {
		if (tRescuer) {
			tLooker.LookAt(tRescuer);
			// LerpAngle takes the shorter way across 0/360 and covers a deltaTime fraction of the
			// gap each frame. At 60 fps, a 90-degree gap shrinks by about 1.5 degrees per frame.
			y = Mathf.LerpAngle(y, tLooker.eulerAngles.y, Time.deltaTime);
			t.eulerAngles = new Vector3(0f, y, 0f);
			t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0f, t.localEulerAngles.y, 0f), Time.deltaTime*10f);
		}
	}
	
	void actionRunForward () {
		if (rigidbody) {
			// A forward push of 150 is applied, and then all speed is redirected along the facing.
			// The pilot therefore runs where it looks, with no sideways drift.
			rigidbody.AddRelativeForce(0f, 0f, 150f);
			rigidbody.velocity = t.forward * rigidbody.velocity.magnitude;
		}
	}
	
	void actionSearchForRescue () {
		// The search acts only in phase A.
		if(currentActionPhase != ActionPhase.A_WaitForRescue) {
			return;
		}
		
		if (tRescuer) {
			// A kept rescuer is dropped if it is beyond transportRadius or too high above the
			// pilot.
			if ( Vector3.Distance(tRescuer.position, t.position) > transportRadius ||
					tRescuer.position.y - t.position.y > transportMinAlt ) {
				tRescuer = null;
			}
		} else {
 			Collider[] colls = Physics.OverlapSphere (t.position, transportRadius, transportLayer);
			if (colls.Length > 0) {
				// Only the first overlapping collider is considered. One 80 units above is
				// accepted, while one 150 above is skipped until a later search.
				if (colls[0].transform.position.y - t.position.y < transportMinAlt) {
					tRescuer = colls[0].transform;
				}
			} else {
				tRescuer = null;
			}
		}
	}
	
	void actionStabilize() {
		// Eases pitch and roll toward zero while keeping yaw, at 10×deltaTime per frame.
		t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0f, t.localEulerAngles.y, 0f), Time.deltaTime*10f);
	}
	
	void SetRender() {
		if(currentActionPhase == prevActionPhase) {
			return;
		}
		prevActionPhase = currentActionPhase;
		
		switch (currentActionPhase) {
			case ActionPhase.A_WaitForRescue:
				go_B_WaveForRescue.SetActive(false);
				go_C_RunForRescue.SetActive(false);
				go_D_OnBoard.SetActive(false);
				go_E_Release.SetActive(false);
				go_A_WaitForRescue.SetActive(true);
			break;
			case ActionPhase.B_WaveForRescue:
				go_A_WaitForRescue.SetActive(false);
				go_C_RunForRescue.SetActive(false);
				go_D_OnBoard.SetActive(false);
				go_E_Release.SetActive(false);
				go_B_WaveForRescue.SetActive(true);
			break;
			case ActionPhase.C_RunForRescue:
				go_A_WaitForRescue.SetActive(false);
				go_B_WaveForRescue.SetActive(false);
				go_D_OnBoard.SetActive(false);
				go_E_Release.SetActive(false);
				go_C_RunForRescue.SetActive(true);
			break;
			case ActionPhase.D_OnBoard:
				go_A_WaitForRescue.SetActive(false);
				go_B_WaveForRescue.SetActive(false);
				go_C_RunForRescue.SetActive(false);
				go_E_Release.SetActive(false);
				go_D_OnBoard.SetActive(true);
			break;
			case ActionPhase.E_Release:
				go_A_WaitForRescue.SetActive(false);
				go_B_WaveForRescue.SetActive(false);
				go_C_RunForRescue.SetActive(false);
				go_D_OnBoard.SetActive(false);
				go_E_Release.SetActive(true);
			break;
		}
	}
	
	void TotalDamage() {
		Destroy(gameObject);
	}
	
}
