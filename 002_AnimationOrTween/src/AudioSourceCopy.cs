/*
 * Each frame copies volume and pitch from a referenced AudioSource onto this one.
 */
using UnityEngine;

public class AudioSourceCopy : MonoBehaviour {
	public AudioSource original;
	void Update () {
		audio.volume = original.volume;
		audio.pitch = original.pitch;
	}
}
