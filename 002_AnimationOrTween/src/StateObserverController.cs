/*
 * Shows an aircraft's state: it swaps the gear-up and gear-down objects, toggles the afterburner
 * object, passes hook commands to the animation mixer and turns the pilot head. The handlers have
 * no callers here and are reached by message name. UpdatePilotHeadRotation only stores a target,
 * and FixedUpdate moves the head toward it through the shared x and y fields.
 */
using UnityEngine;

public class StateObserverController : MonoBehaviour {

	public AnimationMixer	animationMixer;

	public bool				gearUp;
	public GameObject		goLandingGearUp;
	public GameObject		goLandingGearUp1;
	public GameObject		goLandingGearDown;
	public GameObject		goLandingGearDown1;

	public GameObject		goAfterBurner;

	public Transform		tPilotHeadPivot;
	public Vector3			pilotHeadTargetRotation;

	// Need reverse head for single seat fighter aircraft
	public bool			reverseHead;
	
	/// <summary>
	/// Smoothed head angles kept between physics steps; they start at zero, so the head turns in
	/// from the neutral pose.
	/// </summary>
	float x,y;
	
	// Use this for initialization
	void Start () {
	}
				
	/// <summary>
	/// Every gear reference is null-checked, so any of the four objects may be left unassigned.
	/// </summary>
	void LandingGearDown()
	{
		gearUp	= false;
		if(goLandingGearUp)		goLandingGearUp.SetActive(false);
		if(goLandingGearUp1)		goLandingGearUp1.SetActive(false);
		
		if(goLandingGearDown)	goLandingGearDown.SetActive(true);
		if(goLandingGearDown1)	goLandingGearDown1.SetActive(true);
	}
	
	void LandingGearUp()
	{
		gearUp	= true;
		if(goLandingGearUp)		goLandingGearUp.SetActive(true);
		if(goLandingGearUp1)		goLandingGearUp1.SetActive(true);
		
		if(goLandingGearDown)	goLandingGearDown.SetActive(false);
		if(goLandingGearDown1)	goLandingGearDown1.SetActive(false);
	}
	
	void AfterburnON()
	{
		if(goAfterBurner)
			goAfterBurner.SetActive(true);
	}
	
	void AfterburnOFF()
	{
		if(goAfterBurner)
			goAfterBurner.SetActive(false);
	}
	
	/// <summary>
	/// HookUp gets false here and true in RemoteHookDown; the speed is passed on unchanged.
	/// </summary>
	void RemoteHookUp(float animationSpeed)
	{
		if(animationMixer)
			animationMixer.HookUp(false, animationSpeed);			
	}
	
	void RemoteHookDown(float animationSpeed)
	{
		if(animationMixer)
			animationMixer.HookUp(true, animationSpeed);			
	}
	
	/// <summary>
	/// Clamps pitch to ±45 and yaw to ±90; e.g. (60, -100) becomes (45, -90), and with reverseHead
	/// the yaw gains 180, giving (45, 90, 0).
	/// </summary>
	void UpdatePilotHeadRotation(Vector2 headRotation)
	{
		float hX = Mathf.Max(Mathf.Min(headRotation.x, 45), -45);
	
		float hY = Mathf.Max(Mathf.Min(headRotation.y, 90), -90);
		
		if(reverseHead)
			pilotHeadTargetRotation = new Vector3(hX, 180+hY, 0);
		else
			pilotHeadTargetRotation = new Vector3(hX, hY, 0);
	}
	
	void FixedUpdate () {
		if(tPilotHeadPivot !=null)
		{
			// Closes a fixed share of the remaining gap each step, so the head slows near the
			// target; the angles are plain numbers, so a reversed yaw of 90 to 270 is reached
			// without wrapping.
			x = Mathf.Lerp(x,pilotHeadTargetRotation.x,Time.deltaTime*4);
			y = Mathf.Lerp(y,pilotHeadTargetRotation.y,Time.deltaTime*4);
			tPilotHeadPivot.localEulerAngles = new Vector3(x,y,0);
		}
	}
}
