/*
 * Draws radar contacts on a cockpit display and manages a single locked target. RadarUpdate takes
 * the radar simulation's contact list as targetList and spawns one short-lived, fading blip per
 * contact into blipList at the same index, so a blip found under the selector in LockTarget maps
 * back to its target. Update places the lock dot, range bars and missile-range marks each frame
 * and breaks the lock when the target leaves the display window, while SlowUpdate checks line of
 * sight once a second. The setTarget flag makes missile pods hear of a new or cleared lock once
 * per change.
 */
using UnityEngine;
using System.Collections;



public class FireRadarDisplay : MonoBehaviour {
	/// <summary>
	/// Range mapped onto the display's full height; zero means radar off, so Update hides
	/// everything and RadarUpdate clears contacts and the lock.
	/// </summary>
	public float displayRange = 50000;
    public Camera camRadar;
    public SimRadar simRadar;
	public float missileMinRange =1000;
	public float missileMaxRange =32000;
	
	public GameObject missilePods;
	public GameObject[] missilePod_more;
	public Transform tDisplayHousing;
	public Transform tRadarCircle;
	public Transform tSelector;
	public Transform tDot;
	public Transform tScanBar;
	public Transform tMinMissileRange;
	public Transform tMaxMissileRange;

	public bool isBoreSightMode = false;
	
	public float BoreSightRadar_YawFOV = 5;
	/// <summary>
	/// Saved in Start so Update can restore the radar's yaw field after boresight mode narrows it.
	/// </summary>
	private float org_Radar_Yaw_FOV;

	public ArrayList targetList = new ArrayList();
	public ArrayList blipList = new ArrayList();
    public Transform lockTarget;
	public GameObject blipAbovePlayerPrefab;
	public GameObject blipBelowPlayerPrefab;
	public Vector3 selectorTargetPos;
	public float selectorCollisionRadius = 0.0003f;
	/// <summary>
	/// True once the missile systems have been sent the current lock, so RadarUpdate sends set and
	/// clear messages only once per change.
	/// </summary>
	public bool setTarget = false;
	
	private GameObject flightEnv;
	
	public bool isAllowToggleLock = true;
	public bool displayLockButton = true;
	public bool displaySelectButton = true;

	Transform t;
	/// <summary>
	/// Child pivot at the display's origin with zero local rotation; LookAt on it gives a target's
	/// yaw and pitch relative to the display, and CanSeeTarget reuses its forward ray.
	/// </summary>
	private Transform tRef;
	float temp;
	float targetPitchAngle;
	float targetYawAngle;
	float blipY;
	float blipX;
	/// <summary>
	/// SelectBlip increments before reading, so with two or more blips the first press picks the
	/// second one.
	/// </summary>
	int blipIndex = 0;
	
	/// <summary>
	/// Half-width and half-height of the display in the housing's local units.
	/// </summary>
	public float radarDisplayLimitX = 0.3f;
	public float radarDisplayLimitY = 0.3f;
	
	/// <summary>
	/// Seconds each spawned blip lives before TimedDestroy removes it.
	/// </summary>
	private float blipAppearTime = 3.0f;

	void Start(){
		
		t = this.transform;
        tRef = new GameObject().transform;
        tRef.parent = t;
        tRef.localPosition = Vector3.zero;
        tRef.localEulerAngles = Vector3.zero;
		
		if(tRadarCircle) tRadarCircle.gameObject.SetActive(false);
		tDot.gameObject.SetActive(false);
		
		// These prefabs serve both as inactive templates for Instantiate and as the marker for the
		// locked target, so they start hidden.
		blipAbovePlayerPrefab.SetActive(false);
		blipBelowPlayerPrefab.SetActive(false);
		
		if(displaySelectButton)Utils.AssignGUIbutton("uiControlRadarSelect", gameObject);
		if(displayLockButton)Utils.AssignGUIbutton("uiControlRadarLock", gameObject);
		
		org_Radar_Yaw_FOV = simRadar.maxYawFOV;
		flightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
		
		
		// Line-of-sight checks run once a second, starting one second after Start.
		InvokeRepeating("SlowUpdate", 1.0f, 1.0f);
	}
	
	void OnDestroy(){
		Utils.ReleaseGUIbutton("uiControlRadarSelect");
		Utils.ReleaseGUIbutton("uiControlRadarLock");
	}

	private void OnDisable () {
		lockTarget = null;
	}

