/*
 * Tracks health for a damageable object and turns hits, hard impacts and water contact into
 * destruction. Damage arrives as a Vector2, with the amount in x and the attacker's side in y. The
 * Damage coroutine waits 0.1 s, then calls RealDamage, which lowers and clamps health. Nothing is
 * applied until SlowStart runs after Global.spawnGraceDamageTime. Update notices health at zero
 * and runs the destruction sequence once, guarded by isDestroyed. Explode spawns flames and calls
 * CrashReport, which decides once whether the loss counts as an enemy kill, a friendly kill or a
 * plain crash.
 */
using UnityEngine;
using System.Collections;

public class SimDamagablePart:MonoBehaviour {

  public GameObject flightEnv;

  public float mySide=1;
  public GlobalPilotProfile.UnitType unitType=GlobalPilotProfile.UnitType.GND;

  public float health_total=100;
  public float health=100;
  public float health_percent;

  /// <summary>
  /// Relative speeds above which a contact destroys the part: terrain 30, grass 50, paved surface
  /// or any wheel collider contact 150.
  /// </summary>
  float terrainImpactSpeed=30;
  float runwayImpactSpeed=150;
  float grassImpactSpeed=50;
  public bool autoDestroy;

  public bool isDestroyed;

  public GameObject Explosion_prefab;
  public GameObject Flame_prefab;

  public bool sendDestroyMessageUpward;
  public bool endMissionWhenDestroyed;
  public bool testDestroy;

  public bool damageActive;

  bool isPilotEjected;
  PhotonPlayer lastDamageByPlayer;

  public float lastDamageTime;
  public int lastDamageBySide=-1;

  GameObject damagableSync;

  // Use this for initialization
  void Start() {
    flightEnv=GameObject.FindGameObjectWithTag("FlightEnvironment");
    health=health_total;
    health_percent=Mathf.Round((health/health_total)*100);
    Invoke("SlowStart",Global.spawnGraceDamageTime);
  }

  void Update() {
    // The exact zero test works because RealDamage clamps health to 0 whenever it would drop
    // below.
    if (health==0 && !isDestroyed) {
      isDestroyed=true;
      health=0;

      Explode();
      BroadcastMessage("Destroyed",SendMessageOptions.DontRequireReceiver);

      if (sendDestroyMessageUpward) {
        SendMessageUpwards("SimDamageDestroyed",gameObject,SendMessageOptions.DontRequireReceiver);
      }

      if (endMissionWhenDestroyed) {
        SendMessageUpwards("MissionEnded",gameObject,SendMessageOptions.DontRequireReceiver);
      }

      if (gameObject.tag=="Player") {
        flightEnv.BroadcastMessage("PlayerDestroyed",SendMessageOptions.DontRequireReceiver);
        // A death is counted and saved to the profile only when the pilot has not ejected.
        if (!isPilotEjected) {
          GlobalGameSession.my_Death++;
          if (PhotonNetwork.offlineMode) {
            GlobalPilotProfile.offline_profile_death++;
          } else {
            GlobalPilotProfile.online_profile_death++;
          }
          GlobalPilotProfile.SaveSettings();
        }
      }

      if (autoDestroy)
        Destroy(gameObject);

    }
  }


