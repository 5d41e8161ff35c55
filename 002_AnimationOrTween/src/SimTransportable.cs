/*
 * Lets a vehicle pick up and drop off passengers, adjusting the vehicle rigidbody's mass for those
 * on board. Inside a trigger tagged ReLoad, collecting is disabled, and if the vehicle is nearly
 * stopped, the passengers are released. Elsewhere, overlapping personnel on the set layer with a
 * listed tag are seated, and other colliders are sent GetInPermitted. Seats fill from the end of
 * seats. Release drops passengers one per second onto deploySpots in turn, then frees all seats.
 * With isRemote set, trigger handling, notices and mass updates are skipped.
 */
using UnityEngine;
using System.Collections;

public class SimTransportable : MonoBehaviour 
{
	private string deployZoneTagName			= "ReLoad";
	public float unitWeight 					= 100;
	public Rigidbody aircraft_rig;
	public float VehicleEmptyWeight;
	public GameObject flightEnvironment;
	public int availableSeat;
	public int passengerCount;
	public Transform[] seats;
	public Transform[] deploySpots;
	public ArrayList passengers = new ArrayList();
	public int personelLayerID = 21;
	/// <summary>
	/// Compared with string.Contains, so any tag that is a substring of this text counts as
	/// personnel.
	/// </summary>
	public string personelTagNameList = "DownedPilot";
	public bool isRemote;
	public bool isDisableCollector;
	
	void Start () 
	{
		VehicleEmptyWeight = aircraft_rig.mass;
		flightEnvironment = GameObject.FindGameObjectWithTag("FlightEnvironment");
		availableSeat = seats.Length;
		passengerCount = passengers.Count;
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == deployZoneTagName){
			isDisableCollector = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(other.gameObject.tag == deployZoneTagName){
			isDisableCollector = false;
		}
	}

	void OnTriggerStay (Collider other) 
	{
		if(isRemote){
			return;
		}
		// Below 1 unit per second counts as stopped. Zeroing passengerCount first keeps following
		// stay frames from starting the release again.
		if(other.gameObject.tag == deployZoneTagName && aircraft_rig.velocity.magnitude < 1.0f){
			if(passengerCount > 0){
				passengerCount = 0;
				SendMessageUpwards("PlayerReleasePassengers");
				BroadcastMessage("ReleasePassengers");
				
			}
		}else if(other.gameObject.layer == personelLayerID && !isDisableCollector && personelTagNameList.Contains(other.gameObject.tag)){
			SendMessageUpwards("PlayerCollectPassenger", other.gameObject.name);
			CollectPassenger(other);
		}else if(!isDisableCollector){
			other.SendMessage("GetInPermitted", gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void PleaseTakeMe (GameObject soldier)
	{
		CollectPassenger(soldier.collider);
	}
	
	void InitialStateSync () 
	{
		for(int i=0; i<passengers.Count; i++) {
			GameObject go = (GameObject)passengers[i];	
			SendMessageUpwards("PlayerCollectPassenger", go.name);
		}
	}
	
	void RequestReleasePassengers (PhotonPlayer requester) 
	{
		BroadcastMessage("ReleasePassengers");
	}
	
	void RequestCollectPassenger (string passengerName) 
	{
		GameObject goPassenger = GameObject.Find(passengerName);
		if(goPassenger != null && goPassenger.collider != null){
			CollectPassenger(goPassenger.collider);
		}
	}
	
	void CollectPassenger (Collider other)
	{
		if(availableSeat > 0){
			 
			// Seats are taken from the end. With 4 seats, the first passenger sits in seats[3] and
			// the fourth in seats[0].
			Transform seat = seats[availableSeat - 1];
			availableSeat--;
			other.gameObject.BroadcastMessage("OnBoardNow", SendMessageOptions.DontRequireReceiver);
			other.gameObject.BroadcastMessage("disable", SendMessageOptions.DontRequireReceiver);
			other.gameObject.BroadcastMessage("SetMode", "Transporting", SendMessageOptions.DontRequireReceiver);
			passengers.Add(other.gameObject);
			other.gameObject.transform.parent = seat;
			other.gameObject.transform.localPosition = Vector3.zero;
			other.gameObject.transform.localEulerAngles = Vector3.zero;
			if(!isRemote){
				other.BroadcastMessage("SetOwnerPlayer", PhotonNetwork.player, SendMessageOptions.DontRequireReceiver);
				flightEnvironment.BroadcastMessage("showText","Passenger is onboard.");
				if(availableSeat == 0) flightEnvironment.BroadcastMessage("TransportableFulled", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Runs even when no seat was free and nobody was added.
		if(!isRemote){
			BroadcastMessage("UpdateMass");
		}
	}
	
	IEnumerator ReleasePassengers () 
	{
		// Passengers stay seated for 3 seconds, then leave one per second.
		yield return new WaitForSeconds(3);
				
		int j=0;
		for(int i=0; i<passengers.Count; i++) {
			GameObject go = (GameObject)passengers[i];	
			if(go.transform.parent != null){
				go.transform.parent = null;
			}
			go.BroadcastMessage("ReleaseNow", deploySpots[j].position, SendMessageOptions.DontRequireReceiver);
			go.BroadcastMessage("enable", deploySpots[j], SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds(1);
			
			j++;
			// Spots are reused in turn. With 2 spots, passengers 1, 2 and 3 go to spots 0, 1 and
			// 0.
			if(j >= deploySpots.Length){
				j = 0;
			}
		}
		passengers.Clear();
		if(!isRemote){
			flightEnvironment.BroadcastMessage("showText","Passengers released.");
			flightEnvironment.BroadcastMessage("TransportableEmptied", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage("UpdateMass");
		}
		availableSeat = seats.Length;
	}
	
	IEnumerator UpdateMass () 
	{
		passengerCount = passengers.Count;
		// Mass briefly carries five extra units. With an empty mass of 1000, unitWeight 100 and 2
		// passengers, it is 1700, then 1200 after 0.25 s.
		aircraft_rig.mass = VehicleEmptyWeight + unitWeight * (passengerCount + 5);
		yield return new WaitForSeconds(0.25f);
		aircraft_rig.mass = VehicleEmptyWeight + unitWeight * passengerCount;
	}
}
