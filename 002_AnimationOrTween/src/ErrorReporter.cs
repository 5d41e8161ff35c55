using UnityEngine;

/// <summary>
/// Three seconds after Start, broadcasts "koko" once on a field that is never assigned here.
/// </summary>
public class ErrorReporter : MonoBehaviour{
	public bool test;
	GameObject blah;
	// Use this for initialization
	void Start () {
		Invoke("SlowStart",3.0f);
	}
	
	void SlowStart () {
		test=true;
	}
	
	// Update is called once per frame
	void Update () {
		if (test){
			test=false;
			blah.BroadcastMessage("koko");
		}
	}
}
