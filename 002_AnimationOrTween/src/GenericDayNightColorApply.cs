/*
 * Each frame writes the controller's color to the named property of the renderer's shared
 * material, so every renderer that uses that material changes.
 */
using UnityEngine;

public class GenericDayNightColorApply : MonoBehaviour {
	
	public GenericDayNightColorController colorController;
	public Material targetMaterial;
	public Renderer ren;
	public string propertyName = "_Color";

	// Update is called once per frame
	void Update () {
		ren.sharedMaterial.SetColor(propertyName, colorController.color);
	}
}
