/*
 * Makes this camera draw full-screen over black. Every half second it sets the named display's
 * renderer: with the tail camera as main the renderer follows this camera's enabled state;
 * otherwise it is hidden when auto_off_If_Inside is set and follows the camera when it is not.
 */
using UnityEngine;

public class OUTSIDE_SCR_control : MonoBehaviour
{
	public string UIdisplayName="displayRWR";
	public bool auto_off_If_Inside = true;
	
	GameObject display;
	bool camState;
	
	void Start()
	{
		InvokeRepeating("SlowUpdate",0.5f,0.5f);
		
		camera.rect=new Rect(0,0,1,1);
		display = GameObject.Find(UIdisplayName);
		camera.clearFlags=CameraClearFlags.SolidColor;
		camera.backgroundColor=Color.black;
	}
	void OnDestroy()
	{
		if(display)
			display.renderer.enabled=false;
	}
	void SlowUpdate()
	{
		if(display==null)
			return;
		
		if(Camera.main.name=="cameraTail")
			display.renderer.enabled=camera.enabled;
		else if(auto_off_If_Inside)
			display.renderer.enabled=false;
		else if(camera.enabled)
			display.renderer.enabled=true;
		else
			display.renderer.enabled=false;
		
	}
	void PilotEjected()
	{
		Destroy(gameObject);
	}
	void DisableCamera()
	{
		if(camera.enabled) camState=true;
		camera.enabled=false;
	}
	/// <summary>
	/// camState starts false, so calling this without an earlier DisableCamera that found the
	/// camera on leaves the camera off.
	/// </summary>
	void EnableCamera()
	{
		camera.enabled=camState;
	}
}
