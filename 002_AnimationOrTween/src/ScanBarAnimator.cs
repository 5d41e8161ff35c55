/*
 * Every 0.02 seconds it updates the radar display. It hides the horizon at zero display range,
 * rolls it with the aircraft bank and shifts it with pitch, and counter-rolls this transform. It
 * sweeps the scan bar back and forth while there is no lock and boresight mode is off.
 */
using UnityEngine;

public class ScanBarAnimator : MonoBehaviour {

	public DisplayRange displayRange;
	public SimAircraft aircraft;
	public FireRadarDisplay radarDisplay;
	
	public float scanSpeed =0.02f;
	public Transform tScanBar;
	public Transform tHorizon;
	
	public float scanLimit = 0.4f;
	private int scanBarDir = 1;
	
	public float acfBank;
	public float pitchSense = -0.005f;
	public float radarBank;
	public float verticalOffset;
	public float radarMaxBank = 90;
	private float scanBarX;
	
	private Transform t;
	
	public bool isHorizonBankReverse;
	public bool isRadarBankReverse;
	
	
	// Use this for initialization
	void Start () {
		t = transform;
		InvokeRepeating("SlowUpdate", 0 , 0.02f);
	}
	
	void SlowUpdate () {
		
		
		if(displayRange.currentRange ==0)
			tHorizon.gameObject.SetActive(false);
		else
			tHorizon.gameObject.SetActive(true);
			
		if(isHorizonBankReverse)
			acfBank = -aircraft.bankAngle;
		else
			acfBank = aircraft.bankAngle;
		
		tHorizon.localEulerAngles = new Vector3( 0,0,acfBank);
		// A pitch of 10 with pitchSense -0.005 moves the horizon 0.05 below verticalOffset.
		tHorizon.localPosition = new Vector3(tHorizon.localPosition.x, aircraft.pitchAngle*pitchSense+verticalOffset, tHorizon.localPosition.z);
		t.localEulerAngles = new Vector3( 0,0,-acfBank);
		
		if(radarDisplay.lockTarget ==null && !radarDisplay.isBoreSightMode){
			if(scanBarDir == 1)
				scanBarX +=scanSpeed;
			else
				scanBarX -=scanSpeed;
			
			// The direction flips only after the bar has passed a limit, so it can overshoot
			// scanLimit by up to one scanSpeed step before turning back.
			if(scanBarX >scanLimit || scanBarX < -scanLimit)
				scanBarDir = -scanBarDir;
			
			
			
			tScanBar.localPosition = new Vector3(scanBarX, tScanBar.localPosition.y,tScanBar.localPosition.z);
		}
		
		
	}
}
