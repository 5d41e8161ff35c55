/*
 * Quality levels above 1 turn this whole object off at start. Otherwise the preference either
 * switches the projector off or starts a half-second check that shows it only at or below
 * maxShadowAGL.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour {

	public SimAircraft simAircraft;
	public Projector shadowProjector;
	private Transform t;
	
	public float maxShadowAGL = 10;
	
	void Start () {

	 	t = transform;
	 	
	 	if (QualitySettings.GetQualityLevel()>1){
	 	 	gameObject.SetActive(false);
	 	 	return;
	 	}
		
		if (PlayerPrefs.GetInt(Utils.keyDrawBlobShadow)==1){
			InvokeRepeating("SlowUpdate", 0,0.5f);
		}else{
		 	shadowProjector.enabled = false;
		}
		
		// Starting from all bits set (-1) and clearing bits 8 and 4 makes the projector ignore
		// every layer except those two.
		shadowProjector.ignoreLayers = -1 - (1<<8) - (1<<4);
	}
	
	void SlowUpdate(){
		if (simAircraft.altitudeAGL > maxShadowAGL){
			shadowProjector.enabled = false;
		}else{
			shadowProjector.enabled = true;
		}
	}
}
