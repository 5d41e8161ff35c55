/*
 * Runs a spectator camera that cycles through aircraft and ground vehicles and displays its
 * altitude and heading. Awake deactivates it when the running game distribution differs from
 * gameDist. When active, Start destroys other CamPivot1-3 objects whose name differs from this
 * one. It also claims two GUI buttons and the ALT and HDG displays, and refreshes the unit lists
 * every 3 seconds. TouchTap moves to the next unit of the tapped kind, and OnDestroy hides the
 * displays and releases the buttons.
 */
using UnityEngine;

public class SpectatorController : MonoBehaviour 
{
	public GlobalDist.GameDistribution gameDist;
	public SmoothFollowCS smoothFollow;
	public CameraMountZoomPan	mountZoomPan;
	public GameObject[] aircraftList;
	public GameObject[] groundUnitList;
	public int index;
	
	private TextMesh cameraALT;
	private TextMesh cameraHDG;
	private Transform t;
	
	private Transform tSeaLevel;	// to determine relative ASL
	private float ASL;
	private CameraMountScript camMount;
	private bool first = true;
	
	public float convFactor = 1.0f;
	public string unitALT = "m";
	
	private bool act = true;
	
	void Awake () 
	{
		if(GlobalDist.gameDist != gameDist){
			act = false;
		}
	}
	
	void Start () 
	{
		// Done even when inactive, matching OnDestroy, which restores delay mode before its own
		// act check.
		Global.tailCamMountDelayMode(false); // take the tail mount off delay mode
		
		if(!act) {
			return;
		}
		
		GameObject[] camPivot1s	= GameObject.FindGameObjectsWithTag("CamPivot1");
		foreach(GameObject camPivot1 in camPivot1s){
			if(camPivot1.name != gameObject.name){
				Destroy(camPivot1);
			}
		}
		GameObject[] camPivot2s	= GameObject.FindGameObjectsWithTag("CamPivot2");
		foreach(GameObject camPivot2 in camPivot2s){
			if(camPivot2.name != gameObject.name){
				Destroy(camPivot2);
			}
		}
		GameObject[] camPivot3s	= GameObject.FindGameObjectsWithTag("CamPivot3");
		foreach(GameObject camPivot3 in camPivot3s){
			if(camPivot3.name != gameObject.name){
				Destroy(camPivot3);
			}
		}
			
		t = transform;
		
		Utils.AssignGUIbutton("uiControlViewAircraft", gameObject);
		Utils.AssignGUIbutton("uiControlViewGround", gameObject);
		
		cameraALT = GameObject.FindGameObjectWithTag("uiDisplayALT").GetComponent<TextMesh>();
		cameraHDG = GameObject.FindGameObjectWithTag("uiDisplayCamHDG").GetComponent<TextMesh>();
		cameraALT.renderer.enabled = true;
		cameraHDG.renderer.enabled = true;
		
		InvokeRepeating("SlowUpdate",0,3);
		
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
	}
	
	void SlowUpdate () 
	{
		aircraftList = GameObject.FindGameObjectsWithTag("Aircraft");
		groundUnitList = GameObject.FindGameObjectsWithTag("GroundVehicle");
		// The first refresh, at time zero, selects an aircraft. viewGO increments index before
		// using it, so this picks element 1 when two or more aircraft exist.
		if(first){
			first = false;
			viewGO(aircraftList);
		}
	}
	
	void Update () 
	{	
		if(!act) {
			return;
		}
		
		// Height above the object tagged SeaLevel, scaled by convFactor. For example, 300 above
		// sea level with a factor of 3.28 shows 984.
		ASL = (t.position.y - tSeaLevel.position.y) * convFactor;
		cameraALT.text = "Camera ALT: " + string.Format("{0:0}",ASL) + " " + unitALT;
		cameraHDG.text = "Camera HDG: " + string.Format("{0:000}",t.eulerAngles.y);
	}
	
	void TouchTap (string source) 
	{
		if(!act) {
			return;
		}

		if(source == "tapViewAircraft")	{
			viewGO(aircraftList);
		}
		if(source == "tapViewGround")	{
			viewGO(groundUnitList);
		}
	}
	
	void viewGO(GameObject[] goList)
	{
		// One index serves both lists and wraps to 0 past the end. After aircraft 2, a ground tap
		// shows ground unit 3, or unit 0 if there are only three.
		index++;
		if(goList.Length > 0){
			if(index >= goList.Length){
				index = 0;
			}
			
			if(goList[index]){
				smoothFollow.targetTag = goList[index].tag;
				smoothFollow.target = goList[index].transform;
				
				ZoomInfo zoomInfo = goList[index].GetComponent<ZoomInfo>();
				if(zoomInfo){
					mountZoomPan.defaultScale = zoomInfo.defaultZoom;
					mountZoomPan.maxScale = zoomInfo.maxZoomOut;
					mountZoomPan.minScale = zoomInfo.maxZoomIn;
					BroadcastMessage("ResetZoomPan");
				}else{
					mountZoomPan.defaultScale = 5;
					mountZoomPan.maxScale = 60;
					mountZoomPan.minScale = 2.5f;
				}
			}
		}
	}
	
	void OnDestroy () 
	{
		Global.tailCamMountDelayMode(true);
		if(!act) {
			return;
		}
		
		if(cameraALT){
			cameraALT.renderer.enabled = false;
		}
		if(cameraHDG){
			cameraHDG.renderer.enabled = false;
		}
		
		Utils.ReleaseGUIbutton("uiControlViewAircraft");
		Utils.ReleaseGUIbutton("uiControlViewGround");
	}
}
