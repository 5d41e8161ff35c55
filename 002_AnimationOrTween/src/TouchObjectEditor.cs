/*
 * In Awake, when guiCam is set, places this object by scaling position by the GUI camera's
 * orthographic size, with x also scaled by the aspect ratio.
 */
using UnityEngine;

public class TouchObjectEditor : MonoBehaviour {

private Camera guiCamera;
public GameObject guiCam;


public bool autoUpdatePosition;
public Vector2 position = Vector2.zero;

Transform t;


void Awake() {
 	if (guiCam){
	 	guiCamera = guiCam.camera;
 
		t = transform;
	 	t.localPosition = transformer(position.x, position.y, t.localPosition.z);
	}
}


void Update(){
}


/// <summary>
/// With orthographicSize 5 and aspect 1.5, the point (1, 1) maps to (7.5, 5).
/// </summary>
public Vector3 transformer(float x, float y, float z) {
	return new Vector3(x*guiCamera.aspect*guiCamera.orthographicSize, y*guiCamera.orthographicSize, z);
}
}
