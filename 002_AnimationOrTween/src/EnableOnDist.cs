/*
 * Hides the target in Awake. 0.1 seconds after Start it shows it again, but only if both the
 * global distribution and the game mode match the configured values.
 */
using UnityEngine;

public class EnableOnDist : MonoBehaviour {
    public GlobalDist.GameDistribution distribution;
    public GameObject targetObject;
    public Global.GameMode gameMode = Global.GameMode.FULL;
    void Awake()
    {
        targetObject.SetActive(false);
    }

	void Start () {
        Invoke("LateStart", 0.1f);
	}

    void LateStart()
    {
        if (GlobalDist.gameDist == distribution && this.gameMode == Global.gameMode)
        {
            targetObject.SetActive(true);
        }
    }
}
