/*
 * Shows fuel flow on a rotating indicator. Every 0.1 s SlowUpdate scales the flow rate by
 * convFactor and maps it through dataTable to a target angle. FixedUpdate then eases the shown
 * angle toward that target and adds it to the indicator's starting rotation on the chosen axis.
 */
using UnityEngine;

public class FUEL_FLOW : MonoBehaviour 
{
	public float UnitPerDash = 100;
	public string RotateAxis = "Z";

	public SimFuelConsumption simFuelConsump;
	public GameObject objIndicator;

	public float convFactor = 1f;
	public bool isReverse = false;
	public float fflow = 0;
	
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
		fflow = simFuelConsump.flowRate_kg_per_hour * convFactor;
		targetAngle = getDataFromTable (fflow, dataTable);
	}

	void FixedUpdate () 	//animate indicator while maintaining readout accuracy
	{
		// Lerping by deltaTime on each physics step closes only a small part of the gap, which
		// smooths the 0.1 s jumps in targetAngle.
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

	float getDataFromTable(float value, float[] data)
	{
		float i0, i1;
		float d0, d1, s0, s1;

		// dataTable[k] is the angle at k*UnitPerDash. For example, 250 at 100 per dash gives temp
		// 2.5 and the midpoint of table[2] and table[3]. Inputs outside the table read flat at its
		// first or last entry.
		float temp = value/UnitPerDash;

		s0 = Mathf.CeilToInt(temp) - 1;
		s1 = Mathf.CeilToInt(temp);

		d0 = lookUp ((int)s0, data);
		d1 = lookUp ((int)s1, data);

		i0 = d1 - d0;
		i1 = d0 - i0*s0;

		return i0* temp + i1;
	}
	
	float lookUp(int index, float[]  data)
	{
		if (index < 0)
		{
			index = 0;
		}
		if (index >= data.Length)
		{
			index = data.Length - 1;
		}
		
		return data[index];
	}
}
