using UnityEngine;

/// <summary>
/// cameraManager is looked up by tag at start; nothing else runs per frame.
/// </summary>
public class SimVisualEffect : MonoBehaviour {
	
	public GameObject cameraManager;
	public SimAircraft aircraft;
	private float grndspeed;
	
	// Use this for initialization
	void Start () {
		cameraManager = GameObject.FindGameObjectWithTag("CamManager");
	}
		
	// Update is called once per frame
	void Update () {
	
	}
}
