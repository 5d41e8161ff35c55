/*
 * Shakes the camera 30 times a second while counter is above zero. Each tick flips local position
 * and rotation between +magnitude and -magnitude and divides magnitude by 1.1. The Shake methods
 * set the start magnitude and counter, and counter counts ticks, so a duration passed in is in
 * ticks, not seconds.
 */
using UnityEngine;

public class cameraShaking : MonoBehaviour {
	public float maxMagnitude = 1;
	public Camera secondCamera;
	public bool shakeX = true;
	public bool shakeY  = false;
	
	public float magnitude;
	public float counter;
	public bool vib;
	
	float vibFreq = 30;
	Transform t;

	void Start () {
		// vibFreq is a float, so 1/vibFreq is about 0.033 s rather than integer zero.
		InvokeRepeating("SlowUpdate", 1/vibFreq, 1/vibFreq);
		t = transform;
	}

	void SlowUpdate () {
		if( counter >0 ) {
			float x = 0;
			float y = 0;
			if( vib) {
				if( shakeX) {x = magnitude;}
				if( shakeY) {y = magnitude;}
				vib = false;
			} else {
				if( shakeX) {x = -magnitude;}
				if( shakeY) {y = -magnitude;}
				vib = true;
			}
			t.localPosition = new Vector3( 0+x, 0+y, 0);
			// The same offset serves as units for position and degrees for rotation.
			t.localEulerAngles = new Vector3( 0+x, 0+y, 0);
			counter--;
			// After 30 ticks, magnitude is about 1/17 of its start value, since 1.1^30 ≈ 17.4.
			magnitude = magnitude/1.1f;			
			if( counter <= 0) {t.localEulerAngles = Vector3.zero;}
		} else {
			// The rotation was reset on the last tick; the position is held at rest here.
			t.localPosition = Vector3.zero;
		}
	}

	public void ShakeCameraInOneSecond( float mag) {
		magnitude = mag;
		// One second is 30 ticks at vibFreq 30.
		counter = 1* vibFreq;
	}

	public void ShakeCameraIn3Second( float mag) {
		magnitude = mag;
		counter = 3 * vibFreq;
	}
	
	public void ShakeCamera ( float duration){
		magnitude = maxMagnitude;
		counter = duration;
	}

	public void ShakeCameraX( float duration, float mag) {
		shakeX = true;
		shakeY = false;
		magnitude = mag;
		counter = duration;
	}

	public void ShakeCameraY( float duration, float mag) {
		shakeX = false;
		shakeY = true;
		magnitude = mag;
		counter = duration;
	}
	
	public void ShakeCameraXY( float duration, float mag) {
		shakeX = true;
		shakeY = true;
		magnitude = mag;
		counter = duration;
	}
}
