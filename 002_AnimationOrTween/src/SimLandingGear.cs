/*
 * Raises and lowers the landing gear from a touch button. It animates through AnimationMixer and
 * sends LandingGearUp or LandingGearDown up and down the hierarchy, which SimFlaps uses to move
 * the flaps. The button turns yellow while the gear moves, red when it is up and green when it is
 * down. Gear objects are hidden after retraction finishes and shown at the start of lowering.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SimLandingGear : MonoBehaviour {
	public bool gearDown = true; 
	public float animationSpeed = 3;
	public float maxLandingGearSpeed = 125; //km/hour
	public AnimationMixer animationMixer;
	public AudioSource gearSoundSource; 
	public AudioClip gearUpClip; 
	public AudioClip gearDownClip;
	public GameObject[] gearGOs;
	
	bool inprogress ; 
	
	public bool isAI=false;
	GameObject goTapGear;
	GameObject FlightEnv;
	
	void 	SetAIAircraft () {
		isAI = true; 
	}
	
	void Start () {
		FlightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
	
		if(! isAI) {
			goTapGear = GameObject.FindGameObjectWithTag("uiControlGear");
			goTapGear.renderer.material.SetColor ("_Color",Color.green);
			Utils.AssignGUIbutton("uiControlGear",gameObject);
		}
		
		// When offline, the gear toggles once at start, so the default down state becomes up.
		if(Global.onlineMode == Global.OnlineMode.OFFLINE) {
			BroadcastMessage ("ToggleGear");
		}
		
	  
	}
	
	/// <summary>
	/// Hides the touch button when this aircraft is destroyed.
	/// </summary>
	void OnDestroy () {
	 if(goTapGear) { goTapGear.renderer.enabled = false; }
    }
	
	void TouchTap(string source){
		if (source=="tapGear") {
			// Lowering is refused at or above maxLandingGearSpeed; raising has no speed limit.
			if(animationMixer.aircraft.fwdAirspeed >= maxLandingGearSpeed &&  gearDown == false) {
				if(FlightEnv != null && GlobalNetwork.isNoHUD == false && isAI == false) {
					FlightEnv.BroadcastMessage("showText","Exceed Undercarriage Speed.");
				}
		 	} else {
		 		BroadcastMessage ("ToggleGear");
	 		}
		}
	}
	public IEnumerator ToggleGear () {
		if(isAI == false) {
			Camera.main.BroadcastMessage("ShakeCameraIn3Second",0.001f,SendMessageOptions.DontRequireReceiver);
		}
		// inprogress blocks a second raise while the retraction wait is running.
		if (gearDown && !  inprogress) {
			inprogress= true; 
			animationMixer.GearUp(true,animationSpeed);
			SendMessageUpwards ("LandingGearUp", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage ("LandingGearUp");
			gearDown = false;
  			gearSoundSource.PlayOneShot(gearUpClip);
			
			if(goTapGear) { goTapGear.renderer.material.SetColor ("_Color",Color.yellow); }
			// Waits 10/animationSpeed seconds, 3.3 with the default of 3, before hiding the gear
			// objects.
			yield return new WaitForSeconds (10/animationSpeed);
			foreach (GameObject go in gearGOs) {
				go.SetActive (false);
			}
			
			if(goTapGear) { goTapGear.renderer.material.SetColor ("_Color",Color.red); }
			inprogress = false; 
  			yield break;
		} else if (! gearDown && ! inprogress) {
			animationMixer.GearUp(false,animationSpeed);
			SendMessageUpwards ("LandingGearDown", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage ("LandingGearDown");
			gearDown = true;
			gearSoundSource.PlayOneShot(gearDownClip);
			foreach (GameObject go in gearGOs) {
				go.SetActive (true);
			}
			
			if(goTapGear) { goTapGear.renderer.material.SetColor ("_Color",Color.yellow); }
			yield return new WaitForSeconds (10/animationSpeed);
			if(goTapGear) { goTapGear.renderer.material.SetColor ("_Color",Color.green); }
		}
	}
	
	/// <summary>
	/// Sends the current gear state to ancestors again, without animating.
	/// </summary>
	void InitialStateSync() {
		if (gearDown) {
			SendMessageUpwards ("LandingGearDown", SendMessageOptions.DontRequireReceiver);
		} else {
			SendMessageUpwards ("LandingGearUp", SendMessageOptions.DontRequireReceiver);
		}
		 
	}
	
	/// <summary>
	/// Hides the gear objects but leaves gearDown unchanged.
	/// </summary>
	void LandingGearFailed() { 
		Debug.Log("Landing Gear Failed");
		foreach (GameObject go in gearGOs) {
			go.SetActive (false);
		} 
	} 
}
