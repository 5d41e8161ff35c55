/*
 * On network instantiation, a copy owned by another client moves under the WindManager-tagged
 * object, reads direction, maximum and minimum wind speed from the instantiation data, and reports
 * the direction upward. Every copy appends its view ID to its name.
 */
using UnityEngine;

public class WindObjectNET : Photon.MonoBehaviour {

	public SimWind simWind;
	public bool isRemote;
	

	void OnPhotonInstantiate( PhotonMessageInfo info) {
		isRemote = !(photonView.isMine);
		if(isRemote) {
			GameObject windManagerGO = GameObject.FindGameObjectWithTag( "WindManager");
			gameObject.transform.parent = windManagerGO.transform;
			object[] data = photonView.instantiationData;
			// Direction arrives as an int and is cast back to the enum; the index order must match
			// how the instantiating client packed the data.
			simWind.windDir = (SimWind.WindDirection)((int)data[0]);
			simWind.vWindMax = (float)data[1];
			simWind.vWindMin = (float)data[2];
			SendMessageUpwards("WindGenerated", simWind.windDir);
		}
		gameObject.name = gameObject.name + photonView.viewID.ID;
	}
}
