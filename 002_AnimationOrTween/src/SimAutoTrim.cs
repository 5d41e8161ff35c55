/*
 * Each physics step sets the elevator airfoil's alpha_trim to fwdWingAir times trimFactor, plus an
 * offset that SetAutoTrimOffset messages from SimFlaps supply.
 */
using UnityEngine;
public class SimAutoTrim : MonoBehaviour{
	public SimAirfoil eleAirfoil;
	public float trimFactor ;
	
	private float offset ;
	
	void FixedUpdate () {
		eleAirfoil.alpha_trim = eleAirfoil.fwdWingAir * trimFactor + offset ;
	}
	
	void SetAutoTrimOffset (float _offset){
		offset = _offset;
	}
}
