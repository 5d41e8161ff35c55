/*
 * Each frame it rolls this transform against the aircraft bank, clamped to plus or minus
 * radarMaxBank, and holds the pitch at FixPitchAngle; a bank of 120 with limit 90 gives z -90, or
 * 90 when reversed.
 */
using UnityEngine;

public class RadarGyrosStablizer : MonoBehaviour {

	public SimAircraft aircraft;
	
	public bool isRadarBankReverse;
	
	public float radarMaxBank = 90;
	
	public float FixPitchAngle;
	
	private Transform t;
	private float radarBank;
	
	void Start () {
		t = transform ;
	}
	
	void Update () {
		radarBank = Mathf.Min(Mathf.Max(aircraft.bankAngle,-radarMaxBank),radarMaxBank); 
		if(isRadarBankReverse)
			t.localEulerAngles = new Vector3(FixPitchAngle,0,radarBank);
		else
			t.localEulerAngles = new Vector3(FixPitchAngle,0,-radarBank);
	}
}
