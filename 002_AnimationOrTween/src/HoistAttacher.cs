/*
 * Attaches a cargo object to a hoist on trigger contact and releases it over a drop-off zone.
 * Entering a collider tagged Hoist_tag while Released adds a SpringJoint from the cargo to the
 * hoist parent's rigidbody. Entering the drop-off zone while Attached starts ReleaseHoist, which
 * counts down, removes the joint, and returns to Released only after a further 30 s. Update draws
 * the rope while a hoist is held.
 */
using UnityEngine;
using System.Collections;

public class HoistAttacher : MonoBehaviour {
	
	public GameObject goCargo;
	public string Hoist_tag = "Hoist";
	public string Dropoff_name = "DropOffZone";
	public HoistStatus hoistStatus;

	public LineRenderer lineRenderer;
	private Transform tGoCargo;
	private Transform tHoist;
	
	private SpringJoint joint;
	private int releaseDelay = 3; // number of seconds for rope reeling
	
	public float slingLength = 5.0f;
	public Vector3 slingAnchor = Vector3.zero;
	/// <summary>
	/// Only a master instance sends HoistAttached, the countdown text and HoistReleased upward, and
	/// only a master starts the release.
	/// </summary>
	public bool isMaster = true; //distribute sync status
	private float spring = 10000000;
	
	public enum HoistStatus{
		Released = 0, //default value
		Attached = 1,
		Waiting = 2
	};
	
	// Use this for initialization
	void Start () {
		tGoCargo = goCargo.transform;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == Hoist_tag && hoistStatus == HoistStatus.Released){
			tHoist = other.transform;
			
			joint = goCargo.AddComponent<SpringJoint>();
			joint.anchor = slingAnchor;
			joint.maxDistance = slingLength;
			joint.spring = spring;
			// The joint links to the rigidbody of the hoist's parent, not to the trigger object,
			// so the hoist needs a parent with a rigidbody.
			joint.connectedBody = tHoist.parent.rigidbody;
			hoistStatus = HoistStatus.Attached;
			
			if(isMaster) SendMessageUpwards("HoistAttached");
		}
		
		if(other.name == Dropoff_name && hoistStatus == HoistStatus.Attached && tHoist != null && isMaster){
			Debug.Log("Hoist release: " + Time.time);
			BroadcastMessage("ReleaseHoist");
		}
	}
	
	IEnumerator ReleaseHoist(){	
		// While Waiting, a new attach (which needs Released) and a second release (which needs
		// Attached) are both blocked, through the countdown and the 30 s pause.
		hoistStatus = HoistStatus.Waiting;

		int delay = releaseDelay;
		while(delay > 0){
			if(isMaster) SendMessageUpwards("showText","Load release in: " + delay.ToString());
			yield return new WaitForSeconds(1.0f);
			delay--;
		}

		Destroy(joint);
		// Clearing tHoist makes Update hide the rope.
		tHoist = null;
		if(isMaster) SendMessageUpwards("HoistReleased");
		
		yield return new WaitForSeconds(30.0f);
		hoistStatus = HoistStatus.Released;
	}
	
	// Update is called once per frame
	void Update () {
		if(tHoist){
			lineRenderer.enabled = true;
			lineRenderer.SetPosition(0,tGoCargo.position);
			lineRenderer.SetPosition(1,tHoist.position);
		}else{
			lineRenderer.enabled = false;
		}
	}
}
