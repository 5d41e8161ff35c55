using UnityEngine;
using System.Collections;

//received objects are reported to the flight environment's PilotRescued()
public class ReceiveCenter : MonoBehaviour {
	private GameObject flightEnv;
	public int receiveLayer = 21;
	public string receiveTag = "DownedPilot";
	private float waitTime = 5;
	public string flightEnvCallbackFunctionName = "PilotRescued";
	// Use this for initialization
	void Start () {
		// The FlightEnvironment object must exist at Start. It is looked up only once.
		flightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	
	void OnTriggerEnter ( Collider other  ) {
		//if it is master client, received the collider's vehicle
		if(other.gameObject.layer == receiveLayer && PhotonNetwork.isMasterClient && other.gameObject.tag == receiveTag){
			BroadcastMessage("ReceiveObject", other.gameObject);
		}
	}
	
	IEnumerator ReceiveObject (GameObject obj){
			// The callback is sent waitTime (5 s) after the object enters.
			yield return new WaitForSeconds(waitTime);
			flightEnv.BroadcastMessage(flightEnvCallbackFunctionName, obj);
	}
}
