/*
 * Plays out an ejection on timers. At 0.25 s the canopy is thrown off as its own rigidbody and,
 * for the local human pilot, the camera pivots are replaced. At 0.75 s the seat becomes a
 * rigidbody pushed upward and the rocket motor starts, and at rocketMotorTime the motor stops and
 * seat separation is armed. FixedUpdate applies thrust and levelling, and below chuteDeployAlt it
 * separates the seat and triggers DeployChute. Once the chute is open, the first collision spawns
 * a downed pilot and removes this object.
 */
using UnityEngine;
using System.Collections;

public class EjectionPilotController : MonoBehaviour {
	public string downedPilotPrefabName = "AI_US_downed_pilot_network";
	
	public float rocketMotorTime = 1;
	public float mass = 130;
	public float drag = 0.1f;
	public float angularDrag = 0.1f;
	
	public float initialForce = 100000;
	public float durationForce = 5000;
	
	public int PrimarySideCode;
	public GameObject flightENV;
	
	public Transform tCG;
	public Vector3 velocity;
	
	public GameObject CameraPivot_prefab_3;
	public GameObject goCanopy;
	public GameObject goFlames;
	public GameObject goSeat;
	public GameObject go_1_PilotSeated,go_2_ChuteOpen;
	
	public float ASL;
	public bool isRemote = false;
	public bool isAI = false;
	
	public GameObject camPivot;
	
	Transform t, tSeaLevel;
	
	bool isSeatDetach = false;
	/// <summary>
	/// Height above the SeaLevel-tagged object, in world units, below which the seat separates and
	/// the chute is deployed.
	/// </summary>
	float chuteDeployAlt = 1500;
	bool isChuteOpen = false;
	bool isActiveStab = false;
	float stabFact = 5;
	bool isMotorAct = false;
	Rigidbody rigSeat;
	bool isTouchGround = false;
	
	public float earlyStabFact = 0f;
	bool maintainEarlyStab = false;
	// Use this for initialization
	void Start () {
		
		if(audio) audio.Play();

		if(goFlames) goFlames.SetActive(false);
		
		flightENV = GameObject.FindGameObjectWithTag("FlightEnvironment");
		if(go_1_PilotSeated) go_1_PilotSeated.SetActive(true);
		go_2_ChuteOpen.SetActive(false);
		
		t = transform;
		
		Invoke("SlowStart1",0.25f);
		Invoke("SlowStart2",.75f);
		Invoke("SlowStart3",.75f);
		// With the default rocketMotorTime of 1, the motor burns for 0.25 s, since it starts at
		// 0.75 s.
		Invoke("SlowStart4",rocketMotorTime);
		
		tSeaLevel =GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	void SlowStart1(){
		if(goCanopy){
			Rigidbody canopyRigid = goCanopy.AddComponent<Rigidbody>();
			canopyRigid.velocity = velocity;
			canopyRigid.mass = 30;
			canopyRigid.drag = 1;
			canopyRigid.AddForce(t.up * 30000);
			canopyRigid.AddForce(-t.forward * 5000);
			canopyRigid.angularVelocity = new Vector3(40,0,0);
			goCanopy.transform.parent = null;
			goCanopy.AddComponent<TimedDestroy>().timeOut = 20;
			
		}
		
		// Remote and AI ejectees stop here and leave the camera alone.
		if(isRemote || isAI) return;
		
		GameObject cp1 = null, cp2 = null, cp3 = null;
		cp1 = GameObject.FindGameObjectWithTag("CamPivot1");
		if(cp1) Destroy(cp1);
		cp2 = GameObject.FindGameObjectWithTag("CamPivot2");
		if(cp2) Destroy(cp2);
		cp3 = GameObject.FindGameObjectWithTag("CamPivot3");
		if(cp3) Destroy(cp3);
		
		GameObject.FindGameObjectWithTag("UICamera").GetComponent<CameraMover>().SetCurrentPos(4);
		if(!isRemote){
			if(CameraPivot_prefab_3){
				camPivot = (GameObject)Instantiate(CameraPivot_prefab_3, transform.position, transform.rotation);
			}
		}
	}
	void SlowStart2(){
		
		gameObject.AddComponent<Rigidbody>().mass = mass;
		rigidbody.drag = drag;
		rigidbody.angularDrag = angularDrag;
		
		rigidbody.velocity = velocity;
		// tCG must be assigned, because its local position becomes the centre of mass.
		rigidbody.centerOfMass = tCG.localPosition;
		transform.parent = null;
		rigidbody.AddForce(transform.up * initialForce);
	}
	void SlowStart3(){
		isMotorAct = true;
		if(goFlames){
			goFlames.SetActive(true);
		}
		Time.timeScale = 1;
	}
	void SlowStart4(){
		isMotorAct = false;
		if(goFlames ) Destroy(goFlames);
		
		isSeatDetach = true;
		
	}
	
	void OnCollisionStay (Collision collision) {
		if(isTouchGround) return;
		if(!isChuteOpen) return;
		if(!isRemote){
			isTouchGround = true;
			
			// Position is sent relative to sea level, together with the prefab name and side code,
			// to RequestSpawnSceneObject receivers under the flight environment.
			object[] parms = new object[] {t.rotation, t.position - tSeaLevel.position , downedPilotPrefabName, PrimarySideCode};
			flightENV.BroadcastMessage("RequestSpawnSceneObject",parms);
			flightENV.BroadcastMessage("PlayerParachuteLanded");
		}
		// Remote copies are also destroyed here, but without spawning anything.
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// maintainEarlyStab latches once the motor has run, so the earlyStabFact levelling acts
		// only after burnout.
		if(isMotorAct && !maintainEarlyStab) maintainEarlyStab = true;
		if(earlyStabFact>0 && maintainEarlyStab && !isMotorAct){
			// The target keeps the current heading and sets pitch and roll to zero.
			t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0, t.localEulerAngles.y, 0), Time.deltaTime * earlyStabFact);
		}
		ASL = t.position.y - tSeaLevel.position.y;
		
