/*
 * Turns mouse or touch input into touchDown, touchMove and touchUp messages, each with a world
 * point, broadcast to the object that a camera ray hits. In the editor and on desktop players the
 * left mouse button acts as finger 0; on other platforms each touch with a low enough id is routed
 * by its phase. Each finger locks onto the first object it hits and keeps that receiver and camera
 * until it lifts. A press tries the current camera first and falls back to the second.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour {
	/// <summary>
	/// Finger ids 2 and up are ignored; the arrays are sized to this.
	/// </summary>
	private const int touchLimit = 2;
	/// <summary>
	/// One entry per finger id, holding the latest screen and world positions and whether the
	/// finger is down.
	/// </summary>
	public TouchPoint[] touchPoints = new TouchPoint[touchLimit];
	/// <summary>
	/// The locked receiver for each finger; null means the next event raycasts again.
	/// </summary>
	private GameObject[] receivers = new GameObject[touchLimit];
	public float RayLen = 1.0f;
	public Camera firstCamera;
	public Camera secondCamera;
	/// <summary>
	/// The camera the next press tries first; a hit through the second camera makes that camera
	/// current until a finger lifts.
	/// </summary>
	Camera currCam;
	// The camera each finger's gesture started on.
	Camera[] touchCams = new Camera[touchLimit];
	bool mouseDrag;
 
	public struct TouchPoint {
		public Vector2 pos2pre;
		public Vector2 pos2;
		public Vector3 pos3;
		public Vector3 pos3pre;
		public bool active;
	}
	
	public int touchCount;
	// Use this for initialization
	void Start () {
	 	currCam = firstCamera;
	 	touchCams[0] = touchCams[1] = firstCamera;
	}
	
	/// <summary>
	/// Only the two camera fields swap; currCam and touchCams keep their cameras until the next
	/// press or release.
	/// </summary>
	public void swapCamera(){
		Camera temp = firstCamera;
		firstCamera = secondCamera;
		secondCamera = temp;
	}
	
    void Update () {
		// Counted from the states left by the previous frame, before this frame's input is
		// handled.
		touchCount = 0;
		foreach (TouchPoint t in touchPoints){
		 	if (t.active){
		 		touchCount++;
		 	}
		}
	
		if (Application.isEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
			// mouseDrag makes a move event fire on every frame the button is held, including the
			// frame it goes down and the frame it comes up.
			if (Input.GetMouseButtonDown(0) && !mouseDrag) {
				touchDown(0, Input.mousePosition);
				mouseDrag = true;
            }
			if (mouseDrag) {
				touchMove(0, Input.mousePosition);
			}
			if (Input.GetMouseButtonUp(0))
            {
				touchUp(0, Input.mousePosition);
				mouseDrag = false;
            }
		}else{
            foreach (Touch touch in Input.touches){
            	// Stationary is not handled; a cancelled touch ends as a release, so its receiver is unlocked.
            	if (touch.fingerId < touchLimit){
                    switch (touch.phase){
                        case TouchPhase.Began: 
                            touchDown(touch.fingerId, touch.position);
                            break;
 
                        case TouchPhase.Moved: 
                            touchMove(touch.fingerId, touch.position);
                            break;
 
						case TouchPhase.Ended: 
						case TouchPhase.Canceled: 
                            touchUp(touch.fingerId, touch.position);
                            break;
                    }
				}
            }
		}
    }
	
    void touchDown(int touch_id, Vector2 position) {
		updateTouch(touch_id, true, position, "touchDown");
    }
	
    void touchMove(int touch_id, Vector2 position) {
		updateTouch(touch_id, true, position, "touchMove");
    }
 
    void touchUp(int touch_id, Vector2 position) {
		updateTouch(touch_id, false, position, "touchUp");
		receivers[touch_id] = null; // unlock receiver
    }
	
	// raycast & send messages
	void updateTouch(int touch_id, bool active, Vector2 pos2, string strEvent) {
		switch(strEvent){
		 	case "touchDown":
		 	 	if (!updateTouchCamera(currCam,touch_id,active, pos2,strEvent)){
		 	 		if (secondCamera!=null){
		 	 			if (updateTouchCamera(secondCamera,touch_id,active, pos2,strEvent)){
		 	 			 	currCam = secondCamera;
		 	 			}
		 	 		}
		 	 	}
		 	 	// A press that hits nothing through either camera still stores currCam here, which
		 	 	// is usually firstCamera; moves and the release use this stored camera even if
		 	 	// currCam changes.
		 	 	touchCams[touch_id] = currCam;
		 	 	break;
		 	case "touchMove":
		 	 	updateTouchCamera(touchCams[touch_id],touch_id,active, pos2,strEvent);
		 	 	break;
		 	case "touchUp":  
				updateTouchCamera(touchCams[touch_id],touch_id,active, pos2,strEvent);
				// Any release puts the first camera back in front for the next press.
				currCam = firstCamera;
				break;
		}
	}
	
	/// <summary>
	/// Stores the finger's state, its screen point and the world point on the camera's near clip
	/// plane, raycasts, and only then copies the current positions into the pre fields.
	/// </summary>
	bool updateTouchCamera(Camera cam, int touch_id, bool active, Vector2 pos2, string strEvent) {
		touchPoints[touch_id].active = active;
		touchPoints[touch_id].pos2 = pos2;
		touchPoints[touch_id].pos3 = cam.ScreenToWorldPoint( new Vector3(pos2.x, pos2.y, cam.nearClipPlane) );
		
		bool result = rayCast(cam,touch_id, touchPoints[touch_id], strEvent);
		touchPoints[touch_id].pos2pre = touchPoints[touch_id].pos2;
		touchPoints[touch_id].pos3pre = touchPoints[touch_id].pos3;
		
		return result;
	}
	
	/// <summary>
	/// A ray is cast only while no receiver is locked, and reaches RayLen world units; the method
	/// returns true when the event reached a receiver.
	/// </summary>
	bool rayCast(Camera cam, int touch_id, TouchPoint tp, string strEvent) {
		if (receivers[touch_id]==null){
			Ray ray = cam.ScreenPointToRay( new Vector3(tp.pos2.x,tp.pos2.y,cam.nearClipPlane) );
 			Debug.DrawRay(ray.origin, ray.direction * RayLen, Color.yellow);
 			
			RaycastHit hit;
	        if (Physics.Raycast(ray, out hit, RayLen)) {
	            // The hit object stays this finger's receiver until touchUp clears it, so a drag
	            // keeps reaching it after the finger moves off it.
	            receivers[touch_id] = hit.transform.gameObject;
	        }
		}
		
		if (receivers[touch_id] != null) { // stored receivers
			receivers[touch_id].BroadcastMessage(strEvent, tp.pos3, SendMessageOptions.DontRequireReceiver);
			return true;
		}
		return false;
	}
 
	void OnDrawGizmos() {
 		foreach (TouchPoint tp in touchPoints) {
			if (tp.active) {
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(tp.pos3, 0.1f);
			}
		}
	}
}
