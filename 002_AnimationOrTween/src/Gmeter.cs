/*
 * Derives G load from how far tweight sits below its parent's origin. Every 0.05 s it smooths and
 * clamps that value, publishes it to GlobalGameSession.gLoad and turns the needle. The weight
 * stays inactive for the first 5 s after Awake, the load reads 0 once PilotEjected runs, and
 * Update shakes the main camera while g exceeds 1.
 */
using UnityEngine;

public class Gmeter : MonoBehaviour 
{
	//-----------------------------------------------
	public Transform	tweight;
	public float		GLoad;
	public Transform	tNeedle;
	public float		maxAngle = 228.855f;
	public float		maxG = 5f;
	public float		minG = -2f;
	public float		g;
	public bool			act = true;
	public string		pivot = "Z";
	public bool			isReverse = false;		//keep this public!!

	private float 		angle = 0f;

	//-----------------------------------------------
	void Awake()
	{
		tweight.gameObject.SetActive(false);

		Invoke("EnableWeight", 5f);
	}

	void EnableWeight()
	{
		tweight.gameObject.SetActive(true);
	}

	void Start () 
	{
		InvokeRepeating("SlowUpdate", 0.05f, 0.05f);

	}

	void PilotEjected()
	{
		act = false;
	}

	void SlowUpdate() 
	{
		if (!act)
		{
			GlobalGameSession.gLoad = 0;
			return;
		}
		
		GLoad = -tweight.localPosition.y;

		g = Mathf.Lerp (g, GLoad, Time.deltaTime);
		g = Mathf.Min (g, maxG);
		g = Mathf.Max (g, minG);
		
		GlobalGameSession.gLoad = g;

		if( tNeedle )
		{
			// At maxG of 5 the needle reaches maxAngle, while -2 g gives about -91.5 degrees.
			angle = g/maxG*maxAngle;
			if (isReverse == true)
			{
				angle = -angle;
			}
			
			switch(pivot)
			{
			case "Z":
				tNeedle.localEulerAngles = new Vector3(0,0, angle);
				break;
			case "Y":
				tNeedle.localEulerAngles = new Vector3(0,angle, 0);		
				break;
			case "X":
				tNeedle.localEulerAngles = new Vector3(angle,0, 0);		
				break;
			}
		}
	}

	void Update()
	{
		if (g>1f && act)
		{
			// The shake grows with g: 3 g sends 0.0012.
			Camera.main.BroadcastMessage ("ShakeCameraInOneSecond", Mathf.Abs (g)*0.0004f, SendMessageOptions.DontRequireReceiver);
		}
	}
}
