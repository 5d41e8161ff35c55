/*
 * Holds a single isBusy flag for a spawn spot.
 */
using UnityEngine;

public class SpawnSpotScript : MonoBehaviour {
	
	public bool isBusy;
}
