/*
 * Lowers the flaps when the landing gear goes down and raises them when it goes up, in answer to
 * LandingGearDown and LandingGearUp messages. Each change animates through AnimationMixer, plays a
 * clip, sets flap_constant on every listed airfoil and broadcasts SetAutoTrimOffset, which
 * SimAutoTrim turns into elevator trim. Every 2 seconds the trim offset is sent again to match
 * flapsDown. The flaps also retract when the canopy is open and isRetractFlapsOnRunway is set.
 */
using UnityEngine;
public class SimFlaps : MonoBehaviour {
	public bool flapsDown = true; 
	public SimAircraft aircraft;
	public AnimationMixer animationMixer;
	public SimAirfoil[] airfoils;
	public bool isRetractFlapsOnRunway = false;
	public AudioSource flapsSoundSource;
	public AudioClip flapsUpClip;
	public AudioClip flapsDownClip;
	
	public float flapsConstant = .2f;
	float animationSpeed = 4;
	public float TakeOffTrim = 3;
	
	void Start(){
		BroadcastMessage("SetAutoTrimOffset",TakeOffTrim);
		InvokeRepeating ("SlowUpdate", 2, 2);
	}
	
	void SlowUpdate() {
		//Auto Retract Flaps On Runway
		if(animationMixer.canopyOpen && isRetractFlapsOnRunway){
			RetractFlaps();
		}
		
		if (flapsDown) {
			BroadcastMessage("SetAutoTrimOffset",TakeOffTrim);
		}else{
			BroadcastMessage("SetAutoTrimOffset",0f ,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void LandingGearDown() { 
		DeployFlaps ();
	}
	void LandingGearUp() { 
		RetractFlaps ();
	} 
	
	
	void DeployFlaps() {
		// The flapsDown guard makes repeated gear messages do nothing.
		if(!flapsDown) {
			BroadcastMessage("SetAutoTrimOffset",TakeOffTrim);
			animationMixer.FlapsUp(false,animationSpeed);
			flapsDown = true;
			flapsSoundSource.PlayOneShot(flapsDownClip);
			foreach ( SimAirfoil airfoil in airfoils) {
				airfoil.flap_constant = flapsConstant;
			}
		}
	}
	
	void RetractFlaps() {
		if(flapsDown) {
			BroadcastMessage("SetAutoTrimOffset",0f);
			animationMixer.FlapsUp(true,animationSpeed);
			flapsDown = false;
			flapsSoundSource.PlayOneShot(flapsUpClip);
			foreach ( SimAirfoil airfoil in airfoils) {
				airfoil.flap_constant = 0;
			}
		}
	}
}
