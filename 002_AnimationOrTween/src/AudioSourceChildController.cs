/*
 * Each frame copies this object's AudioSource enabled state, volume and pitch onto another source.
 */
using UnityEngine;

public class AudioSourceChildController : MonoBehaviour {

	public AudioSource audChild;
	
	void Update () {
		audChild.enabled = audio.enabled;
		audChild.volume = audio.volume;
		audChild.pitch = audio.pitch;
	}
}
