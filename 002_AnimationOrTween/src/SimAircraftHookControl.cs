/*
 * Toggles the hook between down and up on a UI tap, playing the mixer animation and notifying
 * parent objects. It colours a tagged UI object green for down, red for up and yellow while
 * moving. The inprogress flag rejects further toggles until the wait of 10 / animationSpeed, 4
 * seconds at 2.5, has passed.
 */
using UnityEngine;
using System.Collections;

public class SimAircraftHookControl : MonoBehaviour 
{
	public AnimationMixer animationMixer;
	private GameObject goTapHook;
	
	public bool hookDown = true;
	public bool isDisabled;
	
	private float animationSpeed = 2.5f;
	private bool inprogress = false;
	
	void Start()
	{
		if(!isDisabled)
		{
			// With isDisabled set, goTapHook stays null and no button is registered.
			goTapHook = GameObject.FindGameObjectWithTag("uiControlHook");
			goTapHook.renderer.material.SetColor ("_Color", hookDown ? Color.green : Color.red);
			Utils.AssignGUIbutton("uiControlHook", gameObject);
		}
	}

	void OnDestroy()
	{
		if(goTapHook)
		{
			goTapHook.renderer.enabled = false;
		}
	}
	
	void TouchTap(string source)
	{
		switch (source)
		{
			case "tapHook":	
				// BroadcastMessage reaches this object and its children, including this
				// component's own ToggleHook.
				BroadcastMessage("ToggleHook");						
			break;
		}
	}
	
	public IEnumerator ToggleHook()
	{
		if (hookDown && !inprogress)
		{
			inprogress = true;
			animationMixer.HookUp(false, animationSpeed);
			SendMessageUpwards("HookUpSync", animationSpeed, SendMessageOptions.DontRequireReceiver);
			hookDown = false;
			goTapHook.renderer.material.SetColor ("_Color", Color.yellow);
			// Colour stays yellow for the whole wait, then switches to the final state's colour.
			yield return new WaitForSeconds(10f / animationSpeed);
			goTapHook.renderer.material.SetColor ("_Color", Color.red);
			inprogress = false;
			yield return true;
		}
		else if (!hookDown && !inprogress)
		{
			inprogress = true;
			animationMixer.HookUp(true, animationSpeed);
			SendMessageUpwards("HookDown", animationSpeed, SendMessageOptions.DontRequireReceiver);
			hookDown = true;
			goTapHook.renderer.material.SetColor ("_Color", Color.yellow);
			yield return new WaitForSeconds(10f / animationSpeed);
			goTapHook.renderer.material.SetColor ("_Color", Color.green);
			inprogress = false;
		}
	}
	
	/// <summary>
	/// Re-sends the current hook state upward so listeners can match it without a toggle.
	/// </summary>
	void InitialStateSync()
	{
		if (hookDown)
		{
			SendMessageUpwards("HookDown", animationSpeed, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessageUpwards("HookUpSync", animationSpeed, SendMessageOptions.DontRequireReceiver);
		}
	}

}
