/*
 * Produces a slowly changing color from four time-of-day colors. Once per second, SlowUpdate picks
 * a target band from GlobalDayNight.timeOfDay, the global boundaries and this component's offsets.
 * Update then eases color toward that target each frame, and other scripts read color.
 */
using UnityEngine;

public class GenericDayNightColorController : MonoBehaviour {
	
	public Color colorDawn;
	public Color colorNoon;
	public Color colorDusk;
	public Color colorNight;
	
	public float timeDawn_start_offset;
	public float timeNoon_start_offset;
	public float timeDusk_start_offset;
	public float timeNight_start_offset;
	
	public float timeOfDay;
	
	public Color targetColor;
	
	public Color color;
	
	
	void Start () {
		Invoke("LateStart", 1.0f);
		InvokeRepeating("SlowUpdate", 1.0f, 1.0f);
	}
	
	/// <summary>
	/// Snaps color to the current target one second after start, skipping the slow fade.
	/// </summary>
	void LateStart () {
		color = targetColor;
	}
	
	void SetTargetColor () {
		color = targetColor;
	}
	
	void SlowUpdate () {
		
		timeOfDay = GlobalDayNight.timeOfDay;
		
		// With the default boundaries and zero offsets: 3 is night, 6.0 is dawn, 12 is noon, 17.0
		// is dusk and 18 is night. An exact 6.4 still counts as dawn, 16.9 as noon and 17.5 as
		// night.
		if(timeOfDay< GlobalDayNight.timeDawn_start + timeDawn_start_offset)
		{
			targetColor = colorNight;
		}
		else if(timeOfDay>= GlobalDayNight.timeDawn_start + timeDawn_start_offset &&
					timeOfDay<= GlobalDayNight.timeNoon_start + timeNoon_start_offset)
		{
			targetColor = colorDawn;
		}
		else if(timeOfDay> GlobalDayNight.timeNoon_start + timeNoon_start_offset &&
					timeOfDay<= GlobalDayNight.timeDusk_start + timeDusk_start_offset)
		{
			targetColor = colorNoon;
		}
		else if(timeOfDay> GlobalDayNight.timeDusk_start + timeDusk_start_offset &&
					timeOfDay< GlobalDayNight.timeNight_start + timeNight_start_offset)
		{
			targetColor = colorDusk;
		}
		else if(timeOfDay>= GlobalDayNight.timeNight_start + timeNight_start_offset)
		{
			targetColor = colorNight;
		}
	}
	
	void Update () {
		
		// Each frame closes 0.1 × deltaTime of the remaining gap, so only about a tenth of the gap
		// closes per second and a full change takes tens of seconds.
		color = Color.Lerp(color, targetColor, Time.deltaTime*0.1f);
	}
	
	void OnDestroy () {
		// On destruction the color is left at the noon value for anything that still reads it.
		color = colorNoon;
	}
}
