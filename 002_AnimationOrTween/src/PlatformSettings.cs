/*
 * Applies fixed platform defaults on Awake. It keeps the screen awake, caps the frame rate at 60,
 * sets the chat text size and marks the device as low-memory for Everyplay. It overwrites the
 * PlayerPrefs distance, texture, effect, fire-rate and camera-pan values on every launch, so saved
 * values under these keys are reset. It also turns off sun shadows and cloud rendering and turns
 * on fog.
 */
using UnityEngine;

public class PlatformSettings : MonoBehaviour {

	public Light sunLight;

    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        GlobalGraphics.chatTextSize = 16;

        Everyplay.SetLowMemoryDevice(true);
        // The view distances drop in steps from 15000 down to 250.
        PlayerPrefs.SetFloat(Utils.keyBackgroundMaxDistance, 15000.0f);
        PlayerPrefs.SetFloat(Utils.keyFarMaxDistance, 7500.0f);
        PlayerPrefs.SetFloat(Utils.keyMiddleMaxDistance, 2500.0f);
        PlayerPrefs.SetFloat(Utils.keyCloseMaxDistance, 1000.0f);
        PlayerPrefs.SetFloat(Utils.keyVeryCloseMaxDistance, 500.0f);
        PlayerPrefs.SetFloat(Utils.keySuperCloseMaxDistance, 265.0f);
        // These two keys are literal strings rather than Utils constants, so readers must use the
        // same literals.
        PlayerPrefs.SetFloat("keyUltraCloseMaxDistance", 250.0f);
        PlayerPrefs.SetFloat("keyTerrainDistance", 8000.0f);

        // Level 2 makes PartRenderingManager apply its half-resolution lists.
        PlayerPrefs.SetInt(Utils.keyTextureResolution, 2);

        // general
        PlayerPrefs.SetInt(Utils.keyDrawCloud, 1);	
        PlayerPrefs.SetInt(Utils.keyDrawBlobShadow, 1);			
        PlayerPrefs.SetInt(Utils.keyEnableHeadNod, 1);            
        PlayerPrefs.SetInt(Utils.keyDrawDust, 1);         
        // A factor of 1.0 leaves each MultipleGunShootManager fireRate unchanged.
        PlayerPrefs.SetFloat(Utils.keyFireRateSlowFactor, 1.0f);   
                   
        // for every terrain
        PlayerPrefs.SetFloat(Utils.keyTerrainLOD0MaxDistance, 10000);          
        PlayerPrefs.SetFloat(Utils.keyTerrainLOD1MaxDistance, 20000);        
        PlayerPrefs.SetFloat(Utils.keyTerrainLOD2MaxDistance, 60000);        
        PlayerPrefs.SetFloat(Utils.keyTerrainLOD3MaxDistance, 80000);        
        PlayerPrefs.SetFloat(Utils.keyCloudMaxDistance, 20000);  

        PlayerPrefs.SetFloat(Utils.keyThermalVisualDistance, 10000);	

        // pan cam
        PlayerPrefs.SetFloat(Utils.keyViewPanXSense, 5.0f);
        PlayerPrefs.SetFloat(Utils.keyViewPanYSense, -5.0f);
        PlayerPrefs.SetFloat(Utils.keyViewPanZoomSense, -0.003f);
        PlayerPrefs.SetFloat(Utils.keyViewDefaultFOV, 80.0f);
	
		sunLight.shadows = LightShadows.None;

        RenderSettings.fog = true;

        GlobalGraphics.isRenderCloud = 0;
    }
}
