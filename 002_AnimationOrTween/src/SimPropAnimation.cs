/*
 * Spins a propeller animation at a speed tied to engine RPM plus ground speed, and swaps between
 * spinning and static propeller renderers around a 70 RPM threshold.
 */
using UnityEngine;

public class SimPropAnimation : MonoBehaviour {

	public SimAircraft aircraft;
	public SimTurbineEngine propEngine;
	public Animation propAnimation;
	public AnimationClip propAnimationClip;
	
	public Renderer[] propSpinRender;
	public Renderer[] propStaticRender;
	
	public float propRPM;
	public float propAnimationFactor= 0.75f;
	
	private float propMaxRenderStaticRPM = 70f;
	
	
	void Start () {
		// Blend mode plus Blend starts the clip mixed with any other animations, not replacing
		// them.
		propAnimation[propAnimationClip.name].blendMode=AnimationBlendMode.Blend;
		propAnimation.Blend(propAnimationClip.name);
	}
	
	void Update () {
		
		
		// Ground speed adds to RPM, so a windmilling prop still turns: engine RPM 50 at ground
		// speed 10 gives 90.
		propRPM = propEngine.engineRPM + aircraft.fwdGndspeed  *4; 
		propAnimation[propAnimationClip.name].speed = propAnimationFactor * propRPM;
		
		// 90 is above 70, so the spinning renderers show with animation speed 0.75*90 = 67.5; at
		// 70 or below the static ones show instead.
		if(propRPM > propMaxRenderStaticRPM)
		{
			foreach(Renderer T_spin in propSpinRender)
			{
				T_spin.enabled = true;			
			}
			foreach(Renderer T_static in propStaticRender)
			{
				T_static.enabled = false;			
			}		
		}
		else
		{
			foreach(Renderer T_spin in propSpinRender)
			{
				T_spin.enabled = false;			
			}
			foreach(Renderer T_static in propStaticRender)
			{
				T_static.enabled = true;			
			}		
			
		}		
		
		
	}
	
}
