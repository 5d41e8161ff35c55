/*
 * Manages the camera's field of view. Start applies the saved default, SetFOV clamps requests to
 * minFOV..maxFOV, ResetZoom restores the default, and each frame copies the value to childCamera.
 */
using UnityEngine;

public class CameraZoomController : MonoBehaviour {
	public Camera childCamera;
	public float defaultFOV = 60;
	public float maxFOV = 100;
	public float minFOV = 30;
	public bool allowResetZoom = true;
	
	void Start () {
		defaultFOV = PlayerPrefs.GetFloat(Utils.keyViewDefaultFOV);
		GetComponent<Camera>().fieldOfView = defaultFOV;
	}
	
	void Update () {
		if(childCamera){
			childCamera.fieldOfView = GetComponent<Camera>().fieldOfView;
		}
	}
	
	void SetFOV(float _fov){
		_fov = Mathf.Max(_fov, minFOV);
		_fov = Mathf.Min(_fov, maxFOV);
		GetComponent<Camera>().fieldOfView = _fov;
	}
	
	void ResetZoom(){
		if(allowResetZoom) GetComponent<Camera>().fieldOfView = defaultFOV;
	}
}
