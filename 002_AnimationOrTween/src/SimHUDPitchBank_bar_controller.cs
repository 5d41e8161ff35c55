/*
 * Each frame shows the pitch and bank bars only while the plane autopilot is active. It offsets
 * them by its pitch and roll outputs times 0.03, with the bank offset mirrored.
 */
using UnityEngine;

public class SimHUDPitchBank_bar_controller : MonoBehaviour {

	public SimPlaneAutoPilot planeAutoPilot;
	public Transform tPitchBar;
	public Transform tBankBar;
	
	float pitch_move_factor = .03f;
	float bank_move_factor = -.03f;
	
	void Update () {
		if(planeAutoPilot.activate) {
			tPitchBar.renderer.enabled = true;
			tPitchBar.transform.localPosition = new Vector3 (0, planeAutoPilot.outPitch*pitch_move_factor, 0);
			
			// The pitch bar is placed before this return, so it still works without a bank bar.
			if(tBankBar==null) { return; } //To Compatible x-Copter
			tBankBar.renderer.enabled = true;
			tBankBar.transform.localPosition = new Vector3 (planeAutoPilot.outRoll*bank_move_factor, 0, 0);
			
		} else {
			tPitchBar.renderer.enabled = false;
			if(tBankBar==null) { return; } //To Compatible x-Copter
			tBankBar.renderer.enabled = false;
		}
	}
}
