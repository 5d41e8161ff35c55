/*
 * Initializes the native everyplay plugin on Awake, then signals it with the EPSR event code
 * before every render of this camera.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class EveryplayHudCamera : MonoBehaviour
{
    protected const int EPSR = 0x45505352;
    
    [DllImport("everyplay")]
    private static extern void EveryplayUnityPluginInterfaceInitialize();
    
    void Awake()
    {
        EveryplayUnityPluginInterfaceInitialize();
    }
        
    void OnPreRender()
    {
        GL.IssuePluginEvent (EPSR);
    }
}
