/*
 * Animates a deck crewman who stands beside one catapult. Once per second, starting after three
 * seconds, SlowUpdate compares the catapult's mode with the last one seen. On a change it sends a
 * PlayAni message upward carrying shooterID. The remotePlayAni methods switch to the matching clip
 * only when the id equals their own. Update turns the crewman to face tTarget, which AircraftEnter
 * sets, and restores his starting rotation when there is no target.
 */
using UnityEngine;

public class SimCrewManShooter:MonoBehaviour {

  public int shooterID;
  public SimCatapult catapult;
  public int mySide=1;

  Transform t;

  Vector3 orgLocalEulerAngles;
  public Transform tTarget;

  public AnimationClip clipForward;
  public AnimationClip clipStop;
  public AnimationClip clipMaxPower;
  public AnimationClip clipLaunch;
  public AnimationClip clipIdle;

  /// <summary>
  /// Starting at Launch makes the first check differ from an Idle catapult. That clears the target
  /// and sends an idle clip message once at start.
  /// </summary>
  SimCatapult.CatMode prevCatmode=SimCatapult.CatMode.Launch;

  // Use this for initialization
  void Start() {
    t=transform;
    orgLocalEulerAngles=t.localEulerAngles;

    animation.clip=clipIdle;
    animation.Play();

    InvokeRepeating("SlowUpdate",3,1);
  }

  void SlowUpdate() {
    if (catapult.catMode==SimCatapult.CatMode.Idle && prevCatmode==SimCatapult.CatMode.Launch) {
      tTarget=null;
    }
    if (catapult.catMode!=prevCatmode) {
      prevCatmode=catapult.catMode;

      if (tTarget==null) {
        SendMessageUpwards("PlayAniIdle",shooterID);
      } else {
        // Align has no case, so entering Align sends nothing and the current clip keeps playing.
        switch (catapult.catMode) {

          case SimCatapult.CatMode.Idle:
            SendMessageUpwards("PlayAniForward",shooterID);
            break;

          case SimCatapult.CatMode.Attach:
            SendMessageUpwards("PlayAniStop",shooterID);
            break;

          case SimCatapult.CatMode.Rampup:
            SendMessageUpwards("PlayAniMax",shooterID);
            break;

          case SimCatapult.CatMode.Launch:
            SendMessageUpwards("PlayAniLaunch",shooterID);
            break;
        }
      }
    }
  }

  void remotePlayAniIdle(int id) {
    if (id!=shooterID) return;
    animation.Stop();
    animation.clip=clipIdle;
    animation.Play();
  }

  void remotePlayAniForward(int id) {
    if (id!=shooterID) return;

    animation.Stop();
    animation.clip=clipForward;
    animation.Play();
  }

  void remotePlayAniStop(int id) {
    if (id!=shooterID) return;

    animation.Stop();
    animation.clip=clipStop;
    animation.Play();
  }

  void remotePlayAniMax(int id) {
    if (id!=shooterID) return;

    animation.Stop();
    animation.clip=clipMaxPower;
    animation.Play();
  }

  void remotePlayAniLaunch(int id) {
    if (id!=shooterID) return;

    animation.Stop();
    animation.clip=clipLaunch;
    animation.Play();
  }


  // Update is called once per frame
  void Update() {

    // During Launch the crewman holds his last facing instead of tracking the aircraft.
    if (tTarget!=null && catapult.catMode!=SimCatapult.CatMode.Launch) {
      t.LookAt(tTarget);
    } else if (tTarget==null) {
      t.localEulerAngles=orgLocalEulerAngles;
    }
  }

  void AircraftEnter(Transform tAircraft) {
    // && binds tighter than ||. A Player-tagged object is taken even when a target is already set,
    // but an Aircraft-tagged one only when there is none.
    if (tAircraft.tag=="Player" || tAircraft.tag=="Aircraft" && tTarget==null) {
      tTarget=tAircraft;
      animation.clip=clipForward;
      animation.Play();
    }
  }

  void AircraftExit(Transform tAircraft) {
    // Targets are matched by name, so any object with the same name clears the target.
    if (tTarget!=null && tAircraft.name==tTarget.name) {
      animation.clip=clipIdle;
      animation.Play();
      tTarget=null;
    }
  }
}
