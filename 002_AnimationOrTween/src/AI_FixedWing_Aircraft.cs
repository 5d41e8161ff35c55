/*
 * Flies an aircraft kinematically through a CharacterController. Once a second SlowUpdate finds a
 * tagged target and reads its rigidbody speed. Each physics step FixedUpdate reads bank and pitch
 * from the Euler angles, measures height above sea level and ground, and picks a flight phase. It
 * then steps pitch, bank and yaw by fixed increments toward demands, eases forward speed and moves
 * the controller. Nothing is steered until an object tagged seaLevelTag exists.
 */
using UnityEngine;

public class AI_FixedWing_Aircraft : MonoBehaviour {
	
	public enum FlightPhase { Level, Climb, Dive, LevelManuver, TakeoffClimb, TargetTracking }
	
	public bool heliMode;
	/// <summary>
	/// In heli mode the renderer tilts in proportion to forward speed, so speed 100 with an X
	/// factor of -0.1 gives -10 degrees.
	/// </summary>
	public float heli_X_RenderFact = -0.1f;
	public float heli_Y_RenderFact;
	public float heli_Z_RenderFact;
	
	public string followThis_GO_Tag;
	public float targetFwdSpeed;
	public float minTargetDistance = 30f;
	public float targetHDG;
	public float targetASL = 1000f;
	public float targetTrackingSpd;
	public Transform tTarget;
	
	public float myFwdSpeed;
	public float myASL;
	public float myAGL;
	public float myBankAngle;
	public float myPitchAngle;
	public float myTargetBearing;
	public float myTargetPitch;
	
	public float altitudeError = 100f;
	public float fwdAccelFactor = 0.5f;
	public float turnRateFactor = 0.003f;
	public float pitchAngularVFactor = 0.1f;
	public float bankAngularVFactor = 0.5f;
	public float rotateSpeed = 75f;
	public float minSpeed = 100f;
	public float minAGL = 1000f;
	public float maxPitchAngle = 30f;
	public float maxBankAngle = 80f;
	public float maxFwdSpeed = 385.8f;
	public float pitch_bank_error = 2f;
	
	public FlightPhase flightPhase;
	
	public CharacterController charController;
	public bool isGrounded;
	public float gravity = 9.8f;
	public Vector3 moveDirection = Vector3.zero;
	public LayerMask terrainLayer;
	
	public Transform tRenderer;
	
	public string seaLevelTag = "SeaLevel";
	
	private Transform tSeaLevel;
	
	/// <summary>
	/// This is false while airborne below rotateSpeed, which blocks every rotation write so the
	/// aircraft falls unsteered.
	/// </summary>
	private bool lookAtTarget = true;
	
	private Vector3 rotation;
	
	private Transform t;
	private Transform tLooker;
	
	private GameObject player;
	private Rigidbody rigTarget;

	void Start () {
		t = transform;
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.name = "tLooker";
		tLooker.localPosition = Vector3.zero;
		
		InvokeRepeating("SlowUpdate", 0f, 1f);
	}
	
	void SlowUpdate () {
		if (followThis_GO_Tag != null) {
			// The tag lookup runs only while there is no target. The rigidbody comes from the
			// target or its parent; after that, only the target's speed is refreshed.
			if (tTarget == null) {
				GameObject go = GameObject.FindGameObjectWithTag(followThis_GO_Tag);
				if (go != null) {
					tTarget = go.transform;
					if (tTarget.rigidbody) {
						rigTarget = tTarget.gameObject.rigidbody;
					} else if (tTarget.parent != null && tTarget.parent.rigidbody != null) {
						rigTarget = tTarget.parent.gameObject.rigidbody;
					}
				}
			} else {
				if (rigTarget) {
					targetFwdSpeed = rigTarget.velocity.magnitude;
				}
			}
		}
	}
	
	void SetTarget(Transform tar) {
		tTarget = tar;
	}
	