		if(isMotorAct){
			rigidbody.AddForce(t.up * durationForce);
		}
		if(isActiveStab ||isMotorAct ){
			t.rotation = Quaternion.Slerp(t.rotation, Quaternion.Euler(0, t.localEulerAngles.y, 0), Time.deltaTime * stabFact);
		}
		
		if(isSeatDetach && ASL< chuteDeployAlt){
			// Dropping this body's mass to 90 and giving the seat a mass of 150, the current
			// velocity and a rearward push separates the two bodies.
			rigidbody.mass = 90;
			isSeatDetach = false;
			if(goSeat){
				rigSeat = goSeat.AddComponent<Rigidbody>();
				rigSeat.velocity = rigidbody.velocity;
				rigSeat.angularVelocity = rigidbody.angularVelocity;
				rigSeat.mass = 150;
				rigSeat.drag = rigidbody.drag;
				rigSeat.angularDrag = 0.5f;
				
				rigSeat.AddForce(-t.forward * 20000);
				
				Invoke("AddColliderForSeat",2);
				goSeat.transform.parent = null;
			}
			// DeployChute waits 3 s before it opens the chute. It then raises drag to 1 and the
			// levelling factor to 10, and it sets the flag that OnCollisionStay needs.
			BroadcastMessage("DeployChute");
			
		}
	}
	void AddColliderForSeat(){
		// Two seconds after separation, the seat gets a TimedDestroy with a 20 s timeout.
		rigSeat.gameObject.AddComponent<TimedDestroy>().timeOut = 20;
	}
	
	IEnumerator DeployChute(){
		yield return new WaitForSeconds(3);
		isActiveStab = true;
		isChuteOpen = true;
		if(go_1_PilotSeated)go_1_PilotSeated.SetActive(false);
		go_2_ChuteOpen.SetActive(true);
		
		rigidbody.drag = 1;
		rigidbody.angularDrag = 2;
		
		stabFact = 10;
	}
}
