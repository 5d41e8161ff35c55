/*
 * Holds two object lists set in the inspector; Start does nothing with them.
 */
using UnityEngine;

public class PlatformSpecificPartRenderManager : MonoBehaviour
{

    public GameObject[] partsToDisable;
    public GameObject[] partsToEnable;

    void Start()
    {

    }
    
}
