/*
 * Uses legacy Animation clips as pose sliders rather than playing them through. Start registers
 * the clip of each fitted part in blend mode with speed zero. Update then sets clip times directly
 * from control input, swing-wing position and suspension output through animateTarget. Toggled
 * parts such as gear, flaps, hook, airbrakes, spoilers and canopy instead run at a signed speed
 * through PlayAnimationToggle, and animationLimitControl stops them at either end.
 */
using UnityEngine;

public class AnimationMixer : MonoBehaviour {
	public Rigidbody				acfRig;

	public Animation				target;
	public SimAircraftControl		aircraftControl;		//Player Control script for aircraft
	public SimAircraft				aircraft;

	public bool						hasGear;
	public GameObject				lowpoly_LOD;
	public bool						hasFlaps;
	public bool						hasAirbrakes;
	public bool						hasCanopy;
	public bool						hasSteering;
	public bool						hasHook;
	public bool						hasWings;
	public bool						hasSwingWings;
	public bool						hasSpoilers;
	/// <summary>
	/// Paired by index with suspensionAnimators, and Update indexes both with the same i, so this
	/// array must be at least as long as suspensionAnimators.
	/// </summary>
	public string[]					suspensionClipNames;
	public SuspensionAnimator[]		suspensionAnimators;

	public float					elevatorSense	=	-20f;
	public float					aileronSense	=	-20f;
	private float  					elevatorSmooth 	=	10f;
	private float  					aileronSmooth 	=	10f;
	public bool						hasRudder		=	true;
	public bool						autoRetractSwingWingsWhenPark=true;

	public string					aniHookName		=	"hook";
	public string					aniWingsName	=	"wings";

	/// <summary>
	/// Divisor for rudder and steering sensitivity; it is kept at 1 or more (2 or more when
	/// aircraftControl is set), so 30/aircraftSpd stays bounded while taxiing slowly.
	/// </summary>
	private float					aircraftSpd		=	1;

	/// <summary>
	/// Input to the wings clip: animateTarget multiplies it by 10 to get the clip time in seconds.
	/// </summary>
	public float					swingWingsPos	=	1;
	public float					swingWingsMaxPos=	1f;
	public float					swingWings_full_extend_spd	=	150f;
	public float					swingWings_full_retract_spd	=	250f;

	public bool						canopyOpen		=	true;
	public bool						gearDown		=	true;

	bool							enableSteering	=	true;
	
	// Use this for initialization
	void Start () {
		if(aircraftControl){
			prepareAnimation("elevator",AnimationBlendMode.Blend );
			prepareAnimation("aileron",AnimationBlendMode.Blend);
			prepareAnimation("throttle",AnimationBlendMode.Blend);
		}

		if(hasRudder){
			prepareAnimation("rudder",AnimationBlendMode.Blend );
		}

		if(hasGear){
			prepareAnimation("gear",AnimationBlendMode.Blend);
		}

		if(hasHook){
			prepareAnimation(aniHookName,AnimationBlendMode.Blend);
		}

		if(hasFlaps){
			prepareAnimation("flaps",AnimationBlendMode.Blend);
		}
		
		if(hasAirbrakes){
			prepareAnimation("airbrakes",AnimationBlendMode.Blend);
		}
		
		if(hasCanopy){
			prepareAnimation("canopy",AnimationBlendMode.Blend);
		}
		
		if(hasSpoilers){
			prepareAnimation("spoilers",AnimationBlendMode.Blend);
		}
		
		if(hasWings || hasSwingWings){
			prepareAnimation(aniWingsName,AnimationBlendMode.Blend);
		}
		
		if(hasSteering){
			prepareAnimation("steering",AnimationBlendMode.Blend);
		}
		
		foreach(string clipName in suspensionClipNames){
			prepareAnimation(clipName,AnimationBlendMode.Blend);		
		}
		
	}

	void DisableSteering(){
		enableSteering	=	false;
	}
	
	void EnableSteering(){
		enableSteering	=	true;	
	}
	
