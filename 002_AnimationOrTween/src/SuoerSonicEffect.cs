/*
 * Plays this object's sound and asks the main camera to shake once each time forward airspeed
 * rises to the threshold or above. The isSuperSonic flag resets only after the speed falls below
 * the threshold again, so hovering at the threshold does not repeat the effect.
 */
using UnityEngine;

public class SuoerSonicEffect : MonoBehaviour {

    public SimAircraft aircraft;

    private float aircraftSpeed;
    public bool isSuperSonic;
    private float superSonicSpeed = 343;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // The aircraft reference must be assigned, as it is read every frame with no null check.
        aircraftSpeed = aircraft.fwdAirspeed;


        if (aircraftSpeed >= superSonicSpeed && !isSuperSonic)
        {
            isSuperSonic = true;
            audio.Play();
            Camera.main.BroadcastMessage("ShakeCamera", 5f);
            
        }


        if (aircraftSpeed < superSonicSpeed)
        {
            isSuperSonic = false;
        }
      
	}
}
