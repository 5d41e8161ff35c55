/*
 * Drives a fuel quantity needle. Every half second SlowUpdate turns the simulated total fuel into
 * an angle, eases the needle toward it on one local axis, and copies its world rotation to an
 * optional second needle. Start hides the txtFuel readout when GlobalNetwork.isNoFuelDisplay is
 * set, and OnDestroy shows it again.
 */
using UnityEngine;

public class FUEL : MonoBehaviour
{
	//-----------------------------------------
	public SimFuelConsumption	fuelCons;
	public Transform			tNeedle;
	public Transform			tNeedle1;
	public float				maxFuel_lbs = 7000;
	public float				maxAngle = 320f;
	public string				pivot = "Z";
	public float				conversionFactor = 2.2f;		//! kg * 2.2 = lbs
	public bool					isReverse = false;

	public int numTank = 1;

	private float angle;
	private GameObject fuelDisplay;
	
	//-----------------------------------------

	void Start()
	{
		InvokeRepeating("SlowUpdate", 0f,0.5f);
		fuelDisplay = GameObject.Find ("txtFuel");
		
		if(fuelDisplay)
		{
			if (GlobalNetwork.isNoFuelDisplay)
			{
				fuelDisplay.SetActive(false);
			}
			else
			{
				fuelDisplay.SetActive(true);
			}
		}
	}
	
	void OnDestroy()
	{
		if(fuelDisplay)
		{
			fuelDisplay.SetActive(true);	//re-enable fuel readout on display
		}
	}
	//-----------------------------------------
	
	void SlowUpdate()		//stuff that changes only at human-perceivable speed
	{
		// Example: 1000 fuel, factor 2.2 and one tank give 2200 / 7000 * 320, about 100.6 degrees.
		// Only the top of the range is clamped.
		angle = fuelCons.totalFuel * conversionFactor / numTank / maxFuel_lbs * maxAngle;
		
		if(angle > maxAngle)
			angle = maxAngle;
		
		if( isReverse )
			angle = -angle;
		
		switch(pivot)
		{
		case "X":
			// A lerp by deltaTime*5 covers only part of the gap on each call, so the needle
			// settles over several ticks. Any pivot string other than X, Y or Z leaves it still.
			tNeedle.localEulerAngles = new Vector3(Mathf.LerpAngle(tNeedle.localEulerAngles.x, angle, Time.deltaTime * 5f), tNeedle.localEulerAngles.y, tNeedle.localEulerAngles.z);
			break;
		case "Y":
			tNeedle.localEulerAngles = new Vector3(tNeedle.localEulerAngles.x, Mathf.LerpAngle(tNeedle.localEulerAngles.y, angle, Time.deltaTime * 5f), tNeedle.localEulerAngles.z);
			break;
		case "Z":
			tNeedle.localEulerAngles = new Vector3(tNeedle.localEulerAngles.x, tNeedle.localEulerAngles.y, Mathf.LerpAngle(tNeedle.localEulerAngles.z, angle, Time.deltaTime * 5f));
			break;
		}
		
		if( tNeedle1 )
		{
			tNeedle1.rotation = tNeedle.rotation;
		}
	}

	//-----------------------------------------
}
