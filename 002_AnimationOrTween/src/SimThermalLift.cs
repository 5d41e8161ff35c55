using UnityEngine;

/// <summary>
/// On trigger stay and exit, checks whether the other collider's layer equals thermalLayerID (12 by
/// default); the matching branches contain no statements.
/// </summary>
public class SimThermalLift : MonoBehaviour {

	public SimAircraft aircraft;	
	
	public int thermalLayerID = 12;
	
	void Start () {
		
	}
	
	
	void OnTriggerStay ( Collider other )
	{
		if( other.gameObject.layer == thermalLayerID)
		{			
		}
		
	}
	
	
	void OnTriggerExit ( Collider other )
	{
		if( other.gameObject.layer == thermalLayerID)
		{			
		}
		
	}
	
	
	void FixedUpdate () {
		
	}
	
}
