/*
 * Turns touch-pad pan and the Look Pitch and Look Yaw axes into accumulated pitch and yaw offsets,
 * applied to this transform's starting local angles each physics step, and asks the main camera to
 * zoom through SetFOV. Start reads sensitivities from saved player settings and finds the touch
 * receiver by tag. ResetZoomPan restores the starting angles, and SlowUpdate can report the
 * offsets upward every half second.
 */
using UnityEngine;

public class CameraMountZoomPan : MonoBehaviour {

	public string touchReceiverExtTag = "uiZoomPanPad";

	public bool enableZoom = true;
	public float rotationXSense = 5.0f;
	public float rotationYSense = -5.0f;
	public LayerMask terrainWaterlayer;

	public float zoomSense = -0.003f;
	public float maxScale = 10f, minScale = 0.35f, defaultScale = 0.5f;
	TouchReceiverZoomPanExtension touchReceiverExt;

	public bool SendHeadAngleDataUpward = false;

	public float extraZoomSense = 0f;

	public bool reverseX = false, reverseY = false;
	public float OffsetX = 0, OffsetY = 0;

	public Vector3 v3Org = Vector3.zero;
	Transform t;
	public float x = 0, y=0;
	float maxX=145, maxY=3600;
	float pitchGlobalSense, yawGlobalSense;

	// Use this for initialization
	void Start () {
		Debug.Log( terrainWaterlayer.value );
		x = OffsetX;
		y = OffsetY;
		rotationXSense = PlayerPrefs.GetFloat(Utils.keyViewPanXSense);
		rotationYSense = PlayerPrefs.GetFloat(Utils.keyViewPanYSense);
		zoomSense = PlayerPrefs.GetFloat(Utils.keyViewPanZoomSense);
		// Mathf.Pow(v,0) is 1 even for 0, so with a non-negative extraZoomSense this gives
		// -(|saved| + extraZoomSense), which is zero or negative.
		zoomSense = - (Mathf.Abs(zoomSense) + extraZoomSense ) * Mathf.Pow(zoomSense , 0);
		touchReceiverExt = GameObject.FindGameObjectWithTag(touchReceiverExtTag).GetComponent<TouchReceiverZoomPanExtension>();
		t = transform;
		v3Org = t.localEulerAngles;
		t.localScale = new Vector3(1,1,1);
		pitchGlobalSense = UtilsForControlSettings.getSense(UtilsForControlSettings.keyLookPitchSens, 1.0f);
		yawGlobalSense = UtilsForControlSettings.getSense(UtilsForControlSettings.keyLookYawSens, 1.0f);

		if(UtilsForControlSettings.getInvert(UtilsForControlSettings.keyLookPitchInvert, false)) pitchGlobalSense = -pitchGlobalSense;
		if(UtilsForControlSettings.getInvert(UtilsForControlSettings.keyLookYawInvert, false)) yawGlobalSense = -yawGlobalSense;


		if(SendHeadAngleDataUpward){
			InvokeRepeating("SlowUpdate",0.5f,0.5f);
		}
	}

	void SlowUpdate(){
		SendMessageUpwards("UpdatePilotHeadRotation", new Vector2(x,y), SendMessageOptions.DontRequireReceiver);
	}

	float gndDist;
	void FixedUpdate () {
		float rotX = rotationXSense;
		float rotY = rotationYSense;
		if(reverseX) rotX = -rotX;
		if(reverseY) rotY = -rotY;
		float keyboardY = Input.GetAxis("Look Pitch");
		float keyboardX = Input.GetAxis("Look Yaw");
		
		Transform camT = Camera.main.transform;
		RaycastHit hit;
		if(Physics.Raycast(camT.position, Vector3.down, out hit, 1000000, 272)){
			gndDist = hit.distance;
		}else{
			gndDist = -1;
		}
		// Within 1 unit above a hit straight below the camera, pitch input is applied in only one
		// direction: a positive pitchGlobalSense takes only negative input, and a negative one
		// takes only positive input.
		if(gndDist>=0 && gndDist<=1){
			if(pitchGlobalSense > 0){
				if(touchReceiverExt.panY + keyboardY < 0){
					x += (touchReceiverExt.panY + keyboardY) * rotY * pitchGlobalSense;
				}
			}else if(touchReceiverExt.panY + keyboardY > 0){
				x += (touchReceiverExt.panY + keyboardY) * rotY * pitchGlobalSense;
			}
		}else{
			x += (touchReceiverExt.panY + keyboardY) * rotY * pitchGlobalSense;
		}
		y += (touchReceiverExt.panX + keyboardX) * rotX * yawGlobalSense;

		// x is limited to ±145 degrees, while y can wind up to ±3600, which is ten full turns.
		x = Mathf.Min(Mathf.Max(x, -maxX), maxX);
		y = Mathf.Min(Mathf.Max(y, -maxY), maxY);

		t.localEulerAngles = new Vector3(v3Org.x + x,v3Org.y+y,0);

		// Subtracts 6 per unit of zoom_mag from the current FOV each step, e.g. 60 with zoom_mag
		// 0.5 becomes 57. CameraZoomController.SetFOV, where it receives this, clamps the result.
		Camera.main.BroadcastMessage("SetFOV",Camera.main.fieldOfView - (touchReceiverExt.zoom_mag*6),SendMessageOptions.DontRequireReceiver);
	}

	public void ResetZoomPan(){
		// t is set only in Start, so a call before Start does nothing.
		if(t){
			t.localEulerAngles = v3Org;
			x = OffsetX;
			y = OffsetY;
		}
	}
}
