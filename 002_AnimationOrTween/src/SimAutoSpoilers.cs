/*
 * Once a second, deploys spoilers while throttle input is under 0.1 or the X key is held, and
 * retracts them otherwise. Deploying animates them through AnimationMixer and sets every listed
 * airfoil's spoiler_constant to 0.25; retracting sets it back to 0. A first retract runs 3 seconds
 * after Start.
 */
using UnityEngine;
public class SimAutoSpoilers : MonoBehaviour {
	public AnimationMixer animationMixer;
	public SimAircraftControl aircraftControl;
	public SimAirfoil[] airfoils;
	public bool isSwingWingsSpoiler = false;
	
	bool SpoilersDeploy;
	
	float animationSpeed = 5;
	float throttleMinActivate = .1f;
	float spoilerConstant = .25f;
	
	void Start(){
		Invoke ("SlowStart", 3);
		InvokeRepeating ("SlowUpdate", 1, 1);
	}
	
	void SlowStart(){
		retractSpoilers();
	}
	void SlowUpdate() {
		if(aircraftControl.inputThrottle < throttleMinActivate || Input.GetKey(KeyCode.X) ) {
			// Swing-wing aircraft keep the spoilers in once swingWingsPos reaches 0.25, even at
			// idle throttle.
			if(isSwingWingsSpoiler && animationMixer.swingWingsPos >= .25f) {
				retractSpoilers();
			} else {
				deploySpoilers();
			}
		} else {
			retractSpoilers();
		}
	}
	
	void deploySpoilers() {
		SpoilersDeploy =true;
		
		if(animationMixer) {
			animationMixer.SpoilersDeploy(true,animationSpeed);
		}
		
		foreach ( SimAirfoil airfoil in airfoils) {
			airfoil.spoiler_constant = spoilerConstant;
		}
	}
	
		void retractSpoilers() {
		SpoilersDeploy = false;
		
		if(animationMixer) {
			animationMixer.SpoilersDeploy(false,animationSpeed);
		}
		
		foreach ( SimAirfoil airfoil in airfoils) {
			airfoil.spoiler_constant = 0;
		}
	}
	
	
}
