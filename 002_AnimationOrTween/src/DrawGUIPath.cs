/*
 * Holds one GameObject reference and is marked to run in edit mode; it defines no callbacks.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawGUIPath : MonoBehaviour {
	public GameObject nextHome;
}
