using UnityEngine;

/// <summary>
/// Tracks a single aircraft inside the zone and forwards its enter and exit to the receivers.
/// </summary>
public class SimArresterLandingZone : MonoBehaviour
{
	public Transform tTarget;

	public GameObject[] eventMsgReceivers;

	//Detect player ownship: Player tag will be changed to Untagged when going to 3rd person view
	//Notify front-liner also, but only when we cannot detect player
	void OnTriggerEnter(Collider other){
		// A tagged player always takes over the slot. An Aircraft-tagged object only fills an
		// empty slot.
		if (other.tag == "Player" || (other.tag == "Aircraft" && tTarget == null))
		{
			tTarget = other.transform;
			foreach (GameObject go in eventMsgReceivers)
				go.BroadcastMessage("AircraftEnter", tTarget, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnTriggerExit(Collider other){
		if (tTarget != null && other.transform == tTarget)
		{
			foreach (GameObject go in eventMsgReceivers)
				go.BroadcastMessage("AircraftExit", tTarget, SendMessageOptions.DontRequireReceiver);
			tTarget = null;
		}
	}
}
