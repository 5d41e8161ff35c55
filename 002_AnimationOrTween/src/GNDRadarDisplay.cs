/*
 * Draws a ground-radar map. When a RadarUpdate message arrives, it scales a map mesh by the ratio
 * of default to current radar range. It scrolls the mesh texture by this object's position
 * relative to the sea-level object and rolls the mesh with the aircraft heading. It then spawns
 * one blip clone per SimRadar target. TouchTap steps through those blips to move a designator and
 * record the matching target in fixTarget.
 */
using UnityEngine;
using System.Collections;

public class GNDRadarDisplay : MonoBehaviour {

	public SimRadar simRadar;
	public Transform aircraft;
	
	public float uv_X;
	public float uv_Y;
	public Transform tMapMesh;
	
	
	public GameObject orgBlip;
	
	public Transform tDesignator;
	
	public Transform fixTarget;
	
	public float defaultDisplayRange = 46300f;
	public float currentDisplayRange = 46300f;
	
	public ArrayList blipList = new ArrayList();
	
	private Transform tSeaLevel;
	private Transform t;
	void Start(){
		// The original blip stays hidden as a template, and each clone is activated by itself once
		// it has been placed.
		orgBlip.SetActive(false);
		t = transform;
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	/// <summary>
	/// Nothing in this class calls this method; it runs when a RadarUpdate message arrives, such as
	/// the one SimRadar broadcasts after each scan.
	/// </summary>
	private void RadarUpdate(){
		
		currentDisplayRange = simRadar.radarRange;

		if(currentDisplayRange > 0){
			// Zooms the map in as the range shrinks, so a range of 23150 against the default 46300
			// gives scale 2; a range of 0 or below skips the whole update.
			float scaleMag= defaultDisplayRange/currentDisplayRange;
			tMapMesh.localScale = new Vector3(scaleMag,scaleMag,1);
			uv_X = (t.position.x-tSeaLevel.position.x)/200000.0f; 
			uv_Y = (t.position.z-tSeaLevel.position.z)/200000.0f;
			tMapMesh.renderer.material.SetTextureOffset("_MainTex",new Vector2(uv_X,uv_Y));
			tMapMesh.localEulerAngles = new Vector3(0,0,aircraft.eulerAngles.y);
			
			// The list is rebuilt in targetList order on every scan, so an index into blipList
			// also indexes simRadar.targetList, and TouchTap relies on that.
			blipList.Clear();
			for(int i=0;i<simRadar.targetList.Count;i++ ){
				Transform tTarget = simRadar.targetList[i] as Transform;
				GameObject objBlip = Instantiate(orgBlip) as GameObject;
				objBlip.transform.parent = orgBlip.transform.parent;
			    objBlip.transform.localPosition =orgBlip.transform.localPosition;
			    objBlip.transform.localEulerAngles = Vector3.zero;
				objBlip.transform.localScale = new Vector3(orgBlip.transform.localScale.x,orgBlip.transform.localScale.y,orgBlip.transform.localScale.z);
				// The blip offset is divided by defaultDisplayRange, not by the current range, so
				// a target 23150 units east sits at local x 0.5.
				objBlip.transform.localPosition = new Vector3( (tTarget.position.x-t.position.x)/defaultDisplayRange,(tTarget.position.z-t.position.z)/defaultDisplayRange, objBlip.transform.localPosition.z);
			    objBlip.AddComponent<TimedDestroy>().timeOut = 2;
   			    objBlip.AddComponent<BlipFading>().fadeSpeed = 3;
   			    objBlip.SetActive(true);
				blipList.Add(objBlip.transform);
			}
			
			
		}
		
	}
	
	private int selectedIndex;
	/// <summary>
	/// Designates the blip at index selectedIndex, then moves selectedIndex forward on select or
	/// backward on lock, wrapping at both ends.
	/// </summary>
	void TouchTap(string source){
		if(source=="tapRadarSelect" || source=="tapRadarLock")
		{
			Transform tBlip =null;
			// With no blips, nothing is designated, and either step below leaves selectedIndex at
			// 0.
			if(selectedIndex<blipList.Count && blipList.Count >0)
				tBlip = blipList[selectedIndex] as Transform;
			
			if(tBlip !=null){
				tDesignator.position = tBlip.position;
				fixTarget = simRadar.targetList[selectedIndex] as Transform;
			}
			
			switch(source){
				case "tapRadarSelect":
				selectedIndex++;
				if(selectedIndex>=blipList.Count)
					selectedIndex=0;
				break;
				
				case "tapRadarLock":
				selectedIndex--;
				if(selectedIndex<0)
					selectedIndex=Mathf.Max(blipList.Count-1,0);
				break;
			}
		}
	}
	
}
