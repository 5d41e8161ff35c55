/*
 * Every updatePeriod seconds it drives two instrument parts. The ball follows the aircraft's
 * sideways local ground speed, and the turn needle follows its local yaw rate. Each value is
 * scaled, clamped, optionally sign-flipped and written to the euler axis named by RotateAxis,
 * keeping the other two axes.
 */
using UnityEngine;

public class TurnCoordinator : MonoBehaviour {
	
	public SimAircraft aircraft;
	public Transform tball;
	
	public float ballSense = 100;
	public float turnSense = 10;
	
	public bool isBallReverse= true;	
	public bool isTurnReverse= true;
	
	public string RotateAxis = "Z";
	
	
	public float maxBallAngle = 20;
	public float maxTurnAngle = 60;
	
	public Transform tTurnIndicator;
	
	public float updatePeriod = 0.1f;
	public float ballOffset;
	public float turnOffset;
	private Transform t;
	
	float prevHdg;
	
	// Use this for initialization
	void Start () {
		t = aircraft.gameObject.transform;
		// updatePeriod is read only here, so later changes to it are ignored.
		InvokeRepeating("SlowUpdate",0,updatePeriod);
	}
	
	private float vSide;
	private float angle;	
	private float ballAngle;	
	private float heading;	

	void SlowUpdate () {
		
		vSide = aircraft.vFuseGndSpeedLocal.x;

		if(tball){
			// ballOffset is added before the clamp: vSide 0.1 with ballSense 100 gives 10 degrees,
			// while 0.3 gives 30, clamped to 20 and then -20 with isBallReverse.
			ballAngle = vSide*ballSense+ballOffset;
			if(ballAngle < -maxBallAngle)
				ballAngle = -maxBallAngle;
			if(ballAngle > maxBallAngle)
				ballAngle = maxBallAngle;
			
			if(isBallReverse)
				ballAngle = -ballAngle;
			
			// An axis other than X, Y or Z leaves the ball unchanged.
			switch(RotateAxis){
				case "X":
					if(tball)
						tball.localEulerAngles = new Vector3(ballAngle,tball.localEulerAngles.y,tball.localEulerAngles.z);
					break;
				case "Y":
					if(tball)
						tball.localEulerAngles = new Vector3(tball.localEulerAngles.x,ballAngle,tball.localEulerAngles.z);
					break;
				case "Z":
					if(tball)
						tball.localEulerAngles = new Vector3(tball.localEulerAngles.x,tball.localEulerAngles.y,ballAngle);
					break;
			}
				
		}
		
		
		
		if(tTurnIndicator){
			// A yaw rate of 3 with turnSense 10 gives 30 degrees, which is within the 60-degree
			// limit.
			angle =  aircraft.vFuseAngularLocal.y * turnSense;
			if(angle > maxTurnAngle)
				angle = maxTurnAngle;
			
			if(angle < -maxTurnAngle)
				angle = -maxTurnAngle;
			
			if(isTurnReverse)
				angle = -angle;
			switch(RotateAxis){
				case "X":
					if(tTurnIndicator)
						tTurnIndicator.localEulerAngles = new Vector3(angle,tTurnIndicator.localEulerAngles.y,tTurnIndicator.localEulerAngles.z);
					break;
				case "Y":
					if(tTurnIndicator)
						tTurnIndicator.localEulerAngles = new Vector3(tTurnIndicator.localEulerAngles.x,angle,tTurnIndicator.localEulerAngles.z);
					break;
				case "Z":
					if(tTurnIndicator)
						tTurnIndicator.localEulerAngles = new Vector3(tTurnIndicator.localEulerAngles.x,tTurnIndicator.localEulerAngles.y,angle);
					break;
			}
		
			
			prevHdg = heading;
		}
		
		
		
	}
	
}
