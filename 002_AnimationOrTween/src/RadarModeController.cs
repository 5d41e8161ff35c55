/*
 * Advances the radar mode on each tapRadarMode tap and applies it. Applying a mode sets SimRadar's
 * target tag and layer, the gyro's fixed pitch and the fire radar's boresight flag. It also picks
 * which display element is shown, sets the global terrain interference distance and updates the
 * label. Modes 0 (SCAN) and 1 (BORE) search for air targets and differ only in boresight, while
 * mode 2 (GND) searches for ground targets.
 */
using UnityEngine;

public class RadarModeController : MonoBehaviour {

	public SimRadar simRadar;
	public FireRadarDisplay fireRadar;
	public RadarGyrosStablizer radarGyro;
	
	public GameObject  fireRadarElement;
	public GameObject  groundRadarElement;
	
	/// <summary>
	/// mode wraps to 0 once it reaches this limit, so the default of 2 only reaches SCAN and BORE;
	/// a limit of 3 also reaches GND.
	/// </summary>
	public float modeLimit = 2;
	private TextMesh txtRadarMode;
	
	private int mode;
	
	/// <summary>
	/// Holds the global value read at startup, so the air modes can restore it after GND has
	/// overwritten it.
	/// </summary>
	private float save_Global_radarTerrainInterferenceDist;
	
	public LayerMask layerAir;
	public string airObjectTag = "Aircraft";
	public float airPitchAngle;
	
	public LayerMask layerGround;
	public string gndObjectTag = "GroundVehicle";
	public float gndPitchAngle = 15;
	// Use this for initialization
	void Start () {
		
		// Without a fire radar the controller stays inert: it assigns no button, looks up no
		// label, and SelectMode returns at once, so txtRadarMode is never used while unset.
		if(fireRadar == null )
			return;
		
		// This must be read before SelectMode runs, because SelectMode can overwrite the global.
		save_Global_radarTerrainInterferenceDist = Global.radarTerrainInterferenceDist;
		
		Utils.AssignGUIbutton("uiControlRadarMode",gameObject);
		txtRadarMode = GameObject.Find("txtRadarMode").GetComponent<TextMesh>();
		SelectMode();
	}
	
	void TouchTap (string source) {
	
		switch(source){
			case "tapRadarMode":
				mode++;
				  if(mode >= modeLimit)
				    mode = 0;
					
				SelectMode();
				break;
		}		
			
	}
	
	void SelectMode(){
		
		if(fireRadar == null )
			return;
		
		txtRadarMode.renderer.enabled = true;	
	
		switch(mode){
			
			
			case 0:
			
				if(simRadar){
						
						simRadar.targetTag = airObjectTag;
						simRadar.targetLayer = layerAir;
				}
				
				if(radarGyro)
					radarGyro.FixPitchAngle = airPitchAngle;
				
				if(fireRadar){
			    	fireRadar.isBoreSightMode = false;
				}
				
				if(fireRadarElement)
					fireRadarElement.SetActive(true);
				
				if(groundRadarElement)
					groundRadarElement.SetActive(false);
				
				Global.radarTerrainInterferenceDist = save_Global_radarTerrainInterferenceDist;
				
				txtRadarMode.text = "SCAN";
			
			break;
			
			
			
			case 1:
			
			
				if(simRadar){
						simRadar.targetTag = airObjectTag;
						simRadar.targetLayer = layerAir;
				}
				
				if(radarGyro)
					radarGyro.FixPitchAngle = airPitchAngle;
				
				if(fireRadar){
			    	fireRadar.isBoreSightMode = true;
				}
				
				if(fireRadarElement)
					fireRadarElement.SetActive(true);
				
				if(groundRadarElement)
					groundRadarElement.SetActive(false);
				
				Global.radarTerrainInterferenceDist = save_Global_radarTerrainInterferenceDist;
				
				txtRadarMode.text = "BORE";
			
			break;
			
			
			
			case 2:
			
				
				if(simRadar){
						simRadar.targetTag = gndObjectTag;
						simRadar.targetLayer = layerGround;
				}
				
				if(radarGyro)
					radarGyro.FixPitchAngle = gndPitchAngle;
				
				if(fireRadar){
			    	fireRadar.isBoreSightMode = false;
				}
				
				if(fireRadarElement)
					fireRadarElement.SetActive(false);
				
				if(groundRadarElement)
					groundRadarElement.SetActive(true);
				
				// A negative value shortens SimRadar's line-of-sight ray, so blockers within the
				// last 50 units before a ground target do not hide it.
				Global.radarTerrainInterferenceDist = -50;
				
				txtRadarMode.text = "GND";
			
			break;
		}
		
	}
	
	
	
	/// <summary>
	/// Releases the mode button and hides the label so that neither stays active after this
	/// controller is gone.
	/// </summary>
	void OnDestroy(){
	
		Utils.ReleaseGUIbutton("uiControlRadarMode");
		if(txtRadarMode){
			txtRadarMode.renderer.enabled = false;
		}
	}
	
}