  void OnCollisionEnter(Collision collision) {

    foreach (ContactPoint contact in collision.contacts) {
      GameObject hitVic=contact.otherCollider.gameObject;
      GameObject selfObj=contact.thisCollider.gameObject;

      int colObjLayer=hitVic.layer;

      bool collisionAllowed=false;
      if (GlobalNetwork.isAllowCollisions) {
        // Layers 13, 15 and 0 count only when GlobalNetwork allows collisions, while the layers
        // listed below always count.
        if (colObjLayer==13 || colObjLayer==15 || colObjLayer==0) {
          collisionAllowed=true;
        }
      }

      	if (colObjLayer==8 || colObjLayer==27 || colObjLayer==28 || colObjLayer==29 || colObjLayer==30 || colObjLayer==31 || collisionAllowed) {

        if (hitVic.tag=="aimSpotUSA" || hitVic.tag=="aimSpotNVA") {
          // This return ends the whole contact loop, so later contacts of the same collision,
          // water included, are not checked.
          return;
        }

        float impactMax=0;

        // Wheel contacts get the higher runway limit whatever surface they touch.
        if (selfObj.collider.GetType().ToString()=="UnityEngine.WheelCollider") {
          impactMax=runwayImpactSpeed;
        } else {
          if (hitVic.tag=="GrassSurface") {
            impactMax=grassImpactSpeed;
          } else if (hitVic.tag=="PavedSurface") {
            impactMax=runwayImpactSpeed;
          } else {
            impactMax=terrainImpactSpeed;
          }
        }

        // Example: a hull hitting grass at 60 exceeds 50, so both objects are sent damage equal to
        // this part's health_total, with side 0.
        if (collision.relativeVelocity.magnitude>impactMax) {
          Debug.Log("Collide speed max : "+impactMax);
          Debug.Log("My collide speed  : "+collision.relativeVelocity.magnitude);
          Debug.Log("Exploded, collided with: "+hitVic.gameObject.name);
          hitVic.BroadcastMessage("Damage",new Vector2(health_total,0),SendMessageOptions.DontRequireReceiver);
          hitVic.SendMessageUpwards("Damage",new Vector2(health_total,0),SendMessageOptions.DontRequireReceiver);

          BroadcastMessage("Damage",new Vector2(health_total,0),SendMessageOptions.DontRequireReceiver);
        }

      }

      // Water destroys the part at any speed, without the health check in Update, once.
      if (colObjLayer==4 && !isDestroyed) {
        isDestroyed=true;
        Explode();

        BroadcastMessage("StruckWater");
        SendMessageUpwards("StruckWater");

        BroadcastMessage("Destroyed",SendMessageOptions.DontRequireReceiver);
        if (sendDestroyMessageUpward) {
          SendMessageUpwards("SimDamageDestroyed",gameObject,SendMessageOptions.DontRequireReceiver);
        }

        if (endMissionWhenDestroyed) {
          SendMessageUpwards("MissionEnded",gameObject,SendMessageOptions.DontRequireReceiver);
        }

        if (gameObject.tag=="Player") {
          flightEnv.BroadcastMessage("PlayerDestroyed",SendMessageOptions.DontRequireReceiver);
        }
      }
    }

    return;
  }

  void SlowStart() {
    // Damage stays blocked until this grace call, and the side reaches child components at the
    // same moment.
    BroadcastMessage("SetSide",(int)mySide,SendMessageOptions.DontRequireReceiver);
    damageActive=true;
  }

  /// <summary>
  /// The stored sync object receives the new health after every later RealDamage.
  /// </summary>
  void RequestSyncConnnect(GameObject source) {
    damagableSync=source;
    source.BroadcastMessage("SetSyncHealth",gameObject,SendMessageOptions.DontRequireReceiver);
  }

  void RePair() {
    health=health_total;
    health_percent=Mathf.Round((health/health_total)*100);
  }

  void TotalDamage() {
    BroadcastMessage("Damage",new Vector2(health_total,0));
  }

  void DamagePlayerOnly(Vector2 vDamage) {
    BroadcastMessage("Damage",vDamage);
  }

  IEnumerator Damage(Vector2 vDamage) {
    // The 0.1 s wait delays every hit, and damageActive is checked after the wait.
    yield return new WaitForSeconds(0.1f);
    if (damageActive) {
      RealDamage(vDamage);
    }
  }

