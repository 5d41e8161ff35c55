/*
 * Flips state on each TouchTap that carries this object's name; the renderer shows the current
 * state each frame.
 */
using UnityEngine;

public class TouchCheckBox : MonoBehaviour {
 	public bool state;
 	
	void TouchTap( string source ) {
		if (source == gameObject.name){
		 	state = !state;
		}
	}
	
	void Update(){
		renderer.enabled = state;
	}
}
