/*
 * Each frame copies the day-night controller's colour to the sun light and to the glow material's
 * _TintColor.
 */
using UnityEngine;

public class SunColorController : MonoBehaviour {

	public Light sunLight;
	public LensFlare lensFlare;
	public Material  sunGlowMaterial;
 	public GenericDayNightColorController colorController;
	
	
	// Update is called once per frame
	void Update () {
		sunLight.color = colorController.color;
		
		sunGlowMaterial.SetColor("_TintColor",colorController.color);
	}
}
