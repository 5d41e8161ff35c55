/*
 * Per-object zoom settings: default, closest and farthest zoom values.
 */
using UnityEngine;

public class ZoomInfo : MonoBehaviour {
	
	public float defaultZoom = 5.0f;
	public float maxZoomIn = 2.5f;
	public float maxZoomOut = 10f;
	
}
