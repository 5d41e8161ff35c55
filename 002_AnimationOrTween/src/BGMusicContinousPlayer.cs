/*
 * Keeps a single background music player alive across scene loads and stops it while the scene
 * named main is loaded. Start keeps the first instance, makes it persistent and destroys any later
 * duplicate. Update saves the playback position to PlayerPrefs when stopping on main and restores
 * it when playback resumes in another scene.
 */
using UnityEngine;

public class BGMusicContinousPlayer : MonoBehaviour {
    public GameObject player;
    void Start() 
    {
        if (instance != null && instance != this) 
        {
            Destroy(this.gameObject);
            return;
        } else {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
    static BGMusicContinousPlayer instance = null;
    public static BGMusicContinousPlayer Instance
    {
        get { return instance; }
    }
    void Update()
    {
        if (Application.loadedLevelName == "main")
        {
            if (this.audio.isPlaying)
            {
                PlayerPrefs.SetFloat(Utils.BGMusicPosition, this.audio.time);
                this.audio.Stop();
            }
        }
        else if (!this.audio.isPlaying)
        {
            this.audio.Play();
            // The time is set after Play so playback resumes from the saved position; if nothing
            // is saved, GetFloat returns 0.
            this.audio.time = PlayerPrefs.GetFloat(Utils.BGMusicPosition);
        }
    }
}
