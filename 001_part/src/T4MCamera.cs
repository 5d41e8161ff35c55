/*
 * Two seconds after start, reads saved view distances from PlayerPrefs and applies them as
 * per-layer culling distances on the attached camera, so objects on layers 26 to 31 are hidden
 * beyond their stored range.
 */
using UnityEngine;

[System.Serializable]
public class T4MCamera : MonoBehaviour
{
	public float ThermalVisualDistance = 8000.0f;
	public float TerrainDistance = 8000f;
	public float BackgroundMaxDistance = 10000.0f;
	public float FarMaxDistance = 1000.0f;
	public float MiddleMaxDistance = 3000.0f;
	public float CloseMaxDistance = 1000.0f;
	public float VeryCloseMaxDistance = 1000.0f;
	public float SuperCloseMaxDistance = 500.0f;
	public float UltraCloseMaxDistance = 250.0f;
	 /// <summary>
	 /// One entry per Unity layer, 32 in all; any entry left at zero makes that layer fall back to
	 /// the camera's far clip plane.
	 /// </summary>
	 float[] distances = new float[32];
	public void Start ()
	{
		// Calls Once by name after a two-second delay.
		Invoke ("Once", 2);
	}
	public void Once ()
	{
		// GetFloat returns 0 when a key is absent, which replaces the inspector value.
		ThermalVisualDistance = PlayerPrefs.GetFloat ("keyThermalVisualDistance");
		TerrainDistance = PlayerPrefs.GetFloat ("keyTerrainDistance");
		UltraCloseMaxDistance = PlayerPrefs.GetFloat ("keyUltraCloseMaxDistance");
		SuperCloseMaxDistance = PlayerPrefs.GetFloat ("keySuperCloseMaxDistance");
		VeryCloseMaxDistance = PlayerPrefs.GetFloat ("keyVeryCloseMaxDistance");
		CloseMaxDistance = PlayerPrefs.GetFloat ("keyCloseMaxDistance");
		MiddleMaxDistance = PlayerPrefs.GetFloat ("keyMiddleMaxDistance");
		FarMaxDistance = PlayerPrefs.GetFloat ("keyFarMaxDistance");
		BackgroundMaxDistance = PlayerPrefs.GetFloat ("keyBackgroundMaxDistance");

		distances [26] = SuperCloseMaxDistance;
		distances [27] = VeryCloseMaxDistance;
		distances [28] = CloseMaxDistance;
		distances [29] = MiddleMaxDistance;
		distances [30] = FarMaxDistance;
		distances [31] = BackgroundMaxDistance;

		// Assigns the whole array at once, covering all 32 layers.
		camera.layerCullDistances = distances;
		Debug.LogWarning ("Setting Loaded");
	}
}
