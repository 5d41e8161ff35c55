/*
 * Shows timed captions, drawn as outlined text across the top 30% of the screen. showText shows
 * one string for delayFactor ticks per character, and SlowUpdate counts those ticks every 0.02 s.
 * showTexts queues strings that play back to back. Each string can be paired, at the same index,
 * with a full-screen texture given through showGUIs. Pausing hides the current caption.
 */
using UnityEngine;

public class NaviText : MonoBehaviour
{
    public GUIStyle guiStyle;
    float delayTime;
    int counter;


    public float delayFactor = 50f;

    public bool isDisplaying;

    /// <summary>
    /// Queue set by showTexts; the next entry starts only after the current caption ends.
    /// </summary>
    string[] multi_texts; // texts displayed in multi-frames
    int multi_text_counter;


    string textToDisplay;

    Rect viewPort = new Rect (0.0f, 0.0f, 1.0f, 0.3f);

    bool isPaused;


    public void Start()
    {
        InvokeRepeating("SlowUpdate", 0f, 0.02f);
    }
    

    public void GamePause()
    {
        isPaused = true;
    }

    public void GameResume()
    {
        isPaused = false;
    }

    public void disableTextures()
    {
        isEnabledTextures = false;
    }

    bool isEnabledTextures = false;
    Texture[] multi_textures;
    Texture textureToDisplay;

    public void showGUIs(Texture[] textures)
    {
        multi_textures = textures;
        isEnabledTextures = true;
    }

    public float totalTime;
    
    public void showTexts(string[] texts)
    {
        multi_texts = texts;
        multi_text_counter = 0;

        int character_count = 0;
        foreach (string txt in texts)
        {
            character_count += txt.Length;
        }

        // then calculate the total time
        totalTime = character_count * delayFactor * Time.fixedDeltaTime;
    }

    public void showText(string text)
    {
        counter = 0;
        
        // For example, "Hello" gives 5 × 50 = 250 ticks, about 5 s at 0.02 s per tick.
        delayTime = delayFactor * text.Length;
        
        textToDisplay = text;
        isDisplaying = true;
        
        if (audio)
        {
            audio.Play();
        }
    }

    void SlowUpdate()
    {
        if (!isPaused)
        {
            if (isDisplaying)
            {
                counter++;
                if (counter > delayTime)
                {
                    isDisplaying = false;
                    counter = 0;
                }
            }

            if (multi_texts != null)
            {
                // The queue is dropped one tick after its last entry starts; that caption keeps
                // showing until its own timer runs out.
                if (multi_text_counter >= multi_texts.Length)
                {
                    multi_texts = null;
                    multi_text_counter = 0;
                    return;
                }

                if (!isDisplaying)
                {
                    showText(multi_texts[multi_text_counter]);

					// multi_textures is read at the same index, so it needs at least as many
					// entries as the text queue.
					if(isEnabledTextures)
						textureToDisplay = multi_textures[multi_text_counter];

                    multi_text_counter++;
                }
            }
        }
        else
        {
            // The caption cut off by a pause is not shown again; after resuming, the queue moves
            // on to its next entry.
            isDisplaying = false;
        }

    }

    void OnGUI()
    {
        if (AudioListener.pause)
            return;

        if (isDisplaying)
        {
            // This turns the normalized viewport into pixels: on a 1920×1080 screen it gives (0,
            // 0, 1920, 324).
            Rect viewport = new Rect(Screen.width * viewPort.x, Screen.height * viewPort.y, Screen.width * viewPort.width , Screen.height * viewPort.height);

            Utils.DrawOutline(viewport, textToDisplay, guiStyle, Color.black, Color.yellow);

			if(isEnabledTextures)
			{
	           	if (multi_textures != null) 
	            {
		           	if (textureToDisplay != null) {
						// The texture is drawn after the text, so it covers the whole screen on
						// top of it.
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureToDisplay);

		            }
	            }
			}
        }
    }

}
