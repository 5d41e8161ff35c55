/*
 * Shifts the camera mount's local x and y each physics step. It eases y up by
 * gearDownSeatHeightIncrease while the linked gear is down. It eases x toward a clamped offset
 * once the pan yaw from the sibling CameraMountZoomPan reaches 45 degrees either way. Local z is
 * kept.
 */
using UnityEngine;

public class CameraMountBodyMove : MonoBehaviour {
	public SimLandingGear simLandingGear;
	float turnAngle = 0f;
	Transform t;

	public float gearDownSeatHeightIncrease = 0.05f;
	public float fwdSense = 0.01f;
	public float upSense = 0.0025f;
	public float fwdLimit = 0.25f;
	public float upLimit = 0.075f;
	float smoothUp = 0.5f, smoothFwd = 8;

	float upMove,fwdMove;
	CameraMountZoomPan camZoomPan;

	// Use this for initialization
	void Start () {
		t = transform;
		camZoomPan = gameObject.GetComponent<CameraMountZoomPan>();
	}
	
	void FixedUpdate (){
		if(simLandingGear!=null && simLandingGear.gearDown){
			upMove = Mathf.Lerp(upMove, gearDownSeatHeightIncrease , Time.deltaTime*smoothUp );
		}else{
			upMove = Mathf.Lerp(upMove, 0 , Time.deltaTime*smoothUp );
		}

		if(Mathf.Abs(turnAngle)>=45){
			// With the defaults, 45 degrees already gives 45*0.01=0.45, which is clamped to 0.25,
			// so the target is ±0.25. turnAngle holds the previous step's yaw because it is read
			// below.
			fwdMove = Mathf.Lerp(fwdMove, Mathf.Min(Mathf.Max( turnAngle*fwdSense, -fwdLimit), fwdLimit) , Time.deltaTime*smoothFwd );
		}else{
			fwdMove = Mathf.Lerp(fwdMove, 0 , Time.deltaTime*smoothFwd );
		}

		turnAngle = camZoomPan.y;

		t.localPosition = new Vector3(fwdMove,upMove,t.localPosition.z);
	}
}
