using UnityEngine;

/// <summary>
/// Holds references to the free-unlock screen elements; has no behaviour of its own.
/// </summary>
public class FreeUnlockManager : MonoBehaviour {
	
	public GameObject		btnRate;
	public GameObject		txtRateMe;
	public TextMesh			txtLikeFacebook;
	
	// Update is called once per frame
	void Update () {
	
	}
}