	// Update is called once per frame
	void Update () {
		if(!hasWings && hasSwingWings){
			//This game believed you are playing simulator, if you not playing on simulator then retract your wings when at airport
			if(canopyOpen && autoRetractSwingWingsWhenPark){
				// While the canopy is open and auto-retract is on, the wings ease toward
				// swingWingsMaxPos.
				swingWingsPos	=	Mathf.Lerp(swingWingsPos,	swingWingsMaxPos,Time.deltaTime * 0.1f);
			}else{
				// The target is a linear ramp of rigidbody speed. With the defaults, 150 gives 0,
				// 200 gives (200-150)/(250-150) = 0.5 and 250 gives 1, capped at swingWingsMaxPos.
				// Below 150 the value goes negative, and animateTarget clamps the clip time at 0.
				swingWingsPos	=	Mathf.Lerp(swingWingsPos,Mathf.Min((acfRig.velocity.magnitude - swingWings_full_extend_spd) / (swingWings_full_retract_spd - swingWings_full_extend_spd), swingWingsMaxPos), Time.deltaTime * 0.1f);
			}
			animateTarget(aniWingsName,10f,10f,swingWingsPos,false);
		}		
		
		if(aircraft){
			aircraftSpd	=	Mathf.Max(aircraft.fwdGndspeed, 1f);
		}
		
		if(aircraftControl){
			animateTarget("elevator",elevatorSense,elevatorSmooth,aircraftControl.inputEle,true);
			animateTarget("aileron",aileronSense,aileronSmooth,aircraftControl.inputAil,true);
			animateTarget("throttle",10f,10f,aircraftControl.inputThrottle,false);
			
			aircraftSpd	=	Mathf.Max(aircraftSpd, 2f);
			
			float tmpRud	=	aircraftControl.inputRud;
			// After DisableSteering, rudder and steering inputs are zeroed, which centres those
			// directional clips at half their length.
			if(!enableSteering){
				tmpRud		=	0f;
			}
			if(hasRudder){
				if(hasSteering || (aircraft && aircraft.isHeli)){
					animateTarget("rudder",4f,10f, tmpRud,true);
				}else{
					// Without nose steering, rudder deflection shrinks with speed: at speed 2 the
					// sensitivity is 15, at speed 60 it is 0.5.
					animateTarget("rudder",30f/aircraftSpd,10f,tmpRud,true);
				}
			}
			
			if(hasSteering){
				if(GlobalInput.easyFlightModel){
					animateTarget("steering",30f/aircraftSpd,100f,tmpRud,true);
				}else{
					animateTarget("steering",20f/aircraftSpd,100f,tmpRud,true);		
				}
			}
		}
		
		//Do animation limit checking
		if(hasSpoilers){
			animationLimitControl("spoilers");
		}
		if(hasFlaps){
			animationLimitControl("flaps");
		}
		if(hasGear){
			animationLimitControl("gear");
		}
		if(hasHook){
			animationLimitControl(aniHookName);
		}
		if(hasAirbrakes){
			animationLimitControl("airbrakes");
		}
		if(hasCanopy){
			if(Global.onlineMode==Global.OnlineMode.OFFLINE){
				// Offline, the canopy is held at input 1, which is clip time 10 seconds, or the
				// clip end if the clip is shorter.
				animateTarget("canopy",10f,10f,1f,false);
			}else{
				animationLimitControl("canopy");
			}
		}
		if(hasWings && !hasSwingWings){
			animationLimitControl(aniWingsName);
		}
		for(int i=0;i<suspensionAnimators.Length;i++){
			animateTarget(suspensionClipNames[i],10f,10f,suspensionAnimators[i].suspensionOutput,false);
		}
	}

	public void CanopyOpenAni(bool status,float speed){
		if(hasCanopy && Global.onlineMode!=Global.OnlineMode.OFFLINE){
			PlayAnimationToggle("canopy",speed,status);
		}
		if(hasWings && !hasSwingWings){
			PlayAnimationToggle(aniWingsName,speed,status);
		}
		canopyOpen	=	status;
	}
	
	public void GearUp(bool status,float speed){
		if(hasGear){
			// The gear clip plays backwards when status is true, meaning gear up, and gearDown is
			// set to the opposite of status.
			PlayAnimationToggle("gear",speed,!status);
		}
		
		gearDown	=	!status;
		
		// The low-poly LOD object is shown only while the gear is down.
		if(lowpoly_LOD){
			if(gearDown){
				lowpoly_LOD.SetActive(true);
			}else{
				lowpoly_LOD.SetActive(false);
			}
		}
		// Aircraft with Lowpoly LOD
	}
	
	public void HookUp(bool status, float speed){
		if(hasHook){
			PlayAnimationToggle(aniHookName,speed,!status);
		}	
	}
	public void FlapsUp(bool status, float speed){
		if(hasFlaps){
			PlayAnimationToggle("flaps",speed,!status);
		}
	}
	public void AirbrakeDeploy(bool status, float speed){
		if(hasAirbrakes){
			PlayAnimationToggle("airbrakes",speed,status);
		}		
	}
	
	public void SpoilersDeploy(bool status, float speed){
		if(hasSpoilers){
			PlayAnimationToggle("spoilers",speed,status);
		}
	}

	/// <summary>
	/// A reversed toggle negates the speed. Blend starts the clip, and it keeps running until
	/// animationLimitControl pins it at time 0 or at its length.
	/// </summary>
	public void PlayAnimationToggle(string clipName, float speed,bool reverse){
		if(reverse){
			speed=-speed;	
		}
		target[clipName].speed	=	speed;
		target.Blend(clipName);
	}
	
	/// <summary>
	/// Zero speed freezes the clip so its time can be set by hand each frame.
	/// </summary>
	void prepareAnimation(string animationName,AnimationBlendMode blend){
		target[animationName].blendMode		=	blend;
		target.Blend(animationName);
		target[animationName].speed			=	0f;
	}
	
	/// <summary>
	/// Directional inputs centre on half the clip length. For example, with a 2-second clip, input
	/// 0.05 and sens -20 give -1 + 1 = 0, which is the start of the clip. The result is clamped to
	/// the clip and approached by a lerp at Time.deltaTime * smooth.
	/// </summary>
	void animateTarget(string clipName,float sens,float smooth,float controlInput,bool directional){
		float		animePos;
		if(directional){
			animePos	=	controlInput * sens + target[clipName].length/2.0f;
		}else{
			animePos	=	controlInput * sens;
		}
		
		if(animePos < 0){
			animePos	=	0f;
		}
		if(animePos > target[clipName].length){
			animePos	=	target[clipName].length;	
		}
		
		target[clipName].time	=	Mathf.Lerp(target[clipName].time, animePos, Time.deltaTime * smooth);	
			
	}
	
	/// <summary>
	/// A toggled clip that has run past either end is stopped and pinned to that end.
	/// </summary>
	void animationLimitControl(string clipName){
		if(target[clipName].time < 0){
			target[clipName].speed	=	0f;
			target[clipName].time	=	0f;
		}
		if(target[clipName].time > target[clipName].length){
			target[clipName].speed	=	0f;	
			target[clipName].time	=	target[clipName].length;				
		}
		
	}
	
}
