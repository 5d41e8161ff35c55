/*
 * Activates the target object delayTime seconds after Start, five by default.
 */
using UnityEngine;

public class DelayEnable : MonoBehaviour {
    public GameObject targetGO;
    public float delayTime = 5;

	void Start () {
        Invoke("SlowStart", delayTime);
	}

    void SlowStart()
    {
        targetGO.SetActive(true);
    }
}
