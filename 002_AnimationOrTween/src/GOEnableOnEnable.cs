/*
 * Activates the assigned object whenever a Trigger message reaches this object.
 */
using UnityEngine;

public class GOEnableOnEnable : MonoBehaviour {

	public GameObject enableTarget;
	
	void Trigger() {
		enableTarget.SetActive(true);
	}
}
