/*
 * RadarUpdate records the distance to the nearest SimRadar target, capped at maxRange. Update
 * eases a disc's z rotation toward that distance as a share of maxAngle.
 */
using UnityEngine;
using System.Collections;

public class SimRangeDisplayRotate : MonoBehaviour {
	
	public SimRadar radar;
	
	public string RotateAxis="Z";
	public float maxAngle = 90;
	public float distance;
	public float angle;
	public Transform tRotateDisc;
	public float maxRange;
	public bool isReverse;
	
	private Transform t;
	private ArrayList targetList;
	
	
	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	private void RadarUpdate(){
		
		
		// With nothing nearer than maxRange, distance stays at maxRange and the disc turns to the
		// full maxAngle.
		float min_dist = maxRange;
		targetList = radar.targetList;
		for(int i=0;i<targetList.Count;i++ ){
			Transform tTarget = targetList[i] as Transform;
			if(tTarget !=null){
				float vDist = Vector3.Distance(tTarget.position,t.position);
				if(vDist<min_dist){
					min_dist = vDist;
				}
			}
		}
		
		distance = min_dist;
		

		
	}
	
	void Update(){
		// Half of maxRange with maxAngle 90 aims at 45 degrees, or -45 when reversed; each frame
		// covers a 5 × deltaTime share of the remaining gap.
		angle = Mathf.Lerp(angle, (isReverse ? -1 : 1)*distance/maxRange*maxAngle,Time.deltaTime*5);
		
		tRotateDisc.localEulerAngles = new Vector3(tRotateDisc.localEulerAngles.x, tRotateDisc.localEulerAngles.y,angle);
	
	}
	
}
