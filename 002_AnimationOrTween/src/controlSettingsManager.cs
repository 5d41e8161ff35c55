/*
 * Edits the sensitivity and invert setting of six input axes held in GlobalInput. Start loads the
 * saved settings, and one second later UpdateGUI copies them into the controls: each slider shows
 * |sense| / maxVal, and the sign sets the invert box. CopyGUI goes the other way. The back and
 * more-settings taps run CopyGUI and then SaveSettings before moving the camera. Update drives
 * preview bars from the live axes every frame.
 */
using UnityEngine;

public class controlSettingsManager : MonoBehaviour {
	public CameraMover		camMover;
	public TouchSlideBar	touchRollSens		;
	public TouchSlideBar	touchPitchSens		;
	public TouchSlideBar	touchYawSens		;
	public TouchSlideBar	touchThrottleSens	;
	public TouchSlideBar	touchHeadPitchSens	;
	public TouchSlideBar	touchHeadYawSens	;
	
	public TouchCheckBox	touchRollInvert		;
	public TouchCheckBox	touchPitchInvert	;
	public TouchCheckBox	touchYawInvert		;
	public TouchCheckBox	touchThrottleInvert	;
	public TouchCheckBox	touchHeadPitchInvert;
	public TouchCheckBox	touchHeadYawInvert	;

	public TouchProgressBar touchProgPitch;
	public TouchProgressBar touchProgRoll;
	public TouchProgressBar touchProgYaw;
	public TouchProgressBar touchProgThrottle;
	public TouchProgressBar touchHeadProgPitch;
	public TouchProgressBar touchHeadProgYaw;
	
	/// <summary>
	/// Stored sensitivity is the slider value times 1.25, e.g. slider 0.8 gives 1.0; UpdateGUI
	/// divides by it to go back.
	/// </summary>
	private float maxVal	= 1.25f;
	
	// Use this for initialization
	void Start () {
		GlobalInput.LoadSettings();
		
		//--- Updating the slide bars has to happen slightly after Start()
		//--- (the moveable white bar needs its RectTransform component)
		Invoke("UpdateGUI", 1.0f);
		
		//--- hide pitch,roll,yaw,throttle g-col bar
		touchProgPitch	.gameObject.SetActive(false);
		touchProgRoll	.gameObject.SetActive(false);
		touchProgYaw	.gameObject.SetActive(false);
		touchProgThrottle.gameObject.SetActive(false);
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		// Each multiplier is -1 when its invert box is checked, so the preview moves the other
		// way.
		float ailmul 	= 1f;
		float elemul 	= 1f;
		float rudmul 	= 1f;
		float throtmul	= 1f;
		float headpitchmul	= 1f;
		float headyawmul	= 1f;
		
		if(touchRollInvert.state == true)
			ailmul = -1;
		if(touchPitchInvert.state == true)
			elemul = -1;
		if(touchYawInvert.state == true)
			rudmul = -1;
		if(touchThrottleInvert.state == true)
			throtmul = -1;
		if(touchHeadPitchInvert.state == true)
			headpitchmul = -1;
		if(touchHeadYawInvert.state == true)
			headyawmul = -1;
		
		// Preview = axis × slider × maxVal × sign, e.g. axis 0.5 with slider 0.8 gives 0.5.
		touchProgPitch	.val = Input.GetAxis("Elevator")		* touchPitchSens.val	* maxVal * elemul;
		touchProgRoll	.val = Input.GetAxis("Aileron")			* touchRollSens.val		* maxVal * ailmul;
		touchProgYaw	.val = Input.GetAxis("Rudder")			* touchYawSens.val		* maxVal * rudmul;
		// Throttle is shifted by +1 before dividing by maxVal, and the sign applies to the whole
		// result. With slider 0.8, axis -1, 0 and 1 give 0, 0.8 and 1.6.
		touchProgThrottle.val = throtmul *(Input.GetAxis("Throttle Joystick") * touchThrottleSens.val * maxVal + 1)/maxVal; 
		touchHeadProgPitch.val = Input.GetAxis("Look Pitch")	* touchHeadPitchSens.val * maxVal * headpitchmul;
		touchHeadProgYaw.val = Input.GetAxis("Look Yaw")		* touchHeadYawSens.val * maxVal * headyawmul;
		
		
	}
	
