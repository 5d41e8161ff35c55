/*
 * Closes the canopy once ground speed exceeds a limit, checked each second, and opens it only when
 * OpenCanopy is called below that limit. canopyOpen changes at once on close. isCanopyOpen and the
 * shared GlobalInput flag change only after the close animation time. Wing loads are hidden
 * whenever the canopy opens and shown EnableWeaponRackDelay seconds after it closes. The global
 * flag is written only for non-AI aircraft.
 */
using UnityEngine;

public class SimAutoCanopy : MonoBehaviour 
{
	public AnimationMixer aniMixer;
	public SimAircraft acf;
	public float aircraftGNDSpd;
	public float canopyLimitSpeed = 0.1f;
	public float canopyOpenCloseSpeed = 3f;
	public GameObject[] wingLoads;
	
	public bool canopyOpen = true;
	public bool weaponRackEnable = false;
	public bool isCanopyOpen = true;
	
	public bool isAI;
	
	private float EnableWeaponRackDelay = 4f;
	
	private void SetAIAircraft()
	{
		isAI = true;
	}
	
	private void Start()
	{
		foreach(GameObject go in wingLoads)
		{
			go.SetActive(false);
		}
		
		InvokeRepeating("SlowUpdate", 1, 1);
		
		canopyOpen = true;
		isCanopyOpen = true;
		
		if(!isAI)
		{
			GlobalInput.isCanopyOpen = true;
		}
		
		// With no aircraft, speed -1 and limit 0 mean the canopy never closes automatically and
		// OpenCanopy's speed check always passes.
		if(acf == null)
		{
			aircraftGNDSpd = -1;
			canopyLimitSpeed = 0;
		}
	}
	
	private void SlowUpdate()
	{
		if(acf)
		{
			aircraftGNDSpd = acf.vFuseGndSpeed.magnitude;
			// At the default 0.1, any ground speed above 0.1 starts closing.
			if(aircraftGNDSpd > canopyLimitSpeed)
			{
				CloseCanopy();
			}
		}
	}
	
	private void OpenCanopy()
	{
		if(!canopyOpen && aircraftGNDSpd < canopyLimitSpeed)
		{
			// A close still under way must not finish after this open.
			CancelInvoke("DelayCloseCanopy");
			// A pending weapon rack enable is cancelled too, so wing loads stay hidden after
			// reopening.
			CancelInvoke("EnableWeaponRack");
			weaponRackEnable = false;
			
			foreach(GameObject go in wingLoads)
			{
				go.SetActive(false);
			}
			
			canopyOpen = true;
			isCanopyOpen = true;
			
			if(!isAI)
			{
				GlobalInput.isCanopyOpen = true;
			}
			aniMixer.CanopyOpenAni(true, canopyOpenCloseSpeed);
			SendMessageUpwards("CanopyOpen", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void CloseCanopy()
	{
		if(canopyOpen)
		{
			// isCanopyOpen flips after canopyOpenCloseSpeed seconds, 3 by default, matching the
			// animation length.
			Invoke ("DelayCloseCanopy", canopyOpenCloseSpeed);
			canopyOpen = false;
			aniMixer.CanopyOpenAni(false, canopyOpenCloseSpeed);
			SendMessageUpwards("CanopyClose", SendMessageOptions.DontRequireReceiver);
			// Wing loads appear 4 seconds after closing starts, one second after the default close
			// completes.
			Invoke("EnableWeaponRack", EnableWeaponRackDelay);
			
		}
	}
	
	private void EnableWeaponRack()
	{
		weaponRackEnable = true;
		foreach(GameObject go in wingLoads)
		{
			go.SetActive(true);
		}
	}
	
	private void DelayCloseCanopy()
	{
		isCanopyOpen = false;
		
		if(!isAI)
		{
			GlobalInput.isCanopyOpen = false;
		}
	}
	
	/// <summary>
	/// Re-sends the current canopy state upward so listeners can match it.
	/// </summary>
	private void InitialStateSync()
	{
		if(canopyOpen)
		{
			SendMessageUpwards("CanopyOpen", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			SendMessageUpwards("CanopyClose", SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
