/*
 * Computes one lifting surface's aerodynamic force each physics step and applies it at the
 * surface's position to the aircraft's Rigidbody. Angle of attack comes from the aircraft's
 * airspeed in the surface's frame, minus control and trim angles. Lift and drag coefficients come
 * from Cl and Cd tables interpolated by angle, plus flap, spoiler, aircraft offset, ground effect
 * and tab terms. Nothing runs until both setCl and setCd have supplied arrays.
 */
using UnityEngine;

public class SimAirfoil : MonoBehaviour 
{
	public SimAircraft aircraft;
	public SimAtmosphere atmosphere;
	
	public float wingArea = 0.805f;
	public float easyLiftFactor = 1;
	
	// flaps stuff
	public float flap_constant;
	public float spoiler_constant;
	
	// alpha angle
	public float alpha_trim;
	public float alpha_control;
	public float alpha;
	
	// control surface deflection
	public float controlTab;
	
	Transform t;
	public float fwdFuseAir;
	public float fwdWingAir;
	public float upWingAir;
	Vector3 vFuseAir;
	Vector3 vWingAir;
	
	Rigidbody rigid;
	
	public float lift;
	public float drag;
	
	Vector3 liftVector;
	Vector3 dragVector;
	
	float cl;
	float cd;
	
	public bool reverseLiftVector = false;
	public bool noNegativeLift = false;
	 
	// ground effect
	public bool isEnableGroundEffect = true;
	public float GroundEffectFactor = 0.001f;
	public float groundEffect;

	private float maxAlpha = 22f;

	float[] Cd;
	float[] Cl;
	
	void Start () 
	{
		t = transform;
		rigid = aircraft.myRigid;
	}
	
	void FixedUpdate () 
	{
		if (Cl != null && Cd != null) RunSim();
	}
	
	private void RunSim()
	{
		vFuseAir = aircraft.vFuseAirSpeed;
		vWingAir = t.InverseTransformDirection(vFuseAir);
		
		// Yaw rate times lateral offset makes the outer wing in a turn see more forward air;
		// negative results are floored at 0.
		fwdWingAir = vWingAir.z + (t.InverseTransformDirection(rigid.angularVelocity).y * -t.localPosition.x * 1);
		if (fwdWingAir < 0) fwdWingAir = 0;
		upWingAir = vWingAir.y;
		
		// With up -2 and forward 50 m/s, atan2 gives about -2.29°, negated to about 2.29° before
		// control and trim are subtracted.
		alpha = -Mathf.Atan2(upWingAir, fwdWingAir) * Mathf.Rad2Deg - (alpha_control + alpha_trim);
		
		// Only applied between 0 and 10 m above terrain; factor 0 is excluded to avoid dividing by
		// zero. At 0.5, 0.001 and 60 m/s the term is 0.12.
		if (aircraft.surfaceFactor != 0 && aircraft.surfaceFactor != 1 && isEnableGroundEffect)
		{
			groundEffect = (1f / aircraft.surfaceFactor) * GroundEffectFactor * fwdWingAir;
		}
		else
		{
			groundEffect = 0;
		}
		
		cl = getCl(alpha) + flap_constant - spoiler_constant * 0.15f + 
			aircraft.airfoils_cl_offset + groundEffect - controlTab;
		
		// Lift uses only forward air through the surface squared, while drag below uses the full
		// airspeed squared.
		lift = 0.5f * cl * atmosphere.density * fwdWingAir * fwdWingAir * wingArea * easyLiftFactor;
		if (noNegativeLift && lift < 0) lift = 0;
		
		// The cross product of airflow and the surface's right axis gives a direction
		// perpendicular to both.
		liftVector = Vector3.Cross(vFuseAir, t.right).normalized * lift;
		if (reverseLiftVector) liftVector = -liftVector;
		
		// drag
		cd = getCd(alpha) + Mathf.Abs(flap_constant) + spoiler_constant * 1f +
			aircraft.airfoils_cd_offset;
		
		drag = 0.5f * cd * atmosphere.density * vFuseAir.sqrMagnitude * wingArea ;
		// When lift was clipped to zero, drag is dropped too.
		if (noNegativeLift && lift == 0) drag = 0;
		
		dragVector = (-vFuseAir).normalized * drag;
		
		// add force
		rigid.AddForceAtPosition(liftVector + dragVector, t.position);
	}
	
	private float lookUp(int index, float[] data)
	{
		// The 23 shift maps angle -23 to entry 0; with alpha clamped to ±22, indices span 0 to 45,
		// so tables need at least 46 entries.
		return data[index + 23];
	}
	
	private float getPoint(float alpha, float[] data)
	{
		// Alpha 3.4 interpolates between angles 3 and 4, stored at entries 26 and 27.
		float i0 = Mathf.CeilToInt(alpha) - 1;
		float i1 = Mathf.CeilToInt(alpha);
		float pA0 = lookUp((int)i0, data);
		float pA1 = lookUp((int)i1, data);
		
		float s = (pA1 - pA0);
		float s0 = pA0 - (s * i0);

		// key function for linear interpolation y = s * alpha + s0
		return (s * alpha) + s0;
	}

	public void setCd(float[] cd)
	{
		// Array assignment keeps the caller's array, so later edits to it change this surface's
		// coefficients.
		Cd = cd;
	}

	public void setCl(float[] cl)
	{
		Cl = cl;
	}

	public void setEasyLiftFactor(float f)
	{
		easyLiftFactor = f;
	}

	private float getCl(float alpha)
	{
		if (alpha > maxAlpha) alpha = maxAlpha;
		if (alpha < -maxAlpha) alpha = -maxAlpha;
		
		return getPoint(alpha, Cl);
	}

	private float getCd(float alpha)
	{
		if (alpha > maxAlpha) alpha = maxAlpha;
		if (alpha < -maxAlpha) alpha = -maxAlpha;
		
		return getPoint(alpha, Cd);
	}

}
