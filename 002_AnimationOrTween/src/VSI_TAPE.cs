/*
 * Every 0.05 seconds scrolls a tape texture vertically in proportion to vertical speed in feet per
 * minute, clamped to ±12000.
 */
using UnityEngine;

public class VSI_TAPE : MonoBehaviour 
{
	public SimAircraft aircraft;
	public Renderer renTape;
	
	private float vs;
	float uv_offset = 0;

	public float convFactor = 196.85039f;
	public float scrollFactor_per_dash = -0.04f;
	public float unit_per_dash = 1000f;
	public float min = -12000f;
	public float max = 12000f;

	void Start () 
	{
		InvokeRepeating("SlowUpdate", 0, 0.05f);
	}
	
	void SlowUpdate () 
	{
		vs = Mathf.Max(Mathf.Min(aircraft.verticalSpeed * convFactor, max), min);
		// At 3000 fpm the offset is 3000 × -0.04 / 1000 = -0.12; the clamp limits it to ±0.48.
		uv_offset = vs * scrollFactor_per_dash / unit_per_dash;
		renTape.material.SetTextureOffset ("_MainTex", new Vector2(0, uv_offset));
	}
}
