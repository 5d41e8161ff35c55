/*
 * Deactivates its own object unconditionally as soon as Start runs.
 */
using UnityEngine;

public class DisplayOnStandAlone : MonoBehaviour {

	void Start () {
		gameObject.SetActive(false);
    }
	
}
