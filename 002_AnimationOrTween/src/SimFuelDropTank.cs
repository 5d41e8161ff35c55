/*
 * Holds one external tank's fuel and adds its weight to its own rigidbody once a second. It
 * answers DropTankIden with DropTankReply so that SimFuelConsumption can drain it, and Fire
 * removes only this component.
 */
using UnityEngine;

public class SimFuelDropTank : MonoBehaviour {
	
	public float emptyWeight = 50;
	public float maxFuel_L= 1268;
	public float currentFuel_L = 1268;
	public float fuelDensity = .81f; //kg/L
	
	void OnEnable () {
		maxFuel_L = maxFuel_L/GlobalDifficulty.fuelConsumptionScale;
		currentFuel_L = maxFuel_L;
		InvokeRepeating ("SlowUpdate", 1, 1) ;
	}
	void DropTankIden (GameObject source) {
		source.BroadcastMessage ("DropTankReply", gameObject.GetComponent<SimFuelDropTank>());
	}
	 void SlowUpdate () {
		if(rigidbody) {
			// Mathf.Max keeps an overdrawn tank from weighing less than emptyWeight.
			rigidbody.mass = Mathf.Max(fuelDensity * GlobalDifficulty.fuelConsumptionScale * currentFuel_L, 0) + emptyWeight;
		}
	}
	
	void Fire () {
		Destroy (
		gameObject.GetComponent<SimFuelDropTank>()
		);
	}
	void ReFuel () {
		currentFuel_L = maxFuel_L;
	}
}
