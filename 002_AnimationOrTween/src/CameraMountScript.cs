/*
 * Keeps this object's position and rotation equal to a mount found by tag. It copies them every
 * frame in Update or every physics step in FixedUpdate, depending on delayMode.
 */
using UnityEngine;

public class CameraMountScript : MonoBehaviour {
	public GameObject mountPoint;
	public string mountPointTag = "CamMount1";
	public bool delayMode = true;
	public Transform t;
	public Transform t_end;
	public Transform t_end_pivot;

	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(!delayMode){
			mount_pos();
			mount_rot();
		}
	}

	void FixedUpdate() {
		if(delayMode){
			mount_pos();
			mount_rot();
		}
	}

	void mount_pos () {
		// When the mount is not yet known, it is looked up by tag and only t_end is set, so
		// copying starts on the next call. A mount assigned in the inspector needs t_end assigned
		// too.
		if(mountPoint == null){
			mountPoint = GameObject.FindGameObjectWithTag(mountPointTag);
			if(mountPoint==null){
				return;
			}
			t_end = mountPoint.transform;
		}else{
			t.position = t_end.position;
		}
	}

	void mount_rot () {
		if(mountPoint == null){
			mountPoint = GameObject.FindGameObjectWithTag(mountPointTag);
			if(mountPoint==null){
				return;
			}
			t_end = mountPoint.transform;
		}else{
			t.rotation = t_end.rotation;
		}
	}
}
