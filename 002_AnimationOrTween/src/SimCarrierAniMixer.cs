/*
 * Drives the carrier's legacy Animation component. Start parks the blast door clips at speed zero
 * and blends in the wave clip. PlayAnimationToggle runs a door clip forward or backward.
 * FixedUpdate clamps each door clip between time 0 and its length, so a door stops at either end.
 * The master client also sends its wave time upward.
 */
using UnityEngine;

public class SimCarrierAniMixer:MonoBehaviour {

  public bool hasBlastDoors=true;

  // Use this for initialization
  void Start() {
    if (hasBlastDoors) {
      prepareAnimation("blast_door_3",AnimationBlendMode.Blend);
      prepareAnimation("blast_door_4",AnimationBlendMode.Blend);
    }

    // Blend fades the wave clip in alongside the parked door clips instead of stopping them, as
    // Play would.
    animation.Blend("wave");
  }

  void OnPhotonPlayerConnected() {
    if (PhotonNetwork.isMasterClient) {
      // Only the master client sends its wave time when a player joins.
      SendMessageUpwards("SyncWaveNow",animation["wave"].time);
    }
  }

  void remoteSyncWaveNow(float waveTime) {
    animation["wave"].time=waveTime;
  }

  void FixedUpdate() {
    if (hasBlastDoors) {
      animationLimitControl("blast_door_3");
      animationLimitControl("blast_door_4");
    }
  }

  public void PlayAnimationToggle(string clipName, float speed, bool reverse) {
    if (reverse) {
      speed=-speed;
    }
    animation[clipName].speed=speed;
    animation.Blend(clipName);
  }

  void prepareAnimation(string animationName,AnimationBlendMode blend) {
    animation[animationName].blendMode=blend;
    animation.Blend(animationName);
    // Speed 0 holds the door still until PlayAnimationToggle gives it a speed.
    animation[animationName].speed=0;
  }

  /// <summary>
  /// Example: a door lowered at speed -1 drops below time 0, so it is pinned at 0 and stopped. A
  /// raise at speed 2 that passes the clip length is pinned at the length.
  /// </summary>
  void animationLimitControl(string clipName) {
    if (animation[clipName].time<0) {
      animation[clipName].speed=0;
      animation[clipName].time=0;
    }
    if (animation[clipName].time>(animation[clipName].length)) {
      animation[clipName].speed=0;
      animation[clipName].time=animation[clipName].length;
    }
  }
}
