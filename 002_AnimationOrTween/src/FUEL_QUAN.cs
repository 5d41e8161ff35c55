/*
 * Shows fuel quantity on a rotating indicator. Every 0.1 s SlowUpdate works out the fuel mass,
 * scales it by convFactor and maps it through dataTable by piecewise-linear interpolation to a
 * target angle. FixedUpdate eases the shown angle toward that target and offsets the indicator's
 * starting rotation on the chosen axis.
 */
using UnityEngine;

public class FUEL_QUAN : MonoBehaviour 
{
	public float UnitPerDash = 100;
	public string RotateAxis = "Z";
	
	public SimFuelConsumption simFuelConsump;
	public GameObject objIndicator;
	
	public float convFactor = 2.2f;
	public bool isReverse = false;
	public float fuel_quantity = 0;
	public float fuel_quantity_kg = 0;

	public float[] dataTable;
	
	private Vector3 orgAngles;
	private float angle = 0f;
	private float targetAngle = 0f;
	private float updatePeriod = 0.1f;		//update period of angle
	private Transform t;
	//------------------------------------------

	void Start () 
	{
		t = objIndicator.transform;
		orgAngles = t.transform.localEulerAngles;
		
		InvokeRepeating("SlowUpdate", 0, updatePeriod);
	}
	
	void SlowUpdate ()		//stuff that changes only at human-perceivable speed
	{
		// currentIntFuel times fuelDensity is then multiplied by the difficulty's
		// fuelConsumptionScale, and the next line multiplies the result by convFactor before the
		// lookup.
		fuel_quantity_kg = simFuelConsump.currentIntFuel * simFuelConsump.fuelDensity * GlobalDifficulty.fuelConsumptionScale;
		fuel_quantity = fuel_quantity_kg* convFactor;
		targetAngle = getDataFromTable (fuel_quantity, dataTable);
	}

	void FixedUpdate () 	//animate indicator while maintaining readout accuracy
	{
		angle = Mathf.LerpAngle (angle, isReverse ? -targetAngle : targetAngle, Time.deltaTime);
		
		switch (RotateAxis)
		{
		case "X":
			t.localEulerAngles = new Vector3(orgAngles.x + angle, orgAngles.y, orgAngles.z);
			break;
		case "Y":
			t.localEulerAngles = new Vector3(orgAngles.x, orgAngles.y + angle, orgAngles.z);
			break;
		case "Z":
			t.localEulerAngles = new Vector3(orgAngles.x, orgAngles.y, orgAngles.z + angle);
			break;
		}
	}
	
	//------------------------------------------

	float getDataFromTable (float value, float[] data)
	{
		float temp = value / UnitPerDash;

		// s0 and s1 bracket temp. An exact multiple such as 3.0 gives 2 and 3, so the result is
		// exactly table[3].
		int s0 = Mathf.CeilToInt(temp) - 1;
		int s1 = Mathf.CeilToInt(temp);
		
		float d0 = lookUp (s0, data);
		float d1 = lookUp (s1, data);
		
		float i0 = d1 - d0;
		// i0 is the slope and i1 the intercept of the line through (s0, d0) and (s1, d1),
		// evaluated at temp.
		float i1 = d0 - i0*s0;
	
		return i0 * temp + i1;
	}
	
	float lookUp(int index, float[]  data)
	{
		if (index < 0)
		{
			index = 0;
		}
		if (index >= data.Length)
		{
			// Clamping makes inputs past either end read the first or last entry. An empty table
			// still leaves -1 here, and the read throws.
			index = data.Length - 1;
		}
		return data[index];
	}
}
