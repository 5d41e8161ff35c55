/*
 * Each frame clamps val to the range minVal to maxVal and slides the bar along local x by its
 * fraction of that range times travelWidth.
 */
using UnityEngine;

public class TouchProgressBar : MonoBehaviour {
 	public float val;
 	public float maxVal = 1;
 	public float minVal = -1;
 	private float barPos;
 	public float travelWidth = 9.18f;
 	Vector3 orgPos;
 
	// Use this for initialization
	void Start () {
	 	orgPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
		val = Mathf.Max(Mathf.Min(val,maxVal),minVal);
		// With the default range of -1 to 1, val 0 gives 0.5, which is an offset of 4.59.
		barPos = (val-minVal)/(maxVal-minVal);
	 	transform.localPosition = new Vector3(orgPos.x + barPos * travelWidth, orgPos.y,orgPos.z);
	}
}
