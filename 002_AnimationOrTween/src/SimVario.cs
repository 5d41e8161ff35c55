/*
 * Simulates a variometer. Each physics step it derives a rate from altitude change plus an energy
 * term from airspeed change, then smooths it and clamps it to plus or minus maxSpeed. That value
 * drives the audio pitch, the beep pattern and the needle angle. Lift beeps by toggling the
 * volume, sink below varioMinSink gives a steady tone, and anything in between is silent.
 */
using UnityEngine;

public class SimVario : MonoBehaviour {
	
    public Rigidbody myRigid;
    public SimAircraft aircraft;
    public float varioMaxVolume = 0.75f;

    public float maxAngle = 120;
    public float maxSpeed = 5.14444f;
    public string RotateAxis = "Y";
    public float minAngle = 0;
    public bool isReverse;
    public float varioPitchSense = 0.2f;
    public float varioPitchOffset = 1.3f;

    public float varioFreqSense = 0.05f;
    public float varioSmooth = 2;
    public float varioTE_comp = 3;
    public float varioMinSink = -1;

    public Transform indicator;

    private float altitude;
    private float prevAlt = 0;
    private float prevAlt2 = 0;
    private float prevSpd = 0;
    private float varioValue;
    
    private Vector2 prevPos;
    public float glideRatio;
    private float counter;
    private float max_counter;

    private float fwdAirspeed;
    public float varioMinLift;
	
	// Use this for initialization
	void Start () {
	   // Seeding prevAlt keeps the first step from reading the whole altitude as a climb.
	   altitude = aircraft.altitude;
	   prevAlt = altitude;
       audio.Play();
	}
	
	/// <summary>
	/// Computes the glide ratio as horizontal distance over altitude lost since the previous call,
	/// so 900 units covered while losing 30 gives 30. FixedUpdate also writes glideRatio every
	/// step.
	/// </summary>
	void UpdateOneSecond () {
        float currAlt = aircraft.altitude;
        Vector2 currPos = new Vector2(myRigid.transform.position.x ,myRigid.transform.position.z);
        float distmoved = Vector2.Distance(currPos, prevPos);
        float deltaAlt = prevAlt2 -  currAlt;
		Debug.Log(deltaAlt);
        glideRatio = distmoved / deltaAlt;
        
        prevPos = currPos;
        prevAlt2 = currAlt;
    }

   



    void FixedUpdate()
    {
        fwdAirspeed = aircraft.fwdAirspeed;
        altitude = aircraft.altitude;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so these are per-second
        // rates.
        float vRate = (altitude - prevAlt) / Time.deltaTime;
        // Speed gained counts as climb, scaled by varioTE_comp, so in a pull-up the height gained
        // is partly offset by the speed lost.
        float aHM = ((fwdAirspeed - prevSpd) / Time.deltaTime) * varioTE_comp;
        varioValue = Mathf.Lerp(varioValue, vRate + aHM, Time.deltaTime * varioSmooth);
        glideRatio = -fwdAirspeed / varioValue;

        // The clamp comes after glideRatio is computed, so glideRatio uses the unclamped value.
        varioValue = Mathf.Min(maxSpeed, varioValue);
        varioValue = Mathf.Max(-maxSpeed, varioValue);
        // A reading of 2 gives a pitch of 0.2 × 2 + 1.3 = 1.7.
        audio.pitch = (varioValue) * varioPitchSense + varioPitchOffset;

        prevSpd = fwdAirspeed;
        prevAlt = altitude;
        
        


        if (varioValue >= varioMinLift && varioValue > 0)
        {

            // Beep period falls as lift grows, e.g. 2 m/s with 0.05 gives a toggle every 10
            // physics steps; only lift above zero beeps, so this never divides by zero.
            max_counter = 1 / (varioValue * varioFreqSense);
            counter++;
            if (counter > max_counter)
            {
                // Each toggle flips between silence and varioMaxVolume, which produces the on/off
                // beeps.
                if (audio.volume != 0)
                {
                    audio.volume = 0;

                }
                else
                {
                    audio.volume = varioMaxVolume;
                }
                counter = 0;
            }
        }
        else if (varioValue < varioMinSink)
        {
            audio.volume = varioMaxVolume;
        }
        else 
        {
            audio.volume = 0;
        }
		// A reading of half maxSpeed gives half of maxAngle plus minAngle, which is 60 degrees
		// with the defaults.
		float angle = maxAngle*(varioValue/maxSpeed)+minAngle;
		// An over-limit angle is held at maxAngle on its own side.
		if(Mathf.Abs(angle) > maxAngle)
			angle = angle > 0 ? maxAngle : -maxAngle;
		
		if(isReverse)
			angle =-angle;
		
		switch(RotateAxis){
				case "X":
					indicator.localEulerAngles = new Vector3(angle,0,0);
					break;
				case "Y":
					indicator.localEulerAngles = new Vector3(0,angle,0);
					break;
				case "Z":
					indicator.localEulerAngles = new Vector3(0,0,angle);
					break;
			}
		
    }
}
