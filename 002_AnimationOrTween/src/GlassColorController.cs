/*
 * Each frame tints the inside glass from one controller, and drives the outside glass's reflection
 * and rim from the other controller's alpha alone.
 */
using UnityEngine;

public class GlassColorController : MonoBehaviour {
	public GenericDayNightColorController outsideColorController;
	public GenericDayNightColorController insideColorController;
	
	public Color glass_color;
	public Material glassInsideMaterial;
	public Material glassOutsideMaterial;
	
	public Material glassOutsideMaterial_Advanced;
	
	void Update () {
		
		glassInsideMaterial.SetColor("_Color", insideColorController.color);
		
		// The alpha becomes an opaque grey: alpha 0.3 gives (0.3, 0.3, 0.3, 1), because the
		// three-argument Color constructor sets alpha to 1.
		glassOutsideMaterial.SetColor("_ReflColor", 
			new Color(	outsideColorController.color.a, 
						outsideColorController.color.a, 
						outsideColorController.color.a)
		);
		
		glassOutsideMaterial.SetColor("_RimColor", 
			new Color(	outsideColorController.color.a, 
						outsideColorController.color.a, 
						outsideColorController.color.a)
		);
		
		glassOutsideMaterial_Advanced.SetFloat("_Reflection", outsideColorController.color.a);
	}
}
