/*
 * Runs one deck catapult as a state machine stepped in FixedUpdate. A Player-tagged object that
 * enters the trigger and has a SimCatapultData becomes tAircraft and supplies the launch force and
 * blocker offset. On the next steps the catapult snaps the aircraft over the track (Idle to
 * Align), then raises the blocker and schedules AttachNow (Attach). After attachDelay seconds,
 * AttachDone moves to Rampup. A MaxPower message turns Rampup into Launch and schedules Launch
 * after a random delay. In Rampup or Launch the puller drags the aircraft until it is within 10
 * units, then steering is restored and the mode returns to Idle.
 */
using UnityEngine;

public class SimCatapult:MonoBehaviour {
  public int catID;

  public Rigidbody rigShip;
  public enum CatMode {Idle,Align,Attach,Rampup,Launch}
  public CatMode catMode=CatMode.Idle;
  public CatMode prevCatMode;

  public Transform tAircraft;
  public Transform tPuller;

  public float dist;
  public float pullerDist;
  public float launchForce=50000;

  public float alignSense=3;
  public float attachDelay=10;

  public GameObject blocker;

  public string blastDoorAniName="blast_door_3";

  Transform t;

  SimCatapultData catapultData;
  public SimCarrierAniMixer carrierAnimationMixer;

  ChatBraretia chatAgent;
	// Use this for initialization
	void Start () {
    t=transform;
    blocker.SetActive(false);
    chatAgent=FindObjectOfType(typeof(ChatBraretia)) as ChatBraretia;
  }

  void FixedUpdate() {
    if (tAircraft) {
      // Keeps the aircraft's heading equal to the catapult's yaw while it is held, leaving pitch
      // and roll free.
      tAircraft.eulerAngles=new Vector3(tAircraft.eulerAngles.x,t.eulerAngles.y,tAircraft.eulerAngles.z);
      if (catMode==CatMode.Rampup || catMode==CatMode.Launch) {
        pullerDist=Vector3.Distance(tAircraft.position,tPuller.position);
        // LookAt points the puller at the aircraft, so -forward pulls the aircraft toward the
        // puller. Example: at 25 units it keeps pulling, and at 10 or less the run ends.
        if (pullerDist>10) {
          tPuller.LookAt(tAircraft);
          tAircraft.rigidbody.AddForce(-tPuller.forward*launchForce);
        } else {
          pullerDist=0;
          dist=0;
          tAircraft.BroadcastMessage("EnableSteering",SendMessageOptions.DontRequireReceiver);
          tAircraft=null;
          catMode=CatMode.Idle;

          SendMessageUpwards("CatapultBlastDoor_Lower",catID);
        }
        return;

      } else if (catMode==CatMode.Idle) {
        tAircraft.position=new Vector3(t.position.x,tAircraft.position.y,t.position.z);
        catMode=CatMode.Align;
      } else if (catMode==CatMode.Align) {
        blocker.SetActive(true);
        Invoke("AttachNow",0);
        catMode=CatMode.Attach;
        tAircraft.BroadcastMessage("DisableSteering",SendMessageOptions.DontRequireReceiver);
      }

    } else {
      // The lower message is sent only on the step where the mode changes to Idle, not on every
      // step while the catapult is empty.
      catMode=CatMode.Idle;
      if (prevCatMode!=catMode) {
        SendMessageUpwards("CatapultBlastDoor_Lower",catID);
        Debug.Log(Time.time);
      }
    }

    prevCatMode=catMode;
  }

  void AttachNow() {
    Debug.Log("Catapult Attaching");
    chatAgent.AddMessage("IDLE your throttle!");
    Invoke("AttachDone",attachDelay);
    SendMessageUpwards("CatapultBlastDoor_Raise",catID);
  }

  void AttachDone() {
    Debug.Log("======== Catapult Attach Done, Rampup!");
    chatAgent.AddMessage("MAX POWER!");
    catMode=CatMode.Rampup;
  }

  void MaxPower() {
    if (catMode==CatMode.Rampup) {
      catMode=CatMode.Launch;
      // With int arguments Random.Range excludes the maximum, so the launch waits 3 to 6 whole
      // seconds.
      Invoke("Launch",Random.Range(3,7));
    }
  }

  void Launch() {
    blocker.SetActive(false);
    tAircraft.BroadcastMessage("CatapultLaunchSoundPlay");
    SendMessageUpwards("CatapultLaunchSoundPlay",catID);
  }

  void remoteCatapultLaunchSoundPlay(int catid) {
    if (catid==catID) {
      audio.Play();
    }
  }

  void remoteCatapultBlastDoor_Raise(int catid) {
    if (catid==catID) {
      carrierAnimationMixer.PlayAnimationToggle(blastDoorAniName,2,false);
    }
  }

  void remoteCatapultBlastDoor_Lower(int catid) {
    if (catid==catID) {
      carrierAnimationMixer.PlayAnimationToggle(blastDoorAniName,1,true);
    }
  }


  void OnTriggerEnter(Collider other) {
    if (other.tag=="Player") {
      Transform tOther=other.transform;
      catapultData=tOther.GetComponent<SimCatapultData>();

      if (catapultData) {
        launchForce=catapultData.launchForce;
        blocker.transform.localPosition=new Vector3(blocker.transform.localPosition.x,blocker.transform.localPosition.y,catapultData.blocker_Z_dist);
        tAircraft=tOther;
      }
    }
  }

  void OnTriggerExit(Collider other) {
    // Leaving the trigger during Launch keeps the aircraft, so the puller can finish the run.
    if (other.tag=="Player" && catMode!=CatMode.Launch) {
      tAircraft=null;
    }
  }

}
