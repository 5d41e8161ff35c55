/*
 * Every five seconds, starting at once, switches cockpit lighting for day or night. In the night
 * window (at or after night start, or at or before noon start) it turns on the cockpit light, sets
 * the panel material to white and sets taxLight from the gear state. Otherwise it turns them off
 * and greys the panel.
 */
using UnityEngine;




public class CockpitLightController : MonoBehaviour {
	public Light cockpitLight;
	public Light taxLight;
	public SimLandingGear simLandingGear;
	public StateObserverController stateObseverController; 
	public Material panelMaterial;
	
	void Start () {
		InvokeRepeating("SlowUpdate",0,5);
	}

	void SlowUpdate () {
		if(GlobalDayNight.timeOfDay >= GlobalDayNight.timeNight_start || GlobalDayNight.timeOfDay <= GlobalDayNight.timeNoon_start){
			if(cockpitLight){
				cockpitLight.gameObject.SetActive(true);
				if(panelMaterial){
					panelMaterial.SetColor("_Color", Color.white);
				}
			}

			// Gear state comes from SimLandingGear if set, otherwise from StateObserverController,
			// and otherwise taxLight simply stays on.
			if(simLandingGear != null){
				if(simLandingGear.gearDown){
					taxLight.gameObject.SetActive(true);
				}else{
					taxLight.gameObject.SetActive(false);
				}
			}else if(stateObseverController != null){
				if(stateObseverController.gearUp){
					taxLight.gameObject.SetActive(false);
				}else{
					taxLight.gameObject.SetActive(true);
				}
			}else{
				taxLight.gameObject.SetActive(true);
			}
		}else{
			if(cockpitLight){
				cockpitLight.gameObject.SetActive(false);
				if(panelMaterial){
					panelMaterial.SetColor("_Color", new Color(.5f,.5f,.5f,1));
				}
			}
			taxLight.gameObject.SetActive(false);
		}
	
	}
}