    void Update()
    {
		if(displayRange==0){
			blipAbovePlayerPrefab.SetActive(false);
			blipBelowPlayerPrefab.SetActive(false);
			
			tDot.gameObject.SetActive(false);
			if(tSelector) tSelector.gameObject.SetActive(false);
			if(tRadarCircle) tRadarCircle.gameObject.SetActive(false);
			if(tMaxMissileRange) tMaxMissileRange.gameObject.SetActive(false);
			if(tMinMissileRange) tMinMissileRange.gameObject.SetActive(false);
			if(tScanBar) tScanBar.gameObject.SetActive(false);
			return;
		}


		// Boresight mode without a lock narrows the radar to BoreSightRadar_YawFOV and centres the
		// scan bar; any other state restores the saved field.
		if(isBoreSightMode && lockTarget==null){
			blipAbovePlayerPrefab.SetActive(false);
			blipBelowPlayerPrefab.SetActive(false);
			
			tDot.gameObject.SetActive(false);
			if(tSelector) tSelector.gameObject.SetActive(false);
			if(tRadarCircle) tRadarCircle.gameObject.SetActive(false);
			if(tMaxMissileRange) tMaxMissileRange.gameObject.SetActive(true);
			if(tMinMissileRange) tMinMissileRange.gameObject.SetActive(true);
			if(tScanBar){
				tScanBar.gameObject.SetActive(true);
				tScanBar.localPosition = new Vector3(0, 0, 0);
			}
			simRadar.maxYawFOV = BoreSightRadar_YawFOV;
		}else{
			simRadar.maxYawFOV = org_Radar_Yaw_FOV;
		}
		
		// Eases the selector toward the blip chosen by SelectBlip, closing about 5*deltaTime of
		// the remaining gap each frame.
		if(tSelector) tSelector.localPosition = Vector3.Lerp(tSelector.localPosition, selectorTargetPos, Time.deltaTime*5);

        if(lockTarget){
			tDot.gameObject.SetActive(true);
			tSelector.gameObject.SetActive(false);
			if(tScanBar){
				tScanBar.gameObject.SetActive(true);
			}
			if(tRadarCircle) tRadarCircle.gameObject.SetActive(true);
			if(tMinMissileRange) tMinMissileRange.gameObject.SetActive(true);
			
            tRef.LookAt(lockTarget);
            // localEulerAngles lie in 0..360; folding values above 180 gives signed angles, so 350
            // becomes -10.
            temp = tRef.localEulerAngles.x;
            if (temp > 180) temp -= 360;
            targetPitchAngle = temp;

            temp = tRef.localEulerAngles.y;
            if (temp > 180) temp -= 360;
            targetYawAngle = temp;


            // Yaw is scaled by twice the half-width, so the dot hits the edge at a quarter of
            // maxYawFOV: with maxYawFOV 60 and limit 0.3, yaw 10 gives -0.2 and yaw 16 gives
            // -0.32, which breaks the lock.
            blipX = -(targetYawAngle / (simRadar.maxYawFOV / 2)) * (radarDisplayLimitX*2);
            // Pitch uses the plain half-height, so it leaves the window only beyond half of
            // maxPitchFOV.
            blipY = -(targetPitchAngle / (simRadar.maxPitchFOV / 2)) * (radarDisplayLimitY);

            // Leaving the window on either axis drops and announces the lock; returning skips the
            // rest of the frame so no marker is placed for a lost target.
            if (Mathf.Abs(blipX) > Mathf.Abs(radarDisplayLimitX) ||Mathf.Abs(blipY) > Mathf.Abs(radarDisplayLimitY))
            {
                lockTarget = null;
				BreakLock();
				return;
            }
            else
            {
                tDot.localPosition = new Vector3(blipX, blipY, 0);
            }
            
            // Range maps linearly from bottom to top: with limit 0.3 and displayRange 50000,
            // distance 0 gives -0.3, 25000 gives 0 and 50000 gives 0.3.
            blipY = -radarDisplayLimitY + (Vector3.Distance(lockTarget.position, t.position) / displayRange)*(radarDisplayLimitY*2);

            // The strict test hides the marker once the target is at or beyond the display range.
            if (Mathf.Abs(blipY) < radarDisplayLimitY)
            {
                blipAbovePlayerPrefab.SetActive(true);
                blipBelowPlayerPrefab.SetActive(true);
                blipAbovePlayerPrefab.transform.localPosition = new Vector3(blipX / 2, blipY, 0);
                blipBelowPlayerPrefab.transform.localPosition = new Vector3(blipX / 2, blipY, 0);
            }
            else
            {
                blipAbovePlayerPrefab.SetActive(false);
                blipBelowPlayerPrefab.SetActive(false);
            }
			
			if(tScanBar) tScanBar.localPosition = new Vector3(blipX / 2, 0, 0);

			if(tMaxMissileRange != null && tMinMissileRange != null)
			{
				// The max-range mark is shown only when it fits on the display: 32000 of 50000
				// with limit 0.3 lands at 0.084.
				if(missileMaxRange < displayRange)
				{
					tMaxMissileRange.gameObject.SetActive(true);
					tMaxMissileRange.localPosition = new Vector3(0, -radarDisplayLimitY+(missileMaxRange / displayRange)*(radarDisplayLimitY*2), 0);
				}
				else
				{
					tMaxMissileRange.gameObject.SetActive(false);
				}
				
				// Same mapping for the minimum, e.g. 1000 of 50000 lands at -0.288.
				tMinMissileRange.localPosition = new Vector3(0, -radarDisplayLimitY+(missileMinRange / displayRange)*(radarDisplayLimitY*2), 0);
			}
        }
        else
        {
            // Without a lock the selector and scan bar are shown for picking a blip, and lock-only
            // symbols are hidden.
            blipAbovePlayerPrefab.SetActive(false);
			blipBelowPlayerPrefab.SetActive(false);

            tDot.gameObject.SetActive(false);
			if(tSelector) tSelector.gameObject.SetActive(true);
			if(tScanBar) tScanBar.gameObject.SetActive(true);
			if(tRadarCircle) tRadarCircle.gameObject.SetActive(false);
			if(tMaxMissileRange) tMaxMissileRange.gameObject.SetActive(false);
			if(tMinMissileRange) tMinMissileRange.gameObject.SetActive(false);
        }
    }
	
