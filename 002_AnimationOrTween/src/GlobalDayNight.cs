/*
 * Shared time of day and the band boundaries that GenericDayNightColorController compares it
 * against, after adding its own offsets.
 */
using UnityEngine;

public class GlobalDayNight : MonoBehaviour {

	public static float timeDawn_start = 5.7f;
	public static float timeNoon_start = 6.4f;
	public static float timeDusk_start = 16.9f;
	public static float timeNight_start = 17.5f;
	
	public static float timeOfDay = 0f;
	
	public static float timeOfDay_hour = 0f;
	
	public static float timeOfDay_min = 0f;
}
