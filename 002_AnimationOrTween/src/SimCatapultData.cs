/*
 * Per-aircraft values a catapult reads on trigger entry: launch force and blocker offset.
 */
using UnityEngine;

public class SimCatapultData:MonoBehaviour {

  public float launchForce;
  public float blocker_Z_dist=9.721803f;

}
