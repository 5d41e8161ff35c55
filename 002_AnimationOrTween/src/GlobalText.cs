/*
 * Holds a shared multi-line message, broken with \n, telling the player to pick a different
 * aircraft while a damaged one is repaired.
 */
using UnityEngine;

public class GlobalText : MonoBehaviour
{
	public static string text_AircraftDamaged="This aircraft is out of service \n due to damages from the last battle.\n\nPlease select a different one and \nthis aircraft will be fixed \non your next battle.";
}
