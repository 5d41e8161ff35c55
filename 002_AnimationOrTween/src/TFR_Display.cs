/*
 * While isActive, each frame it sweeps this transform through scanAngles in pitch and raycasts
 * each angle up to a speed-dependent range. For each hit it records the height above sea level and
 * the distance, and places the matching curve node. It sets target_ASL to the highest hit plus
 * min_TFR_AGL.
 */
using UnityEngine;

public class TFR_Display : MonoBehaviour {
	
	public float radarMinRange =1000;
	public float radarMaxRange =4000;
	public float maxSpeed = 340;
	public float minSpeed =130;
	public float radarRange =4000;
	public float maxDisplayWidth = 0.31f;
	public float max_TFR_engage_ALT = 304.8f;
	public float min_TFR_AGL = 60.96f;
	public float[] scanAngles;
	public float[] altOutput;
	public float[] distOutput;
	public Transform[] TFR_Display_Curve_Nodes;
	public Rigidbody aircraftRig;
	
	public float target_ASL;
	
	public LayerMask radarReflectLayerMask;
	
	public bool isActive;
	
	private Transform t,tSeaLevel;
	
	void Start () {
		t = transform ;
		// The output arrays are sized once here, so scanAngles must not change length afterwards.
		altOutput = new float[scanAngles.Length];
		distOutput = new float[scanAngles.Length];
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	private RaycastHit hit;
	private int i;
	public GameObject TFR_Element_Renderer;
	// Update is called once per frame
	void Update () {
		
		if(!isActive){
			TFR_Element_Renderer.SetActive(false);
			return;
		}
		else
			TFR_Element_Renderer.SetActive(true);
		
		float airspeed = aircraftRig.velocity.magnitude;
		
		// Range grows linearly with speed, so 235 lies halfway between 130 and 340 and gives 2500;
		// the clamps below hold the range between 1000 and 4000.
		radarRange = radarMinRange + ((airspeed- minSpeed)/(maxSpeed-minSpeed))*(radarMaxRange-radarMinRange);
		
		radarRange = Mathf.Min(radarRange,radarMaxRange);
		radarRange = Mathf.Max(radarRange,radarMinRange);
		
		// Because h starts at 0, misses and below-sea-level hits never push target_ASL below
		// min_TFR_AGL.
		float h = 0;
		
		for( i=0;i<scanAngles.Length;i++){
			
			// Rotating this transform is what aims the ray, and it is left at the last scan angle.
			t.localEulerAngles = new Vector3(scanAngles[i],0,0);
			if(Physics.Raycast(t.position,t.forward,out hit, radarRange,radarReflectLayerMask.value)){
				altOutput[i] = hit.point.y-tSeaLevel.position.y;
				if(altOutput[i] > h)
					h = altOutput[i];
				
				distOutput[i] = Vector3.Distance(t.position,hit.point);
				
				// Nodes are indexed by scan angle, so a non-empty node array needs at least as
				// many entries as scanAngles. A hit at half range maps to 0, at distance 0 to
				// +maxDisplayWidth/2, and at full range to -maxDisplayWidth/2.
				if(TFR_Display_Curve_Nodes.Length>0)
					TFR_Display_Curve_Nodes[i].localPosition = new Vector3(TFR_Display_Curve_Nodes[i].localPosition.x,
					                                                       -((distOutput[i]-radarRange/2)*(maxDisplayWidth/radarRange)),
					                                                       TFR_Display_Curve_Nodes[i].localPosition.z);
				
			}
			else{
				// A miss zeroes both outputs and puts the node at -maxDisplayWidth, beyond the
				// full-range position.
				altOutput[i] = 0;
				distOutput[i] = 0;
				if(TFR_Display_Curve_Nodes.Length>0)
					TFR_Display_Curve_Nodes[i].localPosition = new Vector3(TFR_Display_Curve_Nodes[i].localPosition.x,-radarRange*(maxDisplayWidth/radarRange)
					                                                       ,TFR_Display_Curve_Nodes[i].localPosition.z);
			
				
			}
		}
		
		target_ASL = h + min_TFR_AGL;
		
	}
}
