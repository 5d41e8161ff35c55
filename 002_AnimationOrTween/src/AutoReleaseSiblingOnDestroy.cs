/*
 * Declares an OnDestroy callback with an empty body, so destruction runs nothing here.
 */
using UnityEngine;

public class AutoReleaseSiblingOnDestroy : MonoBehaviour {

	void OnDestroy () {
	}
}
