/*
 * Plays the clip once on the audio source each time this component is enabled.
 */
using UnityEngine;

public class PlayOnEnable : MonoBehaviour {
 	public AudioSource source;
 	public AudioClip clip;
 	
	void OnEnable (){
    	source.PlayOneShot(clip);
    }
}