	void FixedUpdate () {
		if(heliMode && tRenderer != null) {
			tRenderer.localEulerAngles = new Vector3(myFwdSpeed * heli_X_RenderFact, myFwdSpeed * heli_Y_RenderFact, myFwdSpeed * heli_Z_RenderFact);
		}
		
		float angle = transform.eulerAngles.z;
		// Euler angles run from 0 to 360, so folding values above 180 gives a signed angle: 350
		// becomes -10. Pitch is negated so that nose-up is positive.
		if (angle > 180f) {
			angle = angle - 360f;
		}
		myBankAngle = angle;
		
		angle = transform.eulerAngles.x;
		if (angle > 180f) {
			angle = angle - 360f;
		}
		myPitchAngle = -angle;
		
		// Each step returns early until the sea-level object is found.
		if(tSeaLevel == null) {
			GameObject sl = GameObject.FindGameObjectWithTag(seaLevelTag);
			if(sl) {
				tSeaLevel = sl.transform;
			}
			return;
		}
			
		myASL = transform.position.y - tSeaLevel.position.y;
		
		RaycastHit hit;
		// A downward ray of up to 50000 on terrainLayer gives height above ground. On a miss, the
		// previous myAGL is kept.
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, 50000, terrainLayer.value)) {
			myAGL = hit.distance;
		}
		
		// Takeoff climb wins when fast enough but under minAGL − altitudeError (900 by default).
		// At or below rotateSpeed the phase is Level. Without a target and with targetASL 1000,
		// the aircraft climbs below 900, dives above 1100, and levels in between.
		if (myFwdSpeed > rotateSpeed && myAGL < minAGL - altitudeError) {
			flightPhase = FlightPhase.TakeoffClimb;
		} else if (myFwdSpeed <= rotateSpeed) {
			flightPhase = FlightPhase.Level;
		} else {		
		
			if (tTarget) {  // With locked target
				flightPhase = FlightPhase.TargetTracking;
				
				tLooker.LookAt(tTarget);
				
				myTargetPitch = - Utils.ContAngle(transform.up, tLooker.up, transform.right);
				
			} else {  // Without locked target
			
				tLooker.eulerAngles = new Vector3(0f, targetHDG, 0f);
				
				if (myASL < targetASL - altitudeError) {
					flightPhase = FlightPhase.Climb;
				} else if ( myASL > targetASL + altitudeError ) {
					flightPhase = FlightPhase.Dive;
				} else {
					flightPhase = FlightPhase.LevelManuver;
				}
			}
			
////////////// Target Heading /////////////

			myTargetBearing = - Utils.ContAngle(transform.right, tLooker.right, transform.up);
			
		}
		
		// TargetTracking is only chosen in a step where tTarget exists. Speed is full beyond
		// minTargetDistance and targetTrackingSpd when closer.
		if(flightPhase == FlightPhase.TargetTracking && followThis_GO_Tag != null) {
			float tDist = Vector3.Distance(tTarget.position, transform.position);
			if(tDist > minTargetDistance) {
				targetFwdSpeed = maxFwdSpeed;
			} else {
				targetFwdSpeed = targetTrackingSpd;
			}
		}
		
		// Whatever source set targetFwdSpeed, it is floored at minSpeed.
		if(targetFwdSpeed < minSpeed) {
			targetFwdSpeed = minSpeed;
		}
		

		
		rotation = transform.localEulerAngles;
		
		if(flightPhase == FlightPhase.TargetTracking) {
			float pitchDemand = 0f;
			// Pitch demand is ten times the target pitch, clamped to ±maxPitchAngle, so 2 gives 20
			// and 5 gives 30. Pitch moves by pitchAngularVFactor only outside the
			// ±pitch_bank_error band; lowering rotation.x raises the nose.
			pitchDemand = Mathf.Max(Mathf.Min(myTargetPitch*10f, maxPitchAngle), -maxPitchAngle);
			if(myPitchAngle > pitchDemand + pitch_bank_error) {
				rotation.x += pitchAngularVFactor;
			}
			
			if(myPitchAngle < pitchDemand - pitch_bank_error) {
				rotation.x -= pitchAngularVFactor;
			}
		} else {
			
				switch (flightPhase) {
					case FlightPhase.Level:
						// Level and LevelManuver step pitch toward zero with no dead band.
						if (myPitchAngle < 0f) {
							rotation.x -= pitchAngularVFactor;
						}
						if (myPitchAngle > 0f) {
							rotation.x += pitchAngularVFactor;
						}
					break;
					
					case FlightPhase.Climb:
					case FlightPhase.TakeoffClimb:
						if (myPitchAngle < maxPitchAngle) {
							rotation.x -= pitchAngularVFactor;
						}
					break;
					
					case FlightPhase.Dive:
						if (myPitchAngle > -maxPitchAngle) {
							rotation.x += pitchAngularVFactor;
						}
					break;
					
					case FlightPhase.LevelManuver:
						if (myPitchAngle < 0f) {
							rotation.x -= pitchAngularVFactor;
						}
						if (myPitchAngle > 0f) {
							rotation.x += pitchAngularVFactor;
						}
					break;
				}
		}
			
		
		if(lookAtTarget) {
			transform.localEulerAngles = rotation;
		}
		
		float bankDemand = 0f;
		rotation = transform.localEulerAngles;
		
		// Bank demand is the bearing divided by 1.5, clamped to ±maxBankAngle, so a bearing of 60
		// gives 40, with the same ±2 dead band.
		bankDemand = Mathf.Max(Mathf.Min(myTargetBearing/1.5f, maxBankAngle), -maxBankAngle);
		if(myBankAngle > bankDemand + pitch_bank_error) {
			rotation.z -= bankAngularVFactor;
		}
		
		if(myBankAngle < bankDemand - pitch_bank_error) {
			rotation.z += bankAngularVFactor;
		}
		
		
		if (lookAtTarget) {
			transform.localEulerAngles = rotation;
		}
		
		// Speed moves a fwdAccelFactor×deltaTime fraction of the way from the last speed toward
		// the target. With a 0.02 step that is 1% per step.
		myFwdSpeed = Mathf.Lerp(moveDirection.z, targetFwdSpeed, fwdAccelFactor * Time.deltaTime);
	
		if (lookAtTarget) {	
			// Yaw changes by bank × turnRateFactor per step: a 40-degree bank turns 0.12 degrees.
			rotation.y -= myBankAngle*turnRateFactor;
			
			transform.localEulerAngles = rotation;
		}
		
		moveDirection.z = myFwdSpeed;
		
		
		isGrounded = charController.isGrounded;
		if(isGrounded) {
			moveDirection.y = 0f;
		} else {
			// Below rotateSpeed in the air, the aircraft sinks at a constant rate equal to gravity
			// rather than accelerating.
			if(moveDirection.z < rotateSpeed) {
				moveDirection.y = -gravity;
				lookAtTarget = false;
			} else {
				moveDirection.y = 0f;
				lookAtTarget = true;
			}
		}
		
		
		// moveDirection is local, so it is turned into world space before moving.
		charController.Move (transform.TransformDirection(moveDirection) * Time.deltaTime);
	}
	
}
