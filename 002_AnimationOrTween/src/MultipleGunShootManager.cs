/*
 * Fires a group of weapon objects under a shared ammo count and a tick-based cooldown, and reports
 * the remaining ammo upward. SlowUpdate raises rateCounter every 0.02 s until it reaches fireRate.
 * Trigger and TriggerCannon fire only once the counter has reached fireRate, and they reset it to
 * zero. They fire either one weapon in rotation or every weapon in turn. Continuous sound is a
 * looping clip that is muted and unmuted rather than restarted.
 */
using UnityEngine;
using System.Collections;

public class MultipleGunShootManager : MonoBehaviour 
{
    public float delayTime = 0.5f;
    public int repeat = 1;
    public GameObject[] Weapons;
    public int fullLoad = 19;
    public int count = 19;
    public string weaponDesc;
    public float fireRate = 50f; //Lower number is faster ratio
    public bool alternateWeapon;
    public bool continous_sound;
    /// <summary>
    /// Cooldown ticks; with fireRate 50 a trigger can pass after 50 × 0.02 s = 1 s.
    /// </summary>
    private int rateCounter;
    private float fireRateSlowFactor;

    int weaponIndex;
    
    public bool isAI = false;

    void SetAIAircraft()
    {
        isAI = true;
    }

    // Use this for initialization
    void Start()
    {
        // this feature allows one sound to loops when weapon is being fired
        if (audio != null && continous_sound)
        {
	        // The clip starts at once but muted, so PlaySoundEffect and StopSoundEffect only
	        // toggle mute and the loop never restarts from the beginning.
	        audio.loop = true;
            audio.mute = true;
            audio.Play();
        }

        // this slow down the fire rate
        fireRateSlowFactor = PlayerPrefs.GetFloat(Utils.keyFireRateSlowFactor);
        // An unset key reads as 0, which makes fireRate 0 so every trigger passes the check;
        // PlatformSettings writes 1.0, which leaves 50 unchanged.
        fireRate = fireRate * fireRateSlowFactor;

        // This overrides any count set in the inspector, so each object starts with a full load.
        count = fullLoad;
        InvokeRepeating("SlowUpdate", 0.02f, 0.02f);
    }

	void Update () 
    {
        if (audio == null)
            return;

        if (GlobalInput.isCanopyOpen)
        {
            audio.volume = 1.0f;
        }
        else if (Camera.main.gameObject.layer == 10)
        {
            // When the main camera is on layer 10, the volume follows soundInsideDuct scaled by 5.
            audio.volume = GlobalInput.soundInsideDuct * 5.0f;
        }
        else 
        {
            audio.volume = 1.0f;
        }
   
	}

    void PlaySoundEffect()
    {
        if (audio != null)
        {
            if (continous_sound)
            {
                audio.mute = false;
            }
            else
            {
                audio.Play();
            }
        }
    }

    void StopSoundEffect()
    {
        if (audio != null && continous_sound)
        {
            audio.mute = true;
        }
    }

    //Run when fire is trigerred
    IEnumerator Trigger()
    {
        // A trigger that arrives before the cooldown ends does nothing at all, including playing
        // no sound.
        if (rateCounter >= fireRate)
        {
            rateCounter = 0;

            if (count > 0)
            {
                PlaySoundEffect();
            }

            if (alternateWeapon)
            {
                if (count > 0)
                {
                    // In alternate mode, one weapon fires per trigger, and only while ammo
                    // remains.
                    Weapons[weaponIndex].BroadcastMessage("Fire");
                }
                // Rotation wraps: with 3 weapons, index 2 becomes 3, which resets to 0.
                weaponIndex++;
                if (weaponIndex >= Weapons.Length)
                {
                    weaponIndex = 0;
                }
                SubtractAmmo();
                // SubtractAmmo runs even when nothing fired, so the count is clamped back to 0
                // before it is reported.
                if (count < 0)
                {
                    count = 0;
                }
                ReplyWithDesc();
            }
            else
            {
                // Each round fires every weapon once with delayTime between shots. The break only
                // leaves the inner loop, so later rounds still run and report. Example: repeat 2,
                // 3 weapons and count 4 give 3 shots, then 1 shot, then stop.
                for (int i = 0; i < repeat; i++)
                {
                    foreach (GameObject wp in Weapons)
                    {
                        if (count <= 0)
                        {
                            break;
                        }

                        wp.BroadcastMessage("Fire");
                        SubtractAmmo();
                        yield return new WaitForSeconds(delayTime);
                    }
                    ReplyWithDesc();
                }
            }
        }
    }

    IEnumerator TriggerCannon()
    {
        if (rateCounter >= fireRate)
        {
            rateCounter = 0;

            if (count > 0)
            {
                PlaySoundEffect();
            }

            if (alternateWeapon)
            {
                if (count > 0)
                {
                    Weapons[weaponIndex].BroadcastMessage("Fire");
                }
                weaponIndex++;
                if (weaponIndex >= Weapons.Length)
                {
                    weaponIndex = 0;
                }
                SubtractAmmo();
            }
            else
            {
                for (int i = 0; i < repeat; i++)
                {
                    foreach (GameObject wp in Weapons)
                    {
                        if (count <= 0)
                        {
                            break;
                        }

                        wp.BroadcastMessage("Fire");

                        SubtractAmmo();
                        yield return new WaitForSeconds(delayTime);
                    }
                }
            }
        }

        // Whether or not a shot was fired, the continuous sound is muted one second after each
        // call.
        yield return new WaitForSeconds(1.0f);
        StopSoundEffect();
    }

    void SubtractAmmo()
    {
        // AI aircraft and either unlimited flag leave the count unchanged.
        if (!GlobalNetwork.isUnlimitedAmmo && !GlobalNetwork.isUnlimitedCannon && !isAI)
        {
            count--;
        }
    }


    void ReplyWithDesc()
    {
        if (!GlobalNetwork.isUnlimitedAmmo && !GlobalNetwork.isUnlimitedCannon)
        {
            // For example, weaponDesc "AAM" with count 18 sends "AAM x 18".
            SendMessageUpwards("UpdateDesc", weaponDesc + " x " + count);
        }
        else
        {
            SendMessageUpwards("UpdateDesc", weaponDesc);
        }
    }

    void SlowUpdate()
    {
        if (rateCounter < fireRate)
        {
            rateCounter++;
        }
    }

    void ReLoad()
    {
        count = fullLoad;
    }

    void NetworkFire()
    {
        if (count > 0)
        {
            // The message is forwarded upward only while ammo remains; the cannon variant below
            // tolerates having no receiver.
            SendMessageUpwards("FireWeapon");
        }
    }

    void NetworkFireCannon()
    {
        if (count > 0)
        {
            SendMessageUpwards("FireWeaponCannon", SendMessageOptions.DontRequireReceiver);
        }
    }

    //end of class
}
