/*
 * After each radar scan it finds the nearest target in SimRadar's list and records it and its
 * distance. It then slides two range markers along local y in proportion to that distance over the
 * radar range.
 */
using UnityEngine;
using System.Collections;

public class SimRangeDisplay : MonoBehaviour {
	
	public SimRadar radar;
	public float range1_TransformMaxY = 2.168579f;
	public float range1_TransformMinY = 1.962402f;
	public float range2_TransformMaxY = 23.62573f;
	public float range2_TransformMinY = -10.48853f;
	
	public float radarRange ;
	public Transform tLockedTarget;
	public float distance;
	
	public Transform rangeTransform1;
	public Transform rangeTransform2;
	private Transform t;
	private ArrayList targetList;
	
	
	// Use this for initialization
	void Start () {
		t = transform;
	}
	
	private void RadarUpdate(){
		
		radarRange = radar.radarRange;
		
		// With no target in range, distance stays at radarRange and both markers sit at their max
		// Y.
		float min_dist = radarRange;
		targetList = radar.targetList;
		Transform myTarget = null;
		for(int i=0;i<targetList.Count;i++ ){
			Transform tTarget = targetList[i] as Transform;
			if(tTarget !=null){
				float vDist = Vector3.Distance(tTarget.position,t.position);
				if(vDist<min_dist){
					min_dist = vDist;
					myTarget = tTarget;
				}
			}
		}
		
		
		tLockedTarget = myTarget;
		distance=min_dist;
		if(rangeTransform1){
			
			// Maps linearly from min Y at distance 0 to max Y at full range; 5000 of 20000 gives
			// 1.962402 + 0.25 × 0.206177 ≈ 2.0139.
			float yOffset = range1_TransformMinY + (distance/radarRange)
			                *(range1_TransformMaxY-range1_TransformMinY);
			rangeTransform1.localPosition = new Vector3(rangeTransform1.localPosition.x, yOffset, rangeTransform1.localPosition.z );
		}
			
		if(rangeTransform2){
			
			float yOffset = range2_TransformMinY + (distance/radarRange)
				*(range2_TransformMaxY-range2_TransformMinY);
			rangeTransform2.localPosition = new Vector3(rangeTransform2.localPosition.x, yOffset, rangeTransform2.localPosition.z );
		}
	}
	
}
