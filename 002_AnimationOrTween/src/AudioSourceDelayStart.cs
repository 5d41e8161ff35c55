/*
 * Mutes this object's audio in Awake and unmutes it delayMuteTime seconds after Start, five by
 * default.
 */
using UnityEngine;

public class AudioSourceDelayStart : MonoBehaviour {
    public float delayMuteTime = 5;

    void Awake()
    {
        audio.mute = true;
    }

	void Start () {
        Invoke("SlowStart", delayMuteTime);
	}

    void SlowStart()
    {
        audio.mute = false;
    }
}
