using UnityEngine;

/// <summary>
/// Logs the layer mask's bit value at start.
/// </summary>
public class TestScript : MonoBehaviour {

	public LayerMask layer;
	
	// Use this for initialization
	void Start () {
	 	Debug.Log(layer.value);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
