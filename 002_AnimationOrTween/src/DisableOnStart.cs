/*
 * Deactivates its object once, in Awake or in Start depending on useAwake. Each callback does
 * nothing if the object is already inactive.
 */
using UnityEngine;

public class DisableOnStart : MonoBehaviour {
	public bool useAwake = false;

    void Awake()
    {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
        if (useAwake)
        {
            gameObject.SetActive(false);
        }
    }
    
	void Start () {
        if (!this.gameObject.activeSelf)
        {
            return;
        }
	    if(!useAwake)
		{
            gameObject.SetActive(false);
		}
	}
	
}