  void RealDamage(Vector2 vDamage) {

    if (!damageActive) return;
    if (GlobalNetwork.isNoDamage && gameObject.tag=="Player") return;

    float vD=vDamage.x;
    float vDSide=vDamage.y;

    if (vDSide==-1) return;		// -1 : not a valid enty

    if (!GlobalNetwork.isAllowFriendlyFires) {
      // With friendly fire off, hits from the object's own side are dropped before
      // lastDamageBySide is recorded.
      if (vDSide==mySide) return;
    }

    lastDamageBySide=(int)vDSide;

    if (gameObject.tag=="Player") {
      Debug.Log("Player took damage: "+vD);
      if (!isPilotEjected) {
        Camera.main.BroadcastMessage("ShakeCamera",5f,SendMessageOptions.DontRequireReceiver);
      }
    }

    // Example: with health and total both 100, a hit of 30 leaves 70 and health_percent 70. A
    // further 80 clamps to 0, which Update then treats as destroyed.
    health=health-vD;
    if (health<=0) {
      health=0;
    }
    health_percent=Mathf.Round((health/health_total)*100);

    BroadcastMessage("HealthUpdate",health_percent,SendMessageOptions.DontRequireReceiver);

    if (damagableSync) {
      damagableSync.BroadcastMessage("SyncHealth",health,SendMessageOptions.DontRequireReceiver);
    }
  }

  void PilotEjected() {
    isPilotEjected=true;
  }


  void SetLastDamageByPlayer(PhotonPlayer _lastDamageByPlayer) {
    lastDamageByPlayer=_lastDamageByPlayer;
    lastDamageTime=Time.time;
  }




  void RemoveLastDamageID() {
    lastDamageBySide=-1;
    lastDamageByPlayer=null;
  }

  bool isCrashReported;
  void CrashReport() {
    if (!isCrashReported) {
      isCrashReported=true;
      // Credit goes to a player only if that player's damage came within the last 6 seconds.
      // Otherwise a Player-tagged object reports a plain crash.
      if (lastDamageByPlayer!=null && Time.time-lastDamageTime<=6) {

        // In offline mode any side is treated as an enemy for kill reports.
        if (lastDamageBySide!=mySide || Global.onlineMode==Global.OnlineMode.OFFLINE) {
          switch (unitType) {
            case GlobalPilotProfile.UnitType.AIR:
              flightEnv.BroadcastMessage("AIR_kill_report",lastDamageByPlayer,SendMessageOptions.RequireReceiver);
              break;
            case GlobalPilotProfile.UnitType.GND:
              flightEnv.BroadcastMessage("GND_kill_report",lastDamageByPlayer,SendMessageOptions.RequireReceiver);
              break;
            case GlobalPilotProfile.UnitType.NAVAL:
              flightEnv.BroadcastMessage("NAV_kill_report",lastDamageByPlayer,SendMessageOptions.RequireReceiver);
              break;
          }
        } else if (lastDamageBySide==mySide) {
          if (PhotonNetwork.offlineMode && gameObject.tag=="Player") {
            flightEnv.BroadcastMessage("PlayerCrashedReport");
            PlayerPrefs.SetString(GlobalKey.lastCrashAircraftName,Global.PlayerAircraftName);
          } else {
            flightEnv.BroadcastMessage("FRIENDLY_kill_report",lastDamageByPlayer,SendMessageOptions.RequireReceiver);
          }
        } else if (gameObject.tag=="Player") {
          flightEnv.BroadcastMessage("PlayerCrashedReport");
          PlayerPrefs.SetString(GlobalKey.lastCrashAircraftName,Global.PlayerAircraftName);
        }
      } else if (gameObject.tag=="Player") {
        flightEnv.BroadcastMessage("PlayerCrashedReport");
        PlayerPrefs.SetString(GlobalKey.lastCrashAircraftName,Global.PlayerAircraftName);
      }
    }
  }

  void Explode() {
    if (Flame_prefab) {
      Instantiate(Flame_prefab,transform.position,Quaternion.identity);
    }
    CrashReport();
  }
}
