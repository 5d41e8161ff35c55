/*
 * Turns the touchDown, touchMove and touchUp messages delivered by a ray into a draggable control
 * and tap events. SlowUpdate advances a counter every 0.02 s; each press resets it, and it decides
 * both taps and repeating holds. Drags keep the object within the travel limits around its rest
 * position, and output gives that offset as a fraction of the travel span. A release can recentre
 * the object and broadcast TouchTap, with this object's name, to the target and to this object's
 * own hierarchy.
 */
using UnityEngine;

public class TouchReceiver : MonoBehaviour {

	public GameObject touchEventTarget;
	public bool notShowUpInStandalone;
	public string inputButton;
	
	public bool allowTap = false;
	public bool doubleTap = false;
	/// <summary>
	/// Seconds allowed between two taps for the second one to fire in double-tap mode.
	/// </summary>
	private float doubleTapDelay = 0.200f;
	/// <summary>
	/// A tap must be released after more than 0 and fewer than 20 ticks, which is under about 0.4
	/// s.
	/// </summary>
	private int tapMinTime = 0;
	private int tapMaxTime = 20;
    private float time_prevTap;
 
	public bool allowTapHold = false;
	/// <summary>
	/// Counted in ticks of 0.02 s, so 100 means about 2 s before the first TouchDown and between
	/// repeats.
	/// </summary>
	public int tapHoldTime = 100;
	
	public bool allowDrag = true;
	public bool autoCenter = false;
	public bool DragXAxisAllow = true;
	public bool DragYAxisAllow = true;
	public bool ReverseX = false;
	public bool ReverseY = false;
	
	public float sense = 0.05f;
	public Vector2 travelLimitMax = new Vector2(0.25f, 0.25f);
	public Vector2 travelLimitMin = new Vector2(-0.25f, -0.25f);
	
	Transform t;
	/// <summary>
	/// Rest position in local space; the travel limits and output are measured from here.
	/// </summary>
	public Vector3 orgPos;
	private Vector3 downPos;
	private Vector3 downOrgPos;
	
	private bool down = false;
	private bool held = false;
	
	private int counter = 0;
	int counterMax = 1000;

	public Vector2 output = Vector2.zero;
	public Vector3 touchPosition = Vector3.zero;

	float dx;
	float dy;
	float dz;

	// Use this for initialization
	void Start () {
		t = transform;
		orgPos = new Vector3(t.localPosition.x,t.localPosition.y,t.localPosition.z);
		downPos = orgPos;
		
		InvokeRepeating("SlowUpdate" , 0.020f, 0.020f);
	}
	
	void SlowUpdate () {
		counter++;
		// Stops at 1000 ticks, about 20 seconds, so a long press never reads as a tap.
		if (counter > counterMax){counter = counterMax;}
	
		if (down && counter>tapHoldTime){
			if (allowTapHold){
				if (touchEventTarget){
					touchEventTarget.BroadcastMessage("TouchDown",name);
				}
				// Reset so hold repeats every tapHoldTime ticks; a held press ends in no tap.
				counter = 0;
				held = true;
			}
		}
		
	}
	
	
	/// <summary>
	/// Only the first touchDown of a press records the start positions and resets the counter and
	/// hold flag; later ones only refresh touchPosition.
	/// </summary>
	void touchDown(Vector3 pos){
		touchPosition = pos;
		if (!down){
			downPos = pos;
			downOrgPos = t.localPosition;
			down = true;
			counter = 0;
			held = false;
			prevDx = 0;
			prevDy = 0;
		}
	}
	
	
	
