/*
 * Each frame copies the current colors of several GenericDayNightColorController instances onto
 * the sun light, lens flare, sky, horizon, moon, water, smoke, particle and HUD materials, and
 * onto the global fog and ambient settings. Some targets use only a controller's alpha as a
 * number, so one controller can drive an intensity or strength rather than a tint. Nothing is
 * cached; the values are read fresh every frame.
 */
using UnityEngine;

public class EnvColorController : MonoBehaviour {
	
	public GenericDayNightColorController moonColorController;
	public GenericDayNightColorController sunColorController;
	public GenericDayNightColorController sunGlowColorController;
	public GenericDayNightColorController sunFlareColorController;
	public GenericDayNightColorController skyColorController;
	public GenericDayNightColorController fogColorController;
	public GenericDayNightColorController ceilingColorController;
	public GenericDayNightColorController horizonColorController;
	public GenericDayNightColorController ambientColorController;
	public GenericDayNightColorController waterColorController;
	public GenericDayNightColorController whiteSmokeColorController;
	public GenericDayNightColorController hudController;
	
	public Light sunLight;
	public Renderer sunGlow;
	public LensFlare sunFlare;
	public Renderer sky;
	public Material skyBox;
	
	public Material waterMaterial;
	public Material whiteSmokeMaterial;
	public Renderer Horizon;
	public Material moonMaterial;
	public float	sunInstensity = 2.0f;
	public Material[] particle_materials;
	public Material[] hud_materials;

	void Update () {
		
		moonMaterial.SetColor("_Color", moonColorController.color);
		
		sunLight.color = sunColorController.color;
		// Intensity scales with the controller's alpha: alpha 0.5 with sunInstensity 2 gives
		// intensity 1.
		sunLight.intensity = sunColorController.color.a*sunInstensity;
		sunGlow.material.SetColor("_TintColor",sunGlowColorController.color);
		
		// The flare's tint follows the sun controller, while its brightness comes from the
		// separate flare controller's alpha.
		sunFlare.color = sunColorController.color;
		sunFlare.brightness = sunFlareColorController.color.a;
		
		// Renderer.material gives this renderer its own material instance, whereas the Material
		// fields used for the moon, water and smoke are changed as shared assets.
		sky.renderer.material.SetColor("_Color", skyColorController.color);
		
		Horizon.renderer.material.SetColor("_Color", horizonColorController.color);
		
		RenderSettings.fogColor = fogColorController.color;
		RenderSettings.ambientLight = ambientColorController.color;
		
		// Only the alpha is used here, as the reflection strength.
		waterMaterial.SetFloat("_ReflectPower", waterColorController.color.a);
		
		whiteSmokeMaterial.SetColor("_Color", whiteSmokeColorController.color);
		
		foreach(Material mat in particle_materials)
		{
			// Dividing a Color halves all four channels, alpha included: (0.8, 0.6, 0.4, 1)
			// becomes (0.4, 0.3, 0.2, 0.5).
			mat.SetColor ("_TintColor", ambientColorController.color/2.0f);
		}
		
		// huds
		foreach(Material mat in hud_materials)
		{
			mat.SetColor ("_TintColor", hudController.color);
		}
		
		
	}
}