	void CopyGUI(){
		
		// Magnitudes come from the sliders; the Abs calls below then set the sign from the invert
		// box alone, whatever sign was stored before.
		GlobalInput.inputAilSense		= touchRollSens.val 		* maxVal; 
		GlobalInput.inputEleSense		= touchPitchSens.val		* maxVal;
		GlobalInput.inputRudSense		= touchYawSens.val 			* maxVal;
		GlobalInput.inputThrottleSense	= touchThrottleSens.val 	* maxVal;
		GlobalInput.inputHeadPitchSense	= touchHeadPitchSens.val 	* maxVal;
		GlobalInput.inputHeadYawSense	= touchHeadYawSens.val 		* maxVal;
		
		if(touchRollInvert.state == true)
			GlobalInput.inputAilSense = -Mathf.Abs(GlobalInput.inputAilSense);
		else
			GlobalInput.inputAilSense = Mathf.Abs(GlobalInput.inputAilSense);
		
		if(touchPitchInvert.state == true)
			GlobalInput.inputEleSense = -Mathf.Abs(GlobalInput.inputEleSense);
		else
			GlobalInput.inputEleSense = Mathf.Abs(GlobalInput.inputEleSense);	
		
		if(touchYawInvert.state == true)
			GlobalInput.inputRudSense = -Mathf.Abs(GlobalInput.inputRudSense);
		else
			GlobalInput.inputRudSense = Mathf.Abs(GlobalInput.inputRudSense);	

		if(touchThrottleInvert.state == true)
			GlobalInput.inputThrottleSense = -Mathf.Abs(GlobalInput.inputThrottleSense);
		else
			GlobalInput.inputThrottleSense = Mathf.Abs(GlobalInput.inputThrottleSense);	
		
		if(touchHeadPitchInvert.state == true)
			GlobalInput.inputHeadPitchSense = -Mathf.Abs(GlobalInput.inputHeadPitchSense);
		else
			GlobalInput.inputHeadPitchSense = Mathf.Abs(GlobalInput.inputHeadPitchSense);	
		
		if(touchHeadYawInvert.state == true)
			GlobalInput.inputHeadYawSense = -Mathf.Abs(GlobalInput.inputHeadYawSense);
		else
			GlobalInput.inputHeadYawSense = Mathf.Abs(GlobalInput.inputHeadYawSense);
		
	}
	
	
	/// <summary>
	/// Inverse of CopyGUI. A sense of exactly 0 counts as not inverted because the test is &gt;= 0.
	/// </summary>
	public void UpdateGUI()
	{
		touchRollSens.setValue(Mathf.Abs(GlobalInput.inputAilSense / maxVal));
		touchPitchSens.setValue(Mathf.Abs(GlobalInput.inputEleSense / maxVal));
		touchYawSens.setValue(Mathf.Abs(GlobalInput.inputRudSense / maxVal));
		touchThrottleSens.setValue(Mathf.Abs(GlobalInput.inputThrottleSense / maxVal));
		touchHeadPitchSens.setValue(Mathf.Abs(GlobalInput.inputHeadPitchSense / maxVal));
		touchHeadYawSens.setValue(Mathf.Abs(GlobalInput.inputHeadYawSense / maxVal));
		
		if(GlobalInput.inputAilSense >= 0)
			touchRollInvert.state = false;
		else
			touchRollInvert.state = true;
		
		if(GlobalInput.inputEleSense >= 0) 
			touchPitchInvert.state = false;
		else
			touchPitchInvert.state = true;
		
		if(GlobalInput.inputRudSense >= 0)
			touchYawInvert.state = false;
		else
			touchYawInvert.state = true;
		
		if(GlobalInput.inputThrottleSense >= 0)
			touchThrottleInvert.state = false;
		else
			touchThrottleInvert.state = true;
		
		if(GlobalInput.inputHeadPitchSense >= 0)
			touchHeadPitchInvert.state = false;
		else
			touchHeadPitchInvert.state = true;
		
		if(GlobalInput.inputHeadYawSense >= 0)
			touchHeadYawInvert.state = false;
		else
			touchHeadYawInvert.state = true;
	}
	
	/// <summary>
	/// Back taps save and move to camera position 5 or 1. The default taps load one of two default
	/// sets and refresh the controls without saving; tapMoreSettings saves and moves to position 6.
	/// </summary>
	private void TouchTap(string source)
	{
		
		switch(source)
		{
		case "tapBackMore":
			CopyGUI();
			GlobalInput.SaveSettings();
			camMover.SetCurrentPos(5);
			break;
		case "tapBack":
			CopyGUI();
			GlobalInput.SaveSettings();
			camMover.SetCurrentPos(1);
			break;
		case "tapDefaultSettingsMore":
			GlobalInput.LoadDefault2();
			UpdateGUI();
			break;
		case "tapDefaultSettings":
			GlobalInput.LoadDefault1();
			UpdateGUI();
			break;
			
		case "tapMoreSettings":
			CopyGUI();
			GlobalInput.SaveSettings();			
			camMover.SetCurrentPos(6);
			
			break;
		}
		
		
	}
	
}
