using UnityEngine;

//!attach to all targets, to be scanned by automatic radar, player's radar
public class RadarPickup : MonoBehaviour {
	private int myLayer;
	private int timer;
	private string pickupTag = "RadarPainted";
	// Use this for initialization
	void Awake () {
		// The original layer is kept, and the object stays on layer 0 until an RWR message
		// restores it.
		myLayer = this.gameObject.layer;
		this.gameObject.layer = 0;
	}
	
	void Start (){
		InvokeRepeating("SlowUpdate", 1F, 1F);
	}
	
	void SlowUpdate () {
		//!untag
		if(timer > 0) {
			timer -= 1;
			if(timer == 0) {
				this.gameObject.layer = 0;
				this.gameObject.tag = "Untagged";
			}
		}
	}
	
	void RWR_Vector_SEARCH(Vector3 relPos) {
		this.gameObject.tag = pickupTag;
		this.gameObject.layer = myLayer;
		// The count falls by 1 each second, so tag and layer revert about 10 s after the last RWR
		// message. Each new message restarts the count.
		timer = 10;
	}
	
	void RWR_Vector_LOCK (Vector3 relPos){
		RWR_Vector_SEARCH(relPos);
	}
	
	void RWR_Vector_LAUNCH (Vector3 relPos){
		RWR_Vector_SEARCH(relPos);
	}
}
