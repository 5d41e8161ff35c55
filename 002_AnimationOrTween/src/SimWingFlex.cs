/*
 * Bends a wing joint about one chosen local axis by an angle proportional to the airfoil's lift,
 * eased over time.
 */
using UnityEngine;

public class SimWingFlex : MonoBehaviour {
	
	public float bendFactor = 1.0f;
	private float bendFactorMore = 0.004f;
	public string rotateAxis = "Z";
	public SimAirfoil airfoil;
	public Transform wingJoint;
	public bool reverse = false;
	private float angle = 0;
	
	// Use this for initialization
	void  Start ()
	{
		// Zeroing the joint at start makes all bending relative to that pose.
		if(wingJoint)
		{
			wingJoint.localEulerAngles = Vector3.zero;
		}
	}
	
	void  FixedUpdate ()
	{
		if(wingJoint)
		{
			// The angle is lift times bendFactor times 0.004; for example, lift 1000 with factor 1
			// gives 4 degrees.
			var targetAngle = airfoil.lift * bendFactor * bendFactorMore;
			if (reverse)
			{
				targetAngle = -targetAngle;
			}
			// A factor of deltaTime*10 smooths sudden lift changes.
			angle = Mathf.Lerp(angle, targetAngle, Time.deltaTime*10);
			// Any axis string other than X, Y or Z leaves the joint unchanged.
			switch(rotateAxis)
			{
			case "X":
				wingJoint.localEulerAngles = new Vector3(angle, wingJoint.localEulerAngles.y, wingJoint.localEulerAngles.z);
				break;
			case "Y":
				wingJoint.localEulerAngles = new Vector3(wingJoint.localEulerAngles.x, angle, wingJoint.localEulerAngles.z);
				break;
			case "Z":
				wingJoint.localEulerAngles = new Vector3(wingJoint.localEulerAngles.x, wingJoint.localEulerAngles.y, angle);
				break;
			}
		}
	}
}
