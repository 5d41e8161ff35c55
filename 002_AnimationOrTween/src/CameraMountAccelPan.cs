/*
 * While the helicopter autopilot is active, pans a camera mount from control input by adding pitch
 * and yaw each physics step, clamped to ±maxX and ±maxY. ResetZoomPan, also reached through
 * StopAutoPilot, restores the starting angles.
 */
using UnityEngine;

public class CameraMountAccelPan : MonoBehaviour {
	public SimHeliAutoPilot			heliAutoPilot;
	public AccelerometerCal			accelCalibration;
	public float					OffsetX						=	0f;
	
	public float					OffsetY						=	0f;

	Transform						t;
	
	private	Vector3					v3Org						=	Vector3.zero;
	
	
	public float					inputX;
	public float					inputY;
	
	public float					x;
	public float					y;

	public float					rotationXSense				=	1.0f;
	public float					rotationYSense				=	1.0f;

	public float					maxX						=	90f;
	public float					maxY						=	180f;

	private float					prevMouseX;
	private float					prevMouseY;
	// Use this for initialization
	void Start () {
		t			=	transform;
		v3Org		=	t.localEulerAngles;
	}
	
	void FixedUpdate () {
		if(heliAutoPilot.activate==false){
			return;	
		}
		// Input is added each step rather than set, so a held stick keeps turning the mount: 0.5
		// over 10 steps at sense 1 gives 5 degrees.
		x				=	x + InputModuleController.elevatorControl * rotationXSense;
		y				=	y + InputModuleController.aileronControl * rotationYSense;
		x				=	Mathf.Min(Mathf.Max(x,-maxX),maxX) ;
		y				=	Mathf.Min(Mathf.Max(y,-maxY),maxY) ;
		t.localEulerAngles	=	new Vector3(x,y,0);
	}
	
	
	public	void	ResetZoomPan(){
		// t is assigned in Start, so a reset before then does nothing.
		if(t){
			t.localEulerAngles	=	v3Org;
			x				=	0;
			y				=	0;	
		}
	}
	
	void	StopAutoPilot(){
		ResetZoomPan();
	}
}