	void SlowUpdate(){
		if(lockTarget){
			// The distance bounds the line-of-sight ray, whose direction comes from the LookAt
			// done in Update.
			float dist = Vector3.Distance(lockTarget.position, tRef.position);
            if (!CanSeeTarget(lockTarget, dist))
            {
				lockTarget = null;
				BreakLock();
			}
		}
	}
	
	void PilotEjected(){
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so the camera can still be switched off
		// here.
		if(camRadar){
			camRadar.enabled = false;
		}
	}

    void TouchTap(string source)
    {
        switch (source)
        {
            case "tapRadarSelect":
                SelectBlip();
                break;
            case "tapRadarLock":
                LockTarget();
                break;
        }
    }

    public void LockTarget(){
        // While a lock is held a call only clears it, and only when isAllowToggleLock is set.
        if(lockTarget){
			if(isAllowToggleLock){
				lockTarget = null;
			}
            return;
        }

        // Only the first collider tagged RadarElement is used; the method returns on it whether or
        // not a lock results.
        Collider[] colliders = Physics.OverlapSphere(tSelector.position, selectorCollisionRadius);
        for(int i = 0; i < colliders.Length; i++)
        {
            if (colliders[i].tag == "RadarElement")
            {
				// OverlapSphere also reports colliders that merely touch the sphere, so this
				// requires the blip's centre itself to lie within the radius.
				if(Vector3.Distance(colliders[i].transform.position, tSelector.position) > selectorCollisionRadius)
				{
					return;
				}
				
				// blipList and targetList are filled in the same order, so a blip's index is its
				// target's; a blip left from an earlier sweep is no longer in blipList and gives
				// no lock.
				int blipObjIndex = blipList.IndexOf(colliders[i].gameObject);
				if(blipObjIndex >= 0)
				{
					lockTarget = (Transform)targetList[blipList.IndexOf(colliders[i].gameObject)];
				}
				else
				{
					lockTarget = null;
				}
                return;
            }
        }
    }
		
	void BreakLock(){
		if(flightEnv){
			flightEnv.BroadcastMessage("showText", "Break Lock!");
		}
	}

    void SelectBlip()
    {
        // With no blips the selector returns to the centre.
        if (blipList.Count == 0)
        {
            selectorTargetPos = Vector3.zero;
            return;
        }

        // Advances before reading and wraps past the end: with three blips, repeated presses give
        // 1, 2, 0, 1.
        blipIndex++;
        if (blipIndex > blipList.Count-1)
        {
            blipIndex = 0;
        }

        GameObject blipObj = (GameObject)blipList[blipIndex];
        // A blip already removed by TimedDestroy tests false, leaving the selector where it was.
        if (blipObj)
        {
            selectorTargetPos = blipObj.transform.localPosition;
        }
    }
	