	void touchMove(Vector3 dest){
		touchPosition = dest;
		if (allowDrag){
			if (down){
				
				float curX = t.localPosition.x;
				float curY = t.localPosition.y;
				
				if (DragXAxisAllow){
					// Kept within the travel limits, however far one move goes.
					dx = Mathf.Clamp(dest.x - downPos.x, orgPos.x + travelLimitMin.x - downOrgPos.x, orgPos.x + travelLimitMax.x - downOrgPos.x);
					// With orgPos.x 0, limits of ±0.25 and a press that starts at x 0.1, dx is
					// held in -0.35 to 0.15, so x stays between -0.25 and 0.25.
					float ddx = dx - prevDx;
					
					// If the object already sits past a limit, a move further out ends the whole
					// call, so the Y axis and the position are not updated either.
					if (curX - orgPos.x < travelLimitMin.x && ddx<0){return;}
					if (curX - orgPos.x > travelLimitMax.x && ddx>0){return;}
				
					prevDx = dx;
				}
				
				if (DragYAxisAllow){
					dy = Mathf.Clamp(dest.y - downPos.y, orgPos.y + travelLimitMin.y - downOrgPos.y, orgPos.y + travelLimitMax.y - downOrgPos.y);
				
					float ddy = dy - prevDy;
					
	 				if (curY - orgPos.y < travelLimitMin.y && ddy<0){return;}
					if (curY - orgPos.y > travelLimitMax.y && ddy>0){return;}
				
					prevDy = dy;
				}
				
				float ox = curX - orgPos.x;
				float oy = curY - orgPos.y;
				
				if (ReverseX){
				 	ox = -ox;
				}
				
				if (ReverseY){
				 	oy = -oy;
				}
				
				
				calcOutput();
				// The position is always the press start position plus the clamped offsets, never
				// the previous position plus a step.
				t.localPosition = new Vector3(downOrgPos.x + dx , downOrgPos.y + dy , downOrgPos.z + dz);
			}
		
		} 
	}
	
	
	/// <summary>
	/// Divides the offset by the full span, so limits of ±0.25 give output from -0.5 to 0.5;
	/// ReverseX flips the sign of x.
	/// </summary>
	public void calcOutput(){
		float x = t.localPosition.x - orgPos.x;
		float y = t.localPosition.y - orgPos.y;
		if (ReverseX){ x = -x; }
		output = new Vector2(x/Mathf.Abs(travelLimitMax.x - travelLimitMin.x), y/Mathf.Abs(travelLimitMax.y - travelLimitMin.y));
	}
	
	float prevDy;
	float prevDx;
	
	void touchUp(Vector3 pos){
		touchPosition = Vector3.zero;
		if (down){
		
			if (autoCenter){
				resetTouch();
			}
		
			down = false;
			// Only a press that was not held and lasted 1 to 19 ticks counts as a tap.
			if (allowTap && !held && counter<tapMaxTime && counter>tapMinTime){
			 	if (doubleTap){
			 		// A double tap fires only when the previous qualifying tap was within 0.2 s,
			 		// and every qualifying tap restarts that window.
			 		if (Time.time - time_prevTap <=doubleTapDelay){
					 	if (touchEventTarget != null){
						 	touchEventTarget.BroadcastMessage("TouchTap",name,SendMessageOptions.DontRequireReceiver);
					 	}
		            	BroadcastMessage("TouchTap",name, SendMessageOptions.DontRequireReceiver);
			 		}
			 	}else{
				 	if (touchEventTarget != null){
						 	touchEventTarget.BroadcastMessage("TouchTap",name,SendMessageOptions.DontRequireReceiver);
				 	}
		            BroadcastMessage("TouchTap",name, SendMessageOptions.DontRequireReceiver);
			 	}
			 	time_prevTap = Time.time;
			}
		}
	}
	
	public void resetTouch(){
	 	t.localPosition = orgPos;
	 	output = Vector2.zero;
	}
	
	public void setTouchPosition(Vector3 pos){
	 	t.localPosition = pos;
	}
	
	public void setTouchEventTarget(GameObject target){
	 	touchEventTarget = target;
	}
	
	public void setAllowHold(bool val){
	 	allowTapHold = val;
	}
	
}
