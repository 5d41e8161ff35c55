/*
 * Records from an integer code whether this object is a primary objective, and for which side.
 */
using UnityEngine;

public class ObjectInfo : MonoBehaviour {
	
	public enum ObjectiveType{
		NotPrimary,
		PrimarySide1,
		PrimarySide2
	}

	public ObjectiveType myObjectiveType;
	
	
	/// <summary>
	/// Codes 0, 1 and 2 map to the three enum values in order; any other code leaves the value
	/// unchanged.
	/// </summary>
	void PrimaryTargetSideCode(int code)
	{
		switch(code)
		{
		case 0:
		myObjectiveType=ObjectiveType.NotPrimary;
			break;
		case 1:
		myObjectiveType=ObjectiveType.PrimarySide1;
			break;
		case 2:
		myObjectiveType=ObjectiveType.PrimarySide2;
			break;
		}
	}
}
