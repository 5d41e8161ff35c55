/*
 * Runs a one-shot mission trigger. In Proximity mode it fires when an Aircraft-tagged collider
 * enters; in ObjectCount mode it fires when a two-second poll finds no more than the minimum
 * number of group objects still existing. TriggerAction records a victory and unlocks the next
 * mission on Success, enables one target, disables another, broadcasts any texts to
 * FlightEnvironment, and then deactivates its own object.
 */
using UnityEngine;

public class TriggerController : MonoBehaviour {
	
	public enum TriggerConditions {Proximity, ObjectCount};
	public TriggerConditions triggerCondition;

	public string enableTargetName;
	public GameObject enableTarget;
	public string disableTargetName;
	public GameObject disableTarget;

	public GameObject[] objectGroup;
	public int objectCountMinimum;
	public int objectCount;

	public string[] displayTexts;
	GameObject flightEnv;
	
	
	void Awake () {
		// Making the collider a trigger means OnTriggerEnter fires instead of a physical
		// collision.
		if( collider) {
			collider.isTrigger = true;
		}
		// Both targets start hidden, and TriggerAction later turns the enable target on.
		if( enableTarget) {
			enableTarget.SetActive( false);
		}
		if( disableTarget) {
			disableTarget.SetActive( false);
		}
	}
	
	void Start() {
		flightEnv = GameObject.Find("FlightEnvironment");
		if( triggerCondition == TriggerConditions.ObjectCount) {
			InvokeRepeating("CheckObjectCount", 2,2);
		}
	}
	
	void CheckObjectCount() {
		int objectExistsCount = 0;
		foreach( GameObject go in objectGroup) {
			// Destroyed objects compare equal to null in Unity, so they are not counted; with 5
			// objects and a minimum of 2, it fires once 3 are gone.
			if( go!=null) { objectExistsCount++;}
		}
		objectCount = objectExistsCount;
		if( objectExistsCount <= objectCountMinimum) {
			CancelInvoke("CheckObjectCount");
			TriggerAction();
		}
	}

	public enum MissionResult {Success, Failed, None}
	public MissionResult missionResult = MissionResult.None;
	public int nextMissionIndex = 1;

	public bool testTrigger;
	
	void OnTriggerEnter( Collider other) {
		if( other.tag =="Aircraft") {
			if( triggerCondition == TriggerConditions.Proximity) {
				TriggerAction();
			}
		}	
	}

	void TriggerAction() {
		if( missionResult == MissionResult.Success) {
			// Check to see the Mission was success or idle wandering.
			GameObject aircraftPlayer = GameObject.FindGameObjectWithTag("Player");
			// Success counts only while a Player-tagged object exists; otherwise the method
			// returns before touching any target.
			if( aircraftPlayer==null) {
				return;
			}
			GlobalGameSession.my_victories = 1;
			GlobalPilotProfile.offline_profile_victory++;
			MissionListing.UnlockNextMission( nextMissionIndex);
			GlobalPilotProfile.SaveSettings();
		}
		// Targets left empty in the inspector are looked up by name at fire time.
		if( enableTarget==null) {
			enableTarget = GameObject.Find( enableTargetName);
		} 
		if( enableTarget) {enableTarget.SetActive( true);}
		if( disableTarget==null) {
			disableTarget = GameObject.Find( disableTargetName);
		}
		if( disableTarget) {disableTarget.SetActive( false);}
		if(displayTexts.Length >0 ) {
			flightEnv.BroadcastMessage("showTexts", displayTexts);
		}
		gameObject.SetActive( false);
	}
}
