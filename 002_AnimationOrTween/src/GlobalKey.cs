/*
 * Holds one shared static string whose value matches its field name.
 */
using UnityEngine;

public class GlobalKey : MonoBehaviour
{
	public static string lastCrashAircraftName="lastCrashAircraftName";
}
