/*
 * Replaces a destroyed part with effects. Destroyed spawns an optional explosion and a ruin
 * carrying the part's linear and angular velocity, then removes the part. StruckWater spawns an
 * optional splash and explosion with no ruin. isDestroyed lets only the first of these messages
 * act.
 */
using UnityEngine;

public class SimDamagePartBlowUp:MonoBehaviour {

  public GameObject ruin_prefab;
  public GameObject explosion_prefab;
  public GameObject waterSplashPrefab;
  public bool isDestroyed;


  void Destroyed() {
    if (!isDestroyed) {
      isDestroyed=true;
      if (explosion_prefab) {
        Instantiate(explosion_prefab,transform.position,Quaternion.identity);
      }
      GameObject ruin=(GameObject)Instantiate(ruin_prefab,transform.position,transform.rotation);
      ruin.rigidbody.collisionDetectionMode=CollisionDetectionMode.ContinuousDynamic;
      ruin.rigidbody.velocity=rigidbody.velocity;
      ruin.rigidbody.angularVelocity=rigidbody.angularVelocity;
      Destroy(gameObject);
    }
  }

  void StruckWater() {
    if (!isDestroyed) {
      isDestroyed=true;
      if (waterSplashPrefab) {
        Instantiate(waterSplashPrefab,transform.position,Quaternion.identity);
      }
      if (explosion_prefab) {
        Instantiate(explosion_prefab,transform.position,Quaternion.identity);
      }
      Destroy(gameObject);
    }
  }

}
