/*
 * Mutes this object's audio on GamePause and unmutes it on GameResume, keeping PauseStatus in
 * step.
 */
using UnityEngine;

public class AudioWillPause : MonoBehaviour {
	public bool	PauseStatus	=	false;
	
	void Pause(bool status){
		PauseStatus				=	status;
		audio.mute				=	status;	
	}
	void GamePause(){ Pause(true); }
	void GameResume(){ Pause(false); }
}
