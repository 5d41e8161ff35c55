/*
 * Animates a crewman who watches the arresting wires. Once per second, when he has no target,
 * SlowUpdate takes any aircraft a wire holds and plays the stop clip. When that wire lets go it
 * plays the forward clip, and once the target is within 50 units it switches to clipLeft. Update
 * keeps him facing the target.
 */
using UnityEngine;

public class SimCrewmanArrester:MonoBehaviour {

  public SimArresterWire[] wires;

  public AnimationClip clipForward;
  public AnimationClip clipStop;
  public AnimationClip clipLeft;
  public AnimationClip clipIdle;

  public Transform tTarget;
  SimArresterWire caughtWire;

  Transform t;
  Vector3 orgLocalEulerAngles;

  // Use this for initialization
  void Start() {
    t=transform;
    orgLocalEulerAngles=t.localEulerAngles;
    InvokeRepeating("SlowUpdate",1,1);
  }

  void SlowUpdate() {
    if (tTarget==null) {
      // There is no break, so if several wires hold aircraft the last one in the array wins.
      foreach (SimArresterWire wire in wires) {
        if (wire.tAircraft!=null) {
          caughtWire=wire;
          tTarget=wire.tAircraft;
          animation.clip=clipStop;
          animation.Play();
        }
      }
    } else {
      if (caughtWire!=null && caughtWire.tAircraft==null) {
        caughtWire=null;
        animation.clip=clipForward;
        animation.Play();
      }

      float dist=Vector3.Distance(t.position,tTarget.position);
      // Comparing clip names keeps the left clip from restarting every second.
      if (dist<50 && animation.clip.name!=clipLeft.name) {
        animation.clip=clipLeft;
        animation.Play();
      }
    }
  }

  // Update is called once per frame
  void Update() {

    if (tTarget) {
      t.LookAt(tTarget);
    }
  }

  void AircraftEnter(Transform tAircraft) {

    if (tTarget!=null)return;

    tTarget=tAircraft;
    animation.clip=clipForward;
    animation.Play();
  }

  void AircraftExit(Transform tAircraft) {
    if (tTarget==null) return;
    if (tAircraft.name==tTarget.name) {
      tTarget=null;
      caughtWire=null;
      t.localEulerAngles=orgLocalEulerAngles;
      animation.clip=clipIdle;
      animation.Play();
    }
  }
}
