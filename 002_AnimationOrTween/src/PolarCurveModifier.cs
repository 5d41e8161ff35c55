/*
 * Each frame, converts the aircraft's forward airspeed into a table position and writes linearly
 * interpolated lift and drag offsets back onto the aircraft, where every SimAirfoil adds them to
 * its coefficients.
 */
using UnityEngine;

public class PolarCurveModifier : MonoBehaviour 
{
	public SimAircraft aircraft;
	private float airSpeed;
	public float[] cl_offsets;
	public float[] cd_offsets;
	
	private void Update ()
	{
		// Multiplying by 3.6 turns m/s into km/h and dividing by 10 makes each array entry cover
		// 10 km/h; 50 m/s gives 180 km/h, which reads entry 18 exactly.
		airSpeed = aircraft.fwdAirspeed * 3.6f / 10f;
		aircraft.airfoils_cl_offset = getClOffset(airSpeed);
		aircraft.airfoils_cd_offset = getCdOffset(airSpeed);
	}
	

	
	private float lookUp(int index, float[] data)
	{
		// A negative index reads entry 0 and any index past the end reads 0, so offsets fade
		// toward zero beyond the last entry.
		if (index >= data.Length) return 0;
		if (index < 0) index = 0;
		if (data.Length == 0) return 0;
		return data[index];
	}

	private float getPoint(float speed, float[] data)
	{
		// Interpolates between entries ceil-1 and ceil; at 2.5, i0=2 and i1=3, so the result is
		// data[2] plus half of (data[3] - data[2]).
		float i0 = Mathf.CeilToInt(speed) - 1;
		float i1 = Mathf.CeilToInt(speed);
		float pV0 = lookUp((int)i0, data);
		float pV1 = lookUp((int)i1, data);
		
		float s = (pV1 - pV0);
		float s0 = pV0 - (s * i0);

		// key function for linear interpolation y = s * speed + s0
		return (s * speed) + s0;
	}
	
	private float getClOffset(float speed)
	{
		return getPoint(speed, cl_offsets);
	}

	private float getCdOffset(float speed)
	{
		return getPoint(speed, cd_offsets);
	}
}
