/*
 * Edits head-look pitch and yaw sensitivity and invert, stored through UtilsForControlSettings
 * keys with defaults 1.0 and false. SlowStart fills the controls one second after Start. Update
 * turns the controls into signed senses that drive the preview bars. tapBack writes the values and
 * moves the camera to position 5.
 */
using UnityEngine;

public class controlSettingsManagerMore : MonoBehaviour {
	public CameraMover		camMover;
	public TouchSlideBar	touchPitchSens		;
	public TouchSlideBar	touchYawSens		;
	
	public TouchCheckBox	touchPitchInvert	;
	public TouchCheckBox	touchYawInvert		;

	public TouchProgressBar touchProgPitch;
	public TouchProgressBar touchProgYaw;
		
	/// <summary>
	/// Recomputed every frame from the sliders; negative when the matching invert box is checked.
	/// </summary>
	public float pitchSense;
	public float yawSense;
	
	// Use this for initialization
	void Start () {
		
		//--- Updating the slide bars has to happen slightly after Start()
		Invoke("SlowStart", 1.0f);
		
		//--- hide pitch,yaw bars
		touchProgPitch	.gameObject.SetActive(false);
		touchProgYaw	.gameObject.SetActive(false);
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
		pitchSense = touchPitchSens.val;
		yawSense = touchYawSens.val;
		
		if(touchPitchInvert.state == true) pitchSense = -pitchSense;
		if(touchYawInvert.state == true) yawSense = -yawSense;
		
		touchProgPitch	.val = Input.GetAxis("Look Pitch")	* pitchSense;
		touchProgYaw	.val = Input.GetAxis("Look Yaw")	* yawSense ;

	}
	
	
	private void SlowStart(){
		touchPitchSens.setValue(UtilsForControlSettings.getSense(UtilsForControlSettings.keyLookPitchSens, 1.0f));
		touchYawSens.setValue(UtilsForControlSettings.getSense(UtilsForControlSettings.keyLookYawSens, 1.0f));
		
		touchPitchInvert.state  = UtilsForControlSettings.getInvert(UtilsForControlSettings.keyLookPitchInvert, false);
		touchYawInvert.state  = UtilsForControlSettings.getInvert(UtilsForControlSettings.keyLookYawInvert, false);
	}
	
	private void TouchTap(string source)
	{
		
		switch(source)
		{
		case "tapBack":
			
			UtilsForControlSettings.setSense(UtilsForControlSettings.keyLookPitchSens, touchPitchSens.val);
			UtilsForControlSettings.setSense(UtilsForControlSettings.keyLookYawSens, touchYawSens.val);
			
			UtilsForControlSettings.setInvert(UtilsForControlSettings.keyLookPitchInvert, touchPitchInvert.state);
			UtilsForControlSettings.setInvert(UtilsForControlSettings.keyLookYawInvert, touchYawInvert.state);
			
			camMover.SetCurrentPos(5);
			break;
		
		case "tapDefaultSettings":
			UtilsForControlSettings.setSense(UtilsForControlSettings.keyLookPitchSens, 1.0f);
			UtilsForControlSettings.setSense(UtilsForControlSettings.keyLookYawSens, 1.0f);
			
			UtilsForControlSettings.setInvert(UtilsForControlSettings.keyLookPitchInvert, false);
			UtilsForControlSettings.setInvert(UtilsForControlSettings.keyLookYawInvert, false);
			
			// A zero-delay Invoke reruns SlowStart, so the defaults just written are read back
			// into the controls.
			Invoke("SlowStart", 0.0f);
			break;
		}
		
		
	}
	
}
