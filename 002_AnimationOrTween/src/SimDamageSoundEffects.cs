/*
 * Plays a random sound for each Damage message, using the big-damage clips when the amount exceeds
 * bigDamage and such clips exist.
 */
using UnityEngine;

public class SimDamageSoundEffects:MonoBehaviour {

  public AudioSource audioSource;
  public AudioClip[] audioClips;

  public AudioClip[] audioClip_bigDamage;
  public float bigDamage=200;

  void Damage(Vector2 vDamage) {

    if (audioSource==null) return;
    if (vDamage.x>bigDamage && audioClip_bigDamage.Length>0) {
      audioSource.PlayOneShot(audioClip_bigDamage[Random.Range(0,audioClip_bigDamage.Length)]);
    } else {
      audioSource.PlayOneShot(audioClips[Random.Range(0,audioClips.Length)]);
    }
  }
}
