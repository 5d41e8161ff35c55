/*
 * Records the device's current tilt as the neutral elevator input in InputModuleController, and
 * shows a confirmation text through the flight environment when one is found.
 */
using UnityEngine;

public class AccelerometerCal : MonoBehaviour {

	public GameObject	flightENV;

	public float x_Cal	=	0;
	public float y_Cal	=	0;
	public float z_Cal	=	0;
	// Use this for initialization
	void Start () {
		flightENV	=	GameObject.FindGameObjectWithTag("FlightEnvironment");	
	}

	public void AccelerometerCalibrate(){
		if(flightENV){
			flightENV.BroadcastMessage("showText","Control Calibrated!");
		}
		// When y is at or below -0.8, z is stored as the elevator axis; otherwise y is used.
		if(Input.acceleration.y <= -0.8f){
			InputModuleController.useAccleroZ				=	true;
			InputModuleController.elevatorCalibrate			=	Input.acceleration.z;
		}else{
			InputModuleController.useAccleroZ				=	false;
			InputModuleController.elevatorCalibrate			=	Input.acceleration.y;

		}
		
	}

}
