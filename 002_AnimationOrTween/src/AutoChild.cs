/*
 * On Awake, moves this object under targetParent when one is set, and optionally zeroes its local
 * rotation.
 */
using UnityEngine;

public class AutoChild : MonoBehaviour {

	public Transform	targetParent;
	public bool			zeroEulerAngles;
	// Use this for initialization
	void Awake () {
		if(targetParent != null){
			transform.parent	=	targetParent;
		}
		
		if(zeroEulerAngles){
			transform.localEulerAngles		=	Vector3.zero;	
		}
	}
	
}
