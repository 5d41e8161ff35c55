/*
 * Switches one camera and its audio listener on or off on request. At startup it disables every
 * AudioSource it finds, then after five seconds enables every AudioSource found at that moment.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	private AudioListener		audioListener;

	AudioSource[]	aud;
	// Use this for initialization
	void Awake () {
		audioListener			=	gameObject.GetComponent<AudioListener>();
		
		Object[] objects		=	GameObject.FindObjectsOfType(typeof(AudioSource));
		
		foreach(Object ob in objects){
			AudioSource	s		=	(AudioSource)ob;
			s.enabled			=	false;
		}
		
		Invoke("SlowStart",5f);
	}
	
	void SlowStart(){
		// The scene is searched again here, so this pass covers sources that exist now, not the
		// ones disabled in Awake.
		Object[] objects		=	GameObject.FindObjectsOfType(typeof(AudioSource));
		
		foreach(Object ob in objects){
			AudioSource	s		=	(AudioSource)ob;
			s.enabled			=	true;
		}
	}
	
	
	public void EnableCamera(){
		if(audioListener){
			audioListener.enabled	=	true;		
		}
		camera.enabled			=	true;
	}
	
	public void DisableCamera(){
		if(audioListener){
			audioListener.enabled	=	false;		
		}
		camera.enabled			=	false;	
	}
	
	public void IgnoreGUILayer(){
		GUILayer 	gl			=	GetComponent<GUILayer>();
		gl.enabled				=	false;	
	}
}
