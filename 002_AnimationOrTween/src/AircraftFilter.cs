/*
 * At startup, publishes aircraftList as Global.available_aircraft_list only when both the
 * distribution and game mode match this component's settings.
 */
using UnityEngine;

public class AircraftFilter : MonoBehaviour {

	public GlobalDist.GameDistribution gameDist;
	public string[] aircraftList;

	public Global.GameMode gameMode = Global.GameMode.FULL;

	// Use this for initialization
	void Start () {
	
		if (gameDist == GlobalDist.gameDist)
		{
			if(Global.gameMode == gameMode){
				Global.available_aircraft_list = aircraftList;
			}
		}

	}

}