    private void RadarUpdate()
    {
		simRadar.radarRange = displayRange;
		
		if(displayRange==0){
			targetList.Clear();
			lockTarget = null;
			return;
		}
			
        if (lockTarget)
        {	
			// Notifies once per new lock; while locked the method returns here, so no new blips
			// are drawn.
			if(!setTarget) {
				
				setTarget = true;
				
				//broadcast to fire missile system
				SendMessageUpwards("SetSemiActiveTarget", lockTarget);
				BroadcastMessage("SetSemiActiveTarget", lockTarget);
				if(missilePods)missilePods.BroadcastMessage("SetSemiActiveTarget", lockTarget, SendMessageOptions.DontRequireReceiver);
				
				foreach(GameObject go in missilePod_more){
					go.BroadcastMessage("SetSemiActiveTarget", lockTarget, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			return;
        }
		else{
			// The lock was lost since the last call, so the same missile systems are told once to
			// clear their target.
			if(setTarget) {
				setTarget = false;
				if(missilePods)missilePods.BroadcastMessage("ClearSemiActiveTarget", SendMessageOptions.DontRequireReceiver);
				foreach(GameObject go in missilePod_more){
					go.BroadcastMessage("ClearSemiActiveTarget", SendMessageOptions.DontRequireReceiver);
				}
				SendMessageUpwards("ClearSemiActiveTarget");
			}
		}
		
		//get contact list
        targetList = simRadar.targetList;
		
		// Boresight mode locks the first contact automatically; missile systems learn of it on the
		// next call through the branch above.
		if(isBoreSightMode && lockTarget==null && targetList.Count>0){
			lockTarget = (Transform)targetList[0];
			if(flightEnv){
				flightEnv.BroadcastMessage("showText", "Radar Locked!");
			}
		}		

		// Emptying the list leaves earlier blip objects in the scene until TimedDestroy removes
		// them after blipAppearTime.
		blipList.RemoveRange(0, blipList.Count);
        for(int i = 0; i < targetList.Count; i++)
        {
			Transform target = (Transform)targetList[i];

            blipY = -radarDisplayLimitY + (Vector3.Distance(target.position, t.position) / displayRange)*(radarDisplayLimitY*2);

            tRef.LookAt(target);

            temp = tRef.localEulerAngles.y;
            if (temp > 180) temp -= 360;
            targetYawAngle = temp;

            temp = tRef.localEulerAngles.x;
            if (temp > 180) temp -= 360;
            targetPitchAngle = temp;

            // Contacts use the plain half-width, unlike the lock dot, so one at half of maxYawFOV
            // reaches the edge; with maxYawFOV 60 and limit 0.3, yaw 15 gives -0.15.
            blipX = -(targetYawAngle / (simRadar.maxYawFOV / 2)) * (radarDisplayLimitX);
			GameObject blip;
            // Negative local pitch means the target is above in Unity's angle convention.
            if (targetPitchAngle < 0)
            {
                blip = (GameObject)Instantiate(blipAbovePlayerPrefab);
            }
            else
            {
                blip = (GameObject)Instantiate(blipBelowPlayerPrefab);
            }
			
			
			// BlipFading removes the collider one second after the blip spawns, so a blip can be
			// locked only during that first second.
			TimedDestroy timer = blip.AddComponent<TimedDestroy>();
			timer.timeOut = blipAppearTime;
			blip.AddComponent<BlipFading>();
			blip.name = "blip_"+i.ToString();
			// LockTarget's overlap search looks for this tag.
			blip.tag = "RadarElement";
			blip.transform.parent = tDisplayHousing;
			blip.transform.localEulerAngles = Vector3.zero;
			blip.transform.localScale = new Vector3(1, 1, 1);
			blip.transform.localPosition = new Vector3(blipX, blipY, 0);
			SphereCollider sphCollider = blip.AddComponent<SphereCollider>();
			sphCollider.isTrigger = true;
			// Copies of an inactive template start inactive, so they must be switched on.
			blip.SetActive(true);
			blipList.Add(blip);
        }
    }
	
	private bool CanSeeTarget(Transform myTarget, float dist)
	{
		// Casts along tRef's forward, which Update last aimed at the locked target; the ray runs
		// radarTerrainInterferenceDist past the target, so a blocking-layer hit just behind it
		// also counts as lost sight.
		Ray ray = new Ray(tRef.position, tRef.forward);
		if (Physics.Raycast(ray, dist + Global.radarTerrainInterferenceDist, simRadar.radarBlockLayer))
		{
			return false;
		}
		return true;
	}
	
}
