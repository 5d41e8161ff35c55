/*
 * Static difficulty settings: fuel consumption scale, time scale, and a start hour and minute.
 */
using UnityEngine;

public class GlobalDifficulty : MonoBehaviour {


	public static float fuelConsumptionScale = 2.5f;
	public static float timeScale = 1.0f;

	public static float startHour = -1f;
	public static float startMin = -1f;
}
