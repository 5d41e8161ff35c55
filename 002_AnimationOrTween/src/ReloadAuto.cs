/*
 * Only when GlobalNetwork.isUnlimitedAmmo is set at Start, reloads this object and its children
 * every delaytime_ins_s seconds, with the first reload after one interval. While connected, it
 * also sends ReloadNetwork both down and up the hierarchy.
 */
using UnityEngine;

public class ReloadAuto : MonoBehaviour {
	public float delaytime_ins_s = 10f;
	
	// Use this for initialization
	void Start () {
		Debug.Log("**************************************" + gameObject.name);
		if(GlobalNetwork.isUnlimitedAmmo){
			InvokeRepeating("SlowUpdate", delaytime_ins_s, delaytime_ins_s);
		}
		
	}
	
	void SlowUpdate() {
		BroadcastMessage("ReLoad", SendMessageOptions.DontRequireReceiver);
		if(PhotonNetwork.connected){
			BroadcastMessage("ReloadNetwork", SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("ReloadNetwork", SendMessageOptions.DontRequireReceiver);
		}
	}
}
