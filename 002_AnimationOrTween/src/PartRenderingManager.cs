/*
 * One second after Start, reads the texture-resolution setting. For levels 1 to 3, it destroys
 * that level's disable list and activates its enable list. Any other value, including 0 from an
 * unset key, leaves every object as it is.
 */
using UnityEngine;

public class PartRenderingManager : MonoBehaviour {

    public GameObject[] PartsToDisable_FullRes;
    public GameObject[] PartsToDisable_HalfRes;
    public GameObject[] PartsToDisable_QuatRes;
    
    public GameObject[] PartsToEnable_FullRes;
    public GameObject[] PartsToEnable_HalfRes;
    public GameObject[] PartsToEnable_QuatRes;

	// Use this for initialization
	void Start ()
    {
        // Runs once, one second after Start, not on the first frame.
        Invoke("Once", 1.0f);
	}

    void Once()
    {
        int textureResolution = PlayerPrefs.GetInt(Utils.keyTextureResolution);

        
        // PlatformSettings writes 2, so on that platform the half-resolution lists apply.
        switch (textureResolution)
        {
            case 1: // full res.
                {
                    foreach (GameObject p in PartsToDisable_FullRes)
                    {
                        // Destroy is permanent, so changing the setting later cannot bring these
                        // objects back without reloading them.
                        Destroy(p);
                    }

                    foreach (GameObject p in PartsToEnable_FullRes)
                    {
                        // The enable lists are only ever activated, never deactivated, so their
                        // objects should start inactive.
                        p.SetActive(true);
                    }
                }
                break;

            case 2: // half res.
                {
                    foreach (GameObject p in PartsToDisable_HalfRes)
                    {
                        Destroy(p);
                    }

                    foreach (GameObject p in PartsToEnable_HalfRes)
                    {
                        p.SetActive(true);
                    }
                }
                break;

            case 3: // quat res
                {
                    foreach (GameObject p in PartsToDisable_QuatRes)
                    {
                        Destroy(p);
                    }

                    foreach (GameObject p in PartsToEnable_QuatRes)
                    {
                        p.SetActive(true);
                    }
                }
                break;
        }
        
    }

}
