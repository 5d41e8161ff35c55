/*
 * In each physics step, reads a TouchReceiver panel's output and TouchInput's finger count. One
 * finger gives pan values from the change in output; two fingers give a zoom value from the change
 * in finger spacing. Zero output resets everything.
 */
using UnityEngine;

public class TouchReceiverZoomPanExtension : MonoBehaviour {

	public TouchInput touchInput;
	public TouchReceiver touchPanel;
	

	public float panX;
	public float panY;
	float X;
	float Y;
	float prevX;
	float prevY;
	
	public float zoom_mag=0;
	
	float prevDistance;
	
	bool useMouse;
	
	float panSense = 50;
	float zoomSense = 2f;
	
	
	// Use this for initialization
	void Start () {
	 
	}
	
	bool firstTime = true;
	

	void FixedUpdate () {
	
		if (touchPanel.output.magnitude>0){
			if (touchInput.touchCount == 1){
				
				X = touchPanel.output.x;
				Y = touchPanel.output.y;
				firstTime = true;
			 
				// After a reset prevX and prevY are 0, so the first one-finger step pans by the
				// whole output times 50.
				panX = (X - prevX)*panSense;
				panY = (Y - prevY)*panSense;
				

				prevX = X;
				prevY = Y;
				
				zoom_mag = 0;

			}else if (touchInput.touchCount == 2){
				
				float distance = Vector2.Distance( touchInput.touchPoints[0].pos2 , touchInput.touchPoints[1].pos2 ) * zoomSense;
				
				// firstTime makes the first two-finger step report zero zoom; one-finger steps set
				// it again, so each new pinch starts fresh.
				if (firstTime) { prevDistance = distance; }
				firstTime = false;
				
				if (Screen.dpi>0){
				 	// The spacing is doubled and then divided by dpi, or by 132 when dpi is
				 	// unknown: a 33-pixel spread gives 66 / 132 = 0.5.
				 	zoom_mag = (distance-prevDistance)/Screen.dpi;
				}else{
				 	zoom_mag = (distance-prevDistance)/132f;
				}
				

				prevDistance = distance;
			}
		}else{
			X=0;
			Y=0;
			prevX=0;
			prevY=0;
		 	panX=0;
		 	panY=0;
		 	
		 	if (!useMouse){
		 	 	zoom_mag=0;
		 	}else{
		 		zoom_mag = Mathf.Lerp(zoom_mag,0,Time.deltaTime*10);
		 	}
			
		 	firstTime = true;
		}

	}
	
	void Update(){
		if (useMouse){
			if (Input.GetAxis("Look Zoom")<0 || Input.GetAxis("Look Zoom Mouse")<0){
				zoom_mag -= 0.1f;
			}
			if (Input.GetAxis("Look Zoom")>0 || Input.GetAxis("Look Zoom Mouse")>0){
				zoom_mag += 0.1f;
			}
		}
	}
}
