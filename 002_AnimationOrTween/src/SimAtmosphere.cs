/*
 * Each physics step derives temperature, pressure and air density from aircraft altitude, linearly
 * lapsing temperature; SimAirfoil reads density.
 */
using UnityEngine;

public class SimAtmosphere : MonoBehaviour 
{
	public SimAircraft aircraft;
	
	float altitude;
	public float temperature;
	public float pressure;
	public float density;
	
	void FixedUpdate () 
	{
		altitude = aircraft.altitude;
		
		// get temperature
		temperature = 288.15f - 0.0065f * altitude;
		
		// get pressure
		float _cTemp = 1f - (0.0065f * altitude / 288.15f);
		// At altitude 0 this gives 101325 Pa, and with 288.15 K a density near 1.224.
		pressure = 101325f * Mathf.Pow(_cTemp, 5.25f);
		
		// get air density
		density = 0.00348f * pressure / temperature;
	}
}
