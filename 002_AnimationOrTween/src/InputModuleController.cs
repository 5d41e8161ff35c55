/*
 * Turns touch and accelerometer input into flight control values held in static fields. Start
 * loads the input settings, finds the rudder and throttle receivers and the throttle display by
 * tag, and picks the sensitivity by flight model. It also locks landscape autorotation, which
 * OnDestroy restores. Each frame, throttle is clamped to 0–1, rudder eases toward the touch input,
 * and aileron and elevator come from calibrated tilt clamped to -1..1.
 */
using UnityEngine;

public class InputModuleController : MonoBehaviour {
	public static float elevatorControl = 0;
	public static float aileronControl = 0;
	public static float rudderControl = 0;
	public static float throttleControl = 0;
	public static float aileronCalibrate = 0;
	public static float elevatorCalibrate = 0;
	public static float rudderCalibrate = 0;
	
	public static bool useAccleroZ;

	public TouchReceiver touchRudder;
	public TouchReceiver touchThrottle;
	
	/// <summary>
	/// Set to 0.5 in the easy flight model and 0.7 otherwise.
	/// </summary>
	private float controlSense = 0.7f; 
	
	public TextMesh textDisplayThrottle;

	// Use this for initialization
	void Start () {
		GlobalInput.LoadSettings();
		touchRudder = GameObject.FindGameObjectWithTag("uiControlRudder").GetComponent<TouchReceiver>();
		touchThrottle = GameObject.FindGameObjectWithTag("uiControlThrottle").GetComponent<TouchReceiver>();
		textDisplayThrottle = GameObject.FindGameObjectWithTag("uiDisplayThrottle").GetComponent<TextMesh>();
		
		if(GlobalInput.easyFlightModel){
			controlSense = 0.5f;
		}else{
			controlSense = 0.7f;
		}
		
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;
	}
	
	void OnDestroy(){
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
	}
	
	// Update is called once per frame
	void Update () {
		throttleControl = Mathf.Min(Mathf.Max(touchThrottle.output.y,0f),1.0f);
		// Lerp by fixedDeltaTime × 10 moves the rudder a fixed fraction of the gap each frame,
		// e.g. 0.2 with a 0.02 s fixed step.
		rudderControl = Mathf.Lerp(rudderControl, -touchRudder.output.x * GlobalInput.inputRudSense, Time.fixedDeltaTime * 10.0f);
		
		// Example: tilt x 0.3 with calibration 0.1, all sensitivities 1 and controlSense 0.5 gives
		// 0.1.
		aileronControl = Mathf.Max(Mathf.Min((Input.acceleration.x - aileronCalibrate) 
			* GlobalInput.accelInputSense * controlSense * GlobalInput.inputAilSense,1f),-1f);
		// With useAccleroZ, the Z tilt is used with its sign inverted; otherwise the Y tilt is
		// used as is.
		if(useAccleroZ){
			elevatorControl = Mathf.Max(Mathf.Min((Input.acceleration.z - elevatorCalibrate)
				* GlobalInput.accelInputSense * controlSense * GlobalInput.inputEleSense * -1,1f),-1f);
		}else{
			elevatorControl = Mathf.Max(Mathf.Min((Input.acceleration.y - elevatorCalibrate) 
				* GlobalInput.accelInputSense * controlSense * GlobalInput.inputEleSense,1f),-1f);
		}
	}
	
	void LateUpdate(){
		textDisplayThrottle.text = "THR " + Mathf.RoundToInt(throttleControl * 100f).ToString() + "%";
	}
}
