/*
 * Steps the radar through the configured ranges on each range tap. The chosen value goes to the
 * radar simulation, the radar display and a shared range label, and the radar camera and screen
 * material are switched off at radarOffIndex. Ranges and displayText are read with the same index,
 * so displayText needs at least as many entries as Ranges.
 */
using UnityEngine;

public class DisplayRange : MonoBehaviour
{	
	public FireRadarDisplay radarDisplay;
	public SimRadar simRadar;
	public float[] Ranges;
	public float currentRange;
	public string[] displayText;
	public int rangeIndex;
	public int radarOffIndex;
	public bool displayLockButton = true;
	public bool displaySelectButton = true;
	
	private TextMesh rangeDisplay;
	
	public Camera camRadar;
	public Material mat_radarScreenOff;
	public Material mat_radarScreenOn;
	public Renderer ren_radarScreen;
	
	// Use this for initialization
	void Start () {
		if(displaySelectButton)Utils.AssignGUIbutton("uiControlRadarSelect", gameObject);
		if(displayLockButton)Utils.AssignGUIbutton("uiControlRadarLock", gameObject);
		Utils.AssignGUIbutton("uiControlRadarRange", gameObject);
		// The label is found by tag, shown while this component lives and hidden again in
		// OnDestroy.
		rangeDisplay = GameObject.FindGameObjectWithTag("uiDisplayRadarRange").GetComponent<TextMesh>();
		rangeDisplay.gameObject.GetComponent<Renderer>().enabled = true;
		if(radarDisplay){
			radarDisplay.displayRange = Ranges[rangeIndex];
		}
		rangeDisplay.text = displayText[rangeIndex];
		currentRange = Ranges[rangeIndex];
		
		toggleCamRadar();

	}
	
	void OnDestroy(){
		Utils.ReleaseGUIbutton("uiControlRadarRange");
		if(rangeDisplay){
			Renderer ren = rangeDisplay.gameObject.GetComponent<Renderer>();
			if(ren){
				ren.enabled = false;
			}
		}
	}
	
	void TouchTap(string source){
		if(source=="tapRadarRange"){
			rangeIndex++;
			// Wraps to the first range: with three ranges, index 2 advances to 3 and resets to 0.
			if(rangeIndex>=Ranges.Length){
				rangeIndex=0;
			}
			if(simRadar){
	        	simRadar.radarRange = Ranges[rangeIndex];
			}
            if(radarDisplay){
                radarDisplay.displayRange = Ranges[rangeIndex];
            }
            rangeDisplay.text = displayText[rangeIndex];
			currentRange = Ranges[rangeIndex];
			toggleCamRadar();
		}
	}
	
	void toggleCamRadar(){
		// Does nothing unless both the camera and the screen renderer are assigned.
		if(camRadar != null && ren_radarScreen != null)
		{
			if(rangeIndex == radarOffIndex)
			{
				ren_radarScreen.material = mat_radarScreenOff;
				camRadar.enabled = false;
			}
			else
			{
				camRadar.enabled = true;
				ren_radarScreen.material = mat_radarScreenOn;
			}
		}
	}
}
