/*
 * Holds references to two airfoils and a box collider; its edit-mode Update does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimAreaCalc : MonoBehaviour 
{
	public SimAirfoil verAirfoil;
	public SimAirfoil horAirfoil;
	public BoxCollider coll;
	
	private void Update()
	{
	}
}
