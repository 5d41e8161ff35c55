/*
 * Scrolls a tape texture with the G load. Every 0.05 s it smooths gMeter's raw GLoad, clamps it to
 * min..max, and sets the main texture offset on one axis.
 */
using UnityEngine;

public class Gmeter_TAPE : MonoBehaviour
{
	public Gmeter gMeter;
	public Renderer objTape;
	public bool isScrollY = true;

	public float uv_X;
	public float uv_Y;
	public float scrollFactor_per_dash = 0.04f;
	public float unit_per_dash = 1.0f;

	public float min = -4;
	public float max = 10;

	private float uv_offset;
	private float gLoad = 0;
	private float updatePeriod = 0.05f;		//update period of tape offset

	//------------------------------------------

	void Start ()
	{
		InvokeRepeating("SlowUpdate", 0, updatePeriod);
	}

	void SlowUpdate ()		//stuff that changes only at human-perceivable speed
	{
		gLoad = Mathf.Lerp (gLoad, gMeter.GLoad, Time.deltaTime);
		gLoad = Mathf.Min (gLoad, max);
		gLoad = Mathf.Max (gLoad, min);

		// For example, 3 g at 0.04 per one-unit dash gives an offset of 0.12. The other axis keeps
		// its inspector value.
		uv_offset = gLoad * scrollFactor_per_dash/unit_per_dash;

		if (isScrollY)
		{
			uv_Y = uv_offset;
		}
		else
		{
			uv_X = uv_offset;
		}

		objTape.material.SetTextureOffset("_MainTex", new Vector2(uv_X, uv_Y));	//control the UV offset
	}
}
